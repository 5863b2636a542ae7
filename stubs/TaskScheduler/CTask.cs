// Stand-in for the Windows Task Scheduler 1.0 service (mstask.dll): the coclass CTask, the work item
// that CTaskScheduler.NewWorkItem and Activate hand out, and its triggers. Changes stay on the work
// item until IPersistFile.Save writes its job file. Run starts the task's program; one named without
// a folder is looked for in the folder the service runs from (bin/), as Windows looks in its own.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

namespace TaskSchedulerEngine.Internal
{
	/// <summary>
	/// One task of one machine, kept in the job file sFile.
	/// </summary>
	internal class CTask : ITask, IPersistFile
	{
		// The programs started by Run, by job file; also the lock of the job files.
		internal static readonly Hashtable s_running = new Hashtable( StringComparer.OrdinalIgnoreCase );

		internal CTask( string sFile, JobData data )
		{
			m_sFile = sFile;
			m_data = data;
		}

		public void CreateTrigger( out ushort piNewTrigger, out ITaskTrigger ppTrigger )
		{
			piNewTrigger = (ushort)m_data.Triggers.Add( CTaskTrigger.ToBytes( new TASK_TRIGGER() ) );
			ppTrigger = new CTaskTrigger( m_data, piNewTrigger );
		}

		public void GetTriggerCount( out ushort pwCount )
		{
			pwCount = (ushort)m_data.Triggers.Count;
		}

		public void GetTrigger( ushort iTrigger, out ITaskTrigger ppTrigger )
		{
			ppTrigger = new CTaskTrigger( m_data, iTrigger );
		}

		public void GetNextRunTime( out SYSTEMTIME pstNextRun )
		{
			// The earliest run to come over the time triggers; none for a disabled task.
			DateTime next = DateTime.MaxValue;

			for( int i = 0; ( m_data.Flags & (uint)Task.TaskFlags.Disabled ) == 0 && i < m_data.Triggers.Count; ++i )
			{
				DateTime at = CTaskTrigger.NextRun( CTaskTrigger.FromBytes( (byte[])m_data.Triggers[i] ), DateTime.Now );
				next = ( at < next ) ? at : next;
			}

			pstNextRun = ToSystemTime( next );
		}

		public void GetMostRecentRunTime( out SYSTEMTIME pstLastRun )
		{
			pstLastRun = ToSystemTime( m_data.LastRun );
		}

		public void GetStatus( out uint phrStatus )
		{
			Process process = (Process)s_running[m_sFile];

			if( process != null && !process.HasExited )
			{
				phrStatus = 0x41301;	// SCHED_S_TASK_RUNNING
			}
			else if( ( m_data.Flags & (uint)Task.TaskFlags.Disabled ) != 0 )
			{
				phrStatus = 0x41302;	// SCHED_S_TASK_DISABLED
			}
			else if( m_data.Triggers.Count == 0 )
			{
				phrStatus = 0x41305;	// SCHED_S_TASK_NOT_SCHEDULED
			}
			else if( m_data.LastRun == DateTime.MinValue )
			{
				phrStatus = 0x41303;	// SCHED_S_TASK_HAS_NOT_RUN
			}
			else
			{
				phrStatus = 0x41300;	// SCHED_S_TASK_READY
			}
		}

		/// <summary>
		/// Here the program is started directly in this process under the caller's account, while
		/// Task Scheduler's ITask.Run only asks the scheduling service to start the task and
		/// returns.
		/// </summary>
		public void Run()
		{
			lock( s_running )
			{
				// Only a saved task runs: this throws for a task with no job file.
				JobData.Read( m_sFile );
				m_data.LastRun = DateTime.Now;

				try
				{
					ProcessStartInfo info = new ProcessStartInfo( Path.Combine( Path.GetDirectoryName( CTaskScheduler.s_sRoot ), m_data.ApplicationName ), m_data.Parameters );
					info.UseShellExecute = false;
					info.WorkingDirectory = m_data.WorkingDirectory;

					Process process = Process.Start( info );
					process.EnableRaisingEvents = true;
					process.Exited += delegate { SaveRunResult( (uint)process.ExitCode ); };
					s_running[m_sFile] = process;
				}
				catch( Exception e )
				{
					// The program could not be started: that error is the last result.
					m_data.ExitCode = (uint)Marshal.GetHRForException( e );
				}

				SaveRunResult( m_data.ExitCode );
			}
		}

