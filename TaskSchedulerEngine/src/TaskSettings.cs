/*
 * Keeps a task's settings in memory and records whether any of them changed. Most setters compare
 * the new value with the stored one and raise the dirty flag only on a real change, so the flag
 * tells other code in the assembly that the scheduler needs the new values. A new instance starts
 * dirty, with empty strings, Normal priority, the Interactive flag and a three-day run-time limit.
 * IdleWait, MostRecentRunTime and NextRunTime are plain storage and never touch the flag.
 */
using System;
using System.Security.Principal;
using TaskSchedulerEngine.Internal;

namespace TaskSchedulerEngine
{
	public class TaskSettings
	{
		/// <summary>
		/// 3 * 24 * 60 * 60 * 1000 = 259,200,000, which is within both int and uint range, so the
		/// constant expression does not overflow.
		/// </summary>
		private static uint DEF_MAX_RUN_TIME = 3 * 24 * 60 * 60 * 1000; // 3 days in milliseconds

		// Private data members
		private bool		m_bDirty;		// used to flag that Task was modify and requires
											// the TaskScheduler to process our changes
		private string		m_sApplicationName;
		private string		m_sWorkingDirectory;
		private string		m_sParameters;
		private string		m_sComment;
		private string		m_sCreator;
		private uint		m_nMaxRunTimes;
		private Task.TaskPriority	m_taskPriority;
		private Task.TaskFlags		m_taskFlags;
		private string		m_sUserName;			// the user name for the task account
		private string		m_sPassword;			// the password associated with the task account
		private byte[]		m_WorkItemData;
		private Task.IdleWait m_IdleWait;
		private DateTime	m_MostRecentRunTime;
		private DateTime	m_NextRunTime;

		/// <summary>
		/// The constructor is internal, so only code in this assembly creates settings. Starting
		/// dirty makes even untouched defaults count as pending. m_WorkItemData stays null and both
		/// run times stay DateTime.MinValue.
		/// </summary>
		internal TaskSettings()
		{
			// default the max run times to 3 days in milliseconds to disallow the task
			// to run for an indefinite amount of time
			m_bDirty = true;
			m_nMaxRunTimes = TaskSettings.DEF_MAX_RUN_TIME;
			m_sApplicationName = String.Empty;
			m_sWorkingDirectory = String.Empty;
			m_sParameters = String.Empty;
			m_sComment = String.Empty;
			m_sCreator = String.Empty;
			m_sUserName = String.Empty;
			m_sPassword = String.Empty;
			m_taskPriority = Task.TaskPriority.Normal;
			m_taskFlags = Task.TaskFlags.Interactive;
			m_IdleWait = new Task.IdleWait();
		}

		public string ApplicationName
		{
			get	{ return m_sApplicationName; }
			set
			{
				// Null is rejected with ArgumentException, but an empty string is accepted. The
				// comparison is ordinal and case-sensitive, so changing "app.exe" to "APP.EXE"
				// marks the settings dirty.
				if (value == null)
				{
					throw new System.ArgumentException();
				}
				else if (!value.Equals(this.m_sApplicationName))
				{
					this.IsDirty = true;
					m_sApplicationName = value;
				}
			}
		}

		public string WorkingDirectory
		{
			get	{ return m_sWorkingDirectory; }
			set
			{
				// There is no null check here: a null value fails at value.Equals with a
				// NullReferenceException. Parameters, Comment, Creator and Password behave the
				// same way.
				if (!value.Equals(this.m_sWorkingDirectory))
				{
					this.IsDirty = true;
					m_sWorkingDirectory = value;
				}
			}
		}

		public string Parameters
		{
			get	{ return m_sParameters; }
			set
			{
				if (!value.Equals(this.m_sParameters))
				{
					this.IsDirty = true;
					m_sParameters = value;
				}
			}
		}

		public string Comment
		{
			get	{ return m_sComment; }
			set
			{
				if (!value.Equals(this.m_sComment))
				{
					this.IsDirty = true;
					m_sComment = value;
				}
			}
		}

		public string Creator
		{
			get	{ return m_sCreator; }
			set
			{
				if (!value.Equals(this.m_sCreator))
				{
					this.IsDirty = true;
					m_sCreator = value;
				}
			}
		}

		public UInt32 MaxRunTimes
		{
			get	{ return m_nMaxRunTimes; }
			set
			{
				// The value is in milliseconds. Setting 259,200,000 again leaves the flag
				// unchanged.
				if (!value.Equals(m_nMaxRunTimes))
				{
					this.IsDirty = true;
					m_nMaxRunTimes = value;
				}
			}
		}

		public Task.TaskPriority Priority
		{
			get	{ return m_taskPriority; }
			set
			{
				if (!value.Equals(m_taskPriority))
				{
					this.IsDirty = true;
					m_taskPriority = value;
				}
			}
		}

		public Task.TaskFlags Flags
		{
			get	{ return m_taskFlags; }
			set
			{
				if (!value.Equals(m_taskFlags))
				{
					this.IsDirty = true;
					m_taskFlags = value;
				}
			}
		}

		public string UserName
		{
			get	{ return m_sUserName; }
			set
			{
				// Null and empty names both throw, so once a name is set it can never go back to
				// the empty string it started with.
				if (value == null || value.Length == 0)
				{
					throw new System.ArgumentException();
				}
				else if (!value.Equals(this.m_sUserName))
				{
					this.IsDirty = true;
					m_sUserName = value;
				}
			}
		}

		public string Password
		{
			get	{ return m_sPassword; }
			set
			{
				if (!value.Equals(this.m_sPassword))
				{
					this.IsDirty = true;
					m_sPassword = value;
				}
			}
		}

		public byte[] WorkItemData
		{
			get { return m_WorkItemData; }
			set
			{
				// This setter does no comparison, so even the same array reference marks the
				// settings dirty. The array is stored as given, so later edits to it show through
				// without raising the flag again.
				this.IsDirty = true;
				m_WorkItemData = value;
			}
		}
		public Task.IdleWait IdleWait
		{
			get { return m_IdleWait; }
			set { m_IdleWait = value; }
		}
		public DateTime MostRecentRunTime
		{
			get { return m_MostRecentRunTime; }
			set { m_MostRecentRunTime = value; }
		}
		public DateTime NextRunTime
		{
			get { return m_NextRunTime; }
			set { m_NextRunTime = value; }
		}
		/// <summary>
		/// The property is internal, so only this assembly can read or clear the flag. The setters
		/// in this class only ever set it to true.
		/// </summary>
		internal bool IsDirty
		{
			get { return m_bDirty; }
			set { m_bDirty = value; }
		}
	}
}
