using System;
using System.Runtime.InteropServices;

using TaskSchedulerEngine.Internal;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// Handles the main scheduler logic, provides Task instances and performs saving/deleting actions to task schedules.
	/// </summary>
	internal class TaskManager
	{
		private static readonly Guid s_guidITask = typeof(ITask).GUID;
		private static readonly Guid s_guidCTask = typeof(CTask).GUID;
		private static readonly string TASK_EXT = ".job";

		internal static Guid ITaskGuid
		{
			get { return s_guidITask; }
		}

		internal static Guid CTaskGuid
		{
			get { return s_guidCTask; }
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskManager()
		{
			m_scheduler = (ITaskScheduler)new CTaskScheduler();
			// The host is kept in UNC form, for example "\\" followed by the machine name.
			m_sTargetHost = "\\\\" + Environment.MachineName;
			m_tasks = new TaskCollection();
		}

		/// <summary>
		/// Creates a new task.
		/// </summary>
		/// <param name="sName">New task's name.</param>
		/// <returns>The newly created task</returns>
		/// <exception cref="System.ArgumentException">If the task could not be be created.</exception>
		public Task CreateTask( string sName )
		{
			if( sName == null || sName.Length == 0 )
			{
				throw new ArgumentException();
			}

			object objTask;
			// The service creates the work item under this name. The job file is only written once
			// the task is saved.
			m_scheduler.NewWorkItem( sName, CTaskGuid, ITaskGuid, out objTask );

			Task task = new Task( sName, (ITask)objTask );
			Tasks.Add( task );

			return task;
		}

		/// <summary>
		/// Makes a copy of a task.
		/// </summary>
		/// <param name="task">The source task to be cloned.</param>
		/// <param name="sDestName">The to-be-created task's name.</param>
		/// <returns>The newly created task, which is a clone of the source task but with a different name.</returns>
		/// <exception cref="System.ArgumentException">If the source task could not be found.</exception>
		public Task CopyTo( Task task, string sDestName )
		{
			// The copy starts dirty and is not written to disk until it is saved through
			// UpdateTask or Run.
			Task newTask = CreateTask( sDestName );
			
			// Copy the settings
			newTask.Settings.ApplicationName = task.Settings.ApplicationName;
			newTask.Settings.Comment = task.Settings.Comment;
			newTask.Settings.Creator = task.Settings.Creator;
			newTask.Settings.Flags = task.Settings.Flags;
			newTask.Settings.IdleWait = task.Settings.IdleWait;
			newTask.Settings.MaxRunTimes = task.Settings.MaxRunTimes;
			// The run times are copied as well, but SaveSettings never writes them, so the service
			// keeps its own values for the new job.
			newTask.Settings.MostRecentRunTime = task.Settings.MostRecentRunTime;
			newTask.Settings.NextRunTime = task.Settings.NextRunTime;
			newTask.Settings.Parameters = task.Settings.Parameters;
			newTask.Settings.Priority = task.Settings.Priority;
			newTask.Settings.UserName = task.Settings.UserName;
			newTask.Settings.WorkingDirectory = task.Settings.WorkingDirectory;
			newTask.Settings.WorkItemData = task.Settings.WorkItemData;

			// Copy the schedules
			for( int i = 0; i < task.Schedules.Count; ++i )
			{
				TaskSchedule srcSched = task.Schedules[i];
				TaskSchedule destSched = newTask.CreateSchedule();

				destSched.Settings.BeginDate = srcSched.Settings.BeginDate;
				destSched.Settings.EndDate = srcSched.Settings.EndDate;
				destSched.Settings.Flags = srcSched.Settings.Flags;
				destSched.Settings.MinutesDuration = srcSched.Settings.MinutesDuration;
				destSched.Settings.MinutesInterval = srcSched.Settings.MinutesInterval;
				// The text is copied as-is. The service builds its own trigger text from the saved
				// trigger.
				destSched.Settings.SetScheduleString( srcSched.Settings.ScheduleString );
				destSched.Settings.ScheduleUnion = srcSched.Settings.ScheduleUnion;
				destSched.Settings.StartHour = srcSched.Settings.StartHour;
				destSched.Settings.StartMinute = srcSched.Settings.StartMinute;
				destSched.Settings.Type = srcSched.Settings.Type;
			}

			return newTask;
		}

		/// <summary>
		/// Deletes a task.
		/// </summary>
		/// <param name="task">The task to be deleted.</param>
		/// <exception cref="System.ArgumentException">If task is null or not found.</exception>
		public void Remove( Task task )
		{
			if( task == null )
			{
				throw new ArgumentException();
			}

			// Remove the task from the collection
			Tasks.Remove( task );

			// Ask the Task scheduler service to delete this task
			m_scheduler.Delete( task.Name + TASK_EXT );

			// Disposal comes after the service delete, so the name is still readable when the file
			// name is built.
			task.Dispose();
		}

		/// <summary>
		/// Saves a task
		/// </summary>
		/// <param name="task">The task to save</param>
		/// <exception cref="System.ArgumentException">If task is null, task has been deleted or was not found.</exception>
		public void UpdateTask( Task task )
		{
			if( task == null || task.IsDeleted )
			{
				throw new ArgumentException();
			}

			task.Save();
		}

		/// <summary>
		/// Gets a task collection.
		/// </summary>
		public TaskCollection Tasks
		{
			get
			{
				// The collection is filled lazily. An empty collection triggers a new enumeration,
				// so a host with no tasks is enumerated again on every access.
				if( m_tasks.Count == 0 )
				{
					FillTasks();
				}

				return m_tasks;
			}
		}

		/// <summary>
		/// Gets/sets the task scheduler service target host.
		/// </summary>
		public string TargetHost
		{
			get { return m_sTargetHost; }
			set
			{
				if( value == null || value.Length == 0 )
				{
					throw new ArgumentException();
				}

				// The comparison is case-sensitive, so the same host written with different case
				// still causes a save and a reload.
				if( !value.Equals( m_sTargetHost ) )
				{
					// Save any changes made before connecting to new host
					SaveTasks();
					// Reloading tasks is needed when connecting to another host
					m_tasks.Clear();

					m_scheduler.SetTargetComputer( value );
					m_sTargetHost = value;
				}
			}
		}

		private void SaveTasks()
		{
			foreach( Task task in m_tasks )
			{
				task.Save();
			}
		}

		private void FillTasks()
		{
			// Clear all the tasks since we are gonna rebuild them
			m_tasks.Clear();

			// Create a task enumerator and fill our collection
			IEnumWorkItems rawTasks;
			m_scheduler.Enum( out rawTasks );

			// Yeah.. we are gonna need this
			rawTasks.Reset();

			uint uiFetched;

			do 
			{
				IntPtr taskArray;
				// Asks for up to 10 names per call. The service allocates both the array and each
				// string, so they are freed with FreeCoTaskMem.
				rawTasks.Next( 10, out taskArray, out uiFetched );
				// A count of its own, so that uiFetched still tells the loop below to ask again.
				uint uiLeft = uiFetched;

				try
				{
					while( uiLeft > 0 )
					{
						// Reads from last to first. For example, with 3 fetched it reads offset
						// 2*IntPtr.Size, then IntPtr.Size, then 0.
						IntPtr task = Marshal.ReadIntPtr( taskArray, (int)--uiLeft * IntPtr.Size );

						try
						{
							// The raw name carries the ".job" extension, so "Backup.job" is stored
							// as "Backup"; Remove adds the extension back.
							object obj;

							// Get the task raw name and strip it up from the .JOB extension
							string sName = Marshal.PtrToStringUni( task );

							// Activate the task scheduler for the task
							m_scheduler.Activate( sName, ITaskGuid, out obj );

							// New up a task.
							Task newTask = new Task( sName.Substring(0, sName.Length - TASK_EXT.Length), obj as ITask );
							// A load failure leaves the task disposed, but it is still added to
							// the collection.
							newTask.Load();

							// Add it to the collection.
							m_tasks.Add( newTask );
						}
						finally
						{
							// Free the it because we don't really need it
							Marshal.FreeCoTaskMem( task );
						}
					}
				}
				finally
				{
					// Free the buffer too since we don't really need it either
					Marshal.FreeCoTaskMem( taskArray );
				}

				// Ask the enumerator again until it has no more results
			} while( uiFetched > 0 );
		}

		private ITaskScheduler	m_scheduler;
		private string			m_sTargetHost;
		private TaskCollection	m_tasks;
	}
}