		/// <summary>
		/// A task that is not running is left alone with no error in this stub, while Task
		/// Scheduler reports SCHED_E_TASK_NOT_RUNNING.
		/// </summary>
		public void Terminate()
		{
			Process process = (Process)s_running[m_sFile];

			if( process != null && !process.HasExited )
			{
				process.Kill();
			}
		}

		public void GetExitCode( out uint pdwExitCode )
		{
			pdwExitCode = m_data.ExitCode;
		}

		public void SetIdleWait( ushort wIdleMinutes, ushort wDeadlineMinutes )
		{
			m_data.IdleMinutes = wIdleMinutes;
			m_data.DeadlineMinutes = wDeadlineMinutes;
		}

		public void GetIdleWait( out ushort pwIdleMinutes, out ushort pwDeadlineMinutes )
		{
			pwIdleMinutes = m_data.IdleMinutes;
			pwDeadlineMinutes = m_data.DeadlineMinutes;
		}

		/// <summary>
		/// cbData is ignored and the whole array is stored, while Task Scheduler copies only cbData
		/// bytes.
		/// </summary>
		public void SetWorkItemData( ushort cbData, byte[] rgbData )
		{
			m_data.Data = rgbData;
		}

		public void GetWorkItemData( out ushort pcbData, out byte[] prgbData )
		{
			prgbData = m_data.Data;
			pcbData = (ushort)( ( prgbData == null ) ? 0 : prgbData.Length );
		}

		public void SetAccountInformation( string pwszAccountName, string pwszPassword )
		{
			m_data.Account = pwszAccountName;
			m_data.Password = pwszPassword;
		}

		public void GetAccountInformation( out string ppwszAccountName )
		{
			if( m_data.Account == null )
			{
				throw new COMException( "No account information is set for the task.", unchecked( (int)0x8004130F ) );
			}

			ppwszAccountName = m_data.Account;
		}

		public void SetComment( string pwszComment ) { m_data.Comment = pwszComment; }
		public void GetComment( out string ppwszComment ) { ppwszComment = m_data.Comment; }
		public void SetCreator( string pwszCreator ) { m_data.Creator = pwszCreator; }
		public void GetCreator( out string ppwszCreator ) { ppwszCreator = m_data.Creator; }
		public void SetFlags( uint dwFlags ) { m_data.Flags = dwFlags; }
		public void GetFlags( out uint pdwFlags ) { pdwFlags = m_data.Flags; }
		public void SetApplicationName( string pwszApplicationName ) { m_data.ApplicationName = pwszApplicationName; }
		public void GetApplicationName( out string ppwszApplicationName ) { ppwszApplicationName = m_data.ApplicationName; }
		public void SetParameters( string pwszParameters ) { m_data.Parameters = pwszParameters; }
		public void GetParameters( out string ppwszParameters ) { ppwszParameters = m_data.Parameters; }
		public void SetWorkingDirectory( string pwszWorkingDirectory ) { m_data.WorkingDirectory = pwszWorkingDirectory; }
		public void GetWorkingDirectory( out string ppwszWorkingDirectory ) { ppwszWorkingDirectory = m_data.WorkingDirectory; }
		public void SetPriority( uint dwPriority ) { m_data.Priority = dwPriority; }
		public void GetPriority( out uint pdwPriority ) { pdwPriority = m_data.Priority; }
		public void SetMaxRunTime( uint dwMaxRunTimeMS ) { m_data.MaxRunTime = dwMaxRunTimeMS; }
		public void GetMaxRunTime( out uint pdwMaxRunTimeMS ) { pdwMaxRunTimeMS = m_data.MaxRunTime; }

		/// <summary>
		/// pszFileName and fRemember are ignored, so this always writes the task's own job file,
		/// while IPersistFile.Save writes to the named file when a name is given.
		/// </summary>
		public void Save( string pszFileName, bool fRemember )
		{
			lock( s_running )
			{
				m_data.Write( m_sFile );
			}
		}

		/// <summary>
		/// These members throw NotImplementedException in this stub, while in Task Scheduler
		/// DeleteTrigger removes the trigger and GetRunTimes lists the run times within a span.
		/// </summary>
		public void DeleteTrigger( ushort iTrigger ) { throw new NotImplementedException(); }
		public void GetTriggerString( ushort iTrigger, out string ppwszTrigger ) { throw new NotImplementedException(); }
		public void GetRunTimes( SYSTEMTIME pstBegin, SYSTEMTIME pstEnd, ref ushort pCount, out SYSTEMTIME rgstTaskTimes ) { throw new NotImplementedException(); }
		public void EditWorkItem( IntPtr hParent, uint dwReserved ) { throw new NotImplementedException(); }
		public void SetErrorRetryCount( ushort wRetryCount ) { throw new NotImplementedException(); }
		public void GetErrorRetryCount( out ushort pwRetryCount ) { throw new NotImplementedException(); }
		public void SetErrorRetryInterval( ushort wRetryInterval ) { throw new NotImplementedException(); }
		public void GetErrorRetryInterval( out ushort pwRetryInterval ) { throw new NotImplementedException(); }
		public void SetTaskFlags( uint dwFlags ) { throw new NotImplementedException(); }
		public void GetTaskFlags( out uint pdwFlags ) { throw new NotImplementedException(); }
		public void GetClassID( out Guid pClassID ) { throw new NotImplementedException(); }
		public uint IsDirty() { throw new NotImplementedException(); }
		public void Load( string pszFileName, uint dwMode ) { throw new NotImplementedException(); }
		public void SaveCompleted( string pszFileName ) { throw new NotImplementedException(); }
		public void GetCurFile( out string ppszFileName ) { throw new NotImplementedException(); }

		/// <summary>
		/// Records the run time and the exit code of the last run, here and in the job file if the
		/// task is still there.
		/// </summary>
		private void SaveRunResult( uint nExitCode )
		{
			lock( s_running )
			{
				m_data.ExitCode = nExitCode;

				if( File.Exists( m_sFile ) )
				{
					JobData saved = JobData.Read( m_sFile );
					saved.LastRun = m_data.LastRun;
					saved.ExitCode = nExitCode;
					saved.Write( m_sFile );
				}
			}
		}

		/// <summary>
		/// DateTime.MinValue and MaxValue (never) give the all-zero time.
		/// </summary>
		private static SYSTEMTIME ToSystemTime( DateTime time )
		{
			SYSTEMTIME st = new SYSTEMTIME();

			if( time != DateTime.MinValue && time != DateTime.MaxValue )
			{
				st.wYear = (ushort)time.Year;
				st.wMonth = (ushort)time.Month;
				st.wDayOfWeek = (ushort)time.DayOfWeek;
				st.wDay = (ushort)time.Day;
				st.wHour = (ushort)time.Hour;
				st.wMinute = (ushort)time.Minute;
				st.wSecond = (ushort)time.Second;
				st.wMilliseconds = (ushort)time.Millisecond;
			}

			return st;
		}

		private string m_sFile;
		private JobData m_data;
	}

	/// <summary>
	/// Trigger number nIndex of a work item.
	/// </summary>
	internal class CTaskTrigger : ITaskTrigger
	{
		private static readonly string[] s_rgDays = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
		private static readonly string[] s_rgMonths = { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
		private static readonly string[] s_rgWeeks = { "first", "second", "third", "fourth", "last" };

		internal CTaskTrigger( JobData data, int nIndex )
		{
			m_data = data;
			m_nIndex = nIndex;
		}

		public void SetTrigger( ref TASK_TRIGGER pTrigger )
		{
			if( ( pTrigger.TriggerType == TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY && pTrigger.TypeUnion.Daily.DaysInterval == 0 )
				|| ( pTrigger.TriggerType == TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY && pTrigger.TypeUnion.Weekly.WeeksInterval == 0 ) )
			{
				throw new ArgumentException( "A trigger cannot repeat every 0 days or weeks." );
			}

			m_data.Triggers[m_nIndex] = ToBytes( pTrigger );
		}

		public void GetTrigger( out TASK_TRIGGER pTrigger )
		{
			pTrigger = FromBytes( (byte[])m_data.Triggers[m_nIndex] );
		}

		public void GetTriggerString( out string ppwszTrigger )
		{
			TASK_TRIGGER t = FromBytes( (byte[])m_data.Triggers[m_nIndex] );
			string sAt = string.Format( "At {0}:{1:00} {2} ", ( t.wStartHour + 11 ) % 12 + 1, t.wStartMinute, ( t.wStartHour < 12 ) ? "AM" : "PM" );
			string sDate = string.Format( "{0}/{1}/{2}", t.wBeginMonth, t.wBeginDay, t.wBeginYear );
			string sStart = ", starting " + sDate;

			switch( t.TriggerType )
			{
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE:
					ppwszTrigger = sAt + "on " + sDate;
					break;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
					ppwszTrigger = sAt + Every( t.TypeUnion.Daily.DaysInterval, "day" ) + sStart;
					break;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
					ppwszTrigger = sAt + "every " + Names( t.TypeUnion.Weekly.rgfDaysOfTheWeek, s_rgDays ) + " of "
						+ Every( t.TypeUnion.Weekly.WeeksInterval, "week" ) + sStart;
					break;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
					string[] rgDays = new string[31];
					for( int i = 0; i < 31; ++i )
					{
						rgDays[i] = ( i + 1 ).ToString();
					}
					ppwszTrigger = sAt + "on day " + Names( t.TypeUnion.MonthlyDate.rgfDays, rgDays ) + " of "
						+ Names( t.TypeUnion.MonthlyDate.rgfMonths, s_rgMonths ) + sStart;
					break;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW:
					ppwszTrigger = sAt + "on the " + s_rgWeeks[( t.TypeUnion.MonthlyDOW.wWhichWeek + 4 ) % 5] + " "
						+ Names( t.TypeUnion.MonthlyDOW.rgfDaysOfTheWeek, s_rgDays ) + " of "
						+ Names( t.TypeUnion.MonthlyDOW.rgfMonths, s_rgMonths ) + sStart;
					break;
				case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_ON_IDLE:
					ppwszTrigger = "When the computer is idle";
					break;
				case TASK_TRIGGER_TYPE.TASK_EVENT_TRIGGER_AT_SYSTEMSTART:
					ppwszTrigger = "At system startup";
					break;
				default:
					ppwszTrigger = "At logon";
					break;
			}
		}

		/// <summary>
		/// The first time at or after now when trigger t fires, or DateTime.MaxValue for none: an
		/// event trigger, a disabled one, or one past its end date.
		/// </summary>
		internal static DateTime NextRun( TASK_TRIGGER t, DateTime now )
		{
			// MinutesInterval and MinutesDuration are ignored, so a trigger that Task Scheduler
			// would repeat during the day gives only its first start here, and a run more than
			// five years off counts as none.
			if( t.TriggerType > TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDOW || t.wBeginYear == 0
				|| ( t.rgFlags & (uint)TaskSchedule.ScheduleFlags.Disabled ) != 0 )
			{
				return DateTime.MaxValue;
			}

			DateTime begin = new DateTime( t.wBeginYear, t.wBeginMonth, t.wBeginDay );
			DateTime end = ( ( t.rgFlags & (uint)TaskSchedule.ScheduleFlags.HasEndDate ) != 0 )
				? new DateTime( t.wEndYear, t.wEndMonth, t.wEndDay ) : now.Date.AddYears( 5 );

			// Day by day, for up to five years.
			for( DateTime day = ( begin > now.Date ) ? begin : now.Date; day <= end && day <= now.Date.AddYears( 5 ); day = day.AddDays( 1 ) )
			{
				DateTime at = day.AddHours( t.wStartHour ).AddMinutes( t.wStartMinute );

				if( at >= now && RunsOn( t, begin, day ) )
				{
					return at;
				}
			}

			return DateTime.MaxValue;
		}

		private static bool RunsOn( TASK_TRIGGER t, DateTime begin, DateTime day )
		{
			int nDays = ( day - begin ).Days;
			int nDayBit = 1 << (int)day.DayOfWeek;
			int nMonthBit = 1 << ( day.Month - 1 );

			switch( t.TriggerType )
			{
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_ONCE:
					return nDays == 0;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_DAILY:
					return nDays % t.TypeUnion.Daily.DaysInterval == 0;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_WEEKLY:
					// Weeks count from the Sunday of the begin date's week.
					return ( t.TypeUnion.Weekly.rgfDaysOfTheWeek & nDayBit ) != 0
						&& ( ( nDays + (int)begin.DayOfWeek ) / 7 ) % t.TypeUnion.Weekly.WeeksInterval == 0;
				case TASK_TRIGGER_TYPE.TASK_TIME_TRIGGER_MONTHLYDATE:
					return ( t.TypeUnion.MonthlyDate.rgfMonths & nMonthBit ) != 0
						&& ( t.TypeUnion.MonthlyDate.rgfDays & ( 1u << ( day.Day - 1 ) ) ) != 0;
				default:
					// Week 5 is the last one: the day has no like day a week later in its month.
					MONTHLYDOW dow = t.TypeUnion.MonthlyDOW;
					bool bWeek = ( dow.wWhichWeek == 5 ) ? day.Day + 7 > DateTime.DaysInMonth( day.Year, day.Month )
						: ( day.Day - 1 ) / 7 + 1 == dow.wWhichWeek;
					return bWeek && ( dow.rgfMonths & nMonthBit ) != 0 && ( dow.rgfDaysOfTheWeek & nDayBit ) != 0;
			}
		}

		private static string Every( ushort nInterval, string sUnit )
		{
			return ( nInterval == 1 ) ? "every " + sUnit : string.Format( "every {0} {1}s", nInterval, sUnit );
		}

		/// <summary>
		/// The names of the bits set in nBits, bit 0 first, for example "Mon, Fri".
		/// </summary>
		private static string Names( uint nBits, string[] rgNames )
		{
			ArrayList names = new ArrayList();

			for( int i = 0; i < rgNames.Length; ++i )
			{
				if( ( nBits & ( 1u << i ) ) != 0 )
				{
					names.Add( rgNames[i] );
				}
			}

			return string.Join( ", ", (string[])names.ToArray( typeof(string) ) );
		}

		internal static byte[] ToBytes( TASK_TRIGGER t )
		{
			byte[] rgBytes = new byte[Marshal.SizeOf( typeof(TASK_TRIGGER) )];
			GCHandle handle = GCHandle.Alloc( rgBytes, GCHandleType.Pinned );
			Marshal.StructureToPtr( t, handle.AddrOfPinnedObject(), false );
			handle.Free();
			return rgBytes;
		}

		internal static TASK_TRIGGER FromBytes( byte[] rgBytes )
		{
			GCHandle handle = GCHandle.Alloc( rgBytes, GCHandleType.Pinned );
			TASK_TRIGGER t = (TASK_TRIGGER)Marshal.PtrToStructure( handle.AddrOfPinnedObject(), typeof(TASK_TRIGGER) );
			handle.Free();
			return t;
		}

		private JobData m_data;
		private int m_nIndex;
	}
}
