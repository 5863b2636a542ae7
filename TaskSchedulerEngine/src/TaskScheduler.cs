using System;
using TaskSchedulerEngine.Internal;
using System.Threading;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// This is the API class that interfaces the Windows Task Scheduler service.
	/// It provides simple and straight-forward way to create and manipulate task schedules.
	/// </summary>
	public class TaskScheduler
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public TaskScheduler()
		{
			// Each instance owns its own scheduler connection, which starts on the local machine.
			m_taskMgr = new TaskManager();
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

			return m_taskMgr.CreateTask( sName );
		}

		/// <summary>
		/// Makes a copy of a task.
		/// </summary>
		/// <param name="sSourceName">The source task name to be cloned.</param>
		/// <param name="sDestName">The to-be-created task's name.</param>
		/// <returns>The newly created task, which is a clone of the source task but with a different name.</returns>
		/// <exception cref="System.ArgumentException">If the source task could not be found.</exception>
		public Task CopyTo( string sSourceName, string sDestName )
		{
			if( sSourceName == null || sSourceName.Length == 0 || sDestName == null || sDestName.Length == 0 )
			{
				throw new ArgumentException();
			}

			Task retTask = null;

			// Going through Tasks may enumerate the host first when the cached list is empty.
			foreach( Task task in Tasks )
			{
				// Deleted tasks are skipped, so a disposed entry left in the list cannot be used
				// as a copy source.
				if( task.Name.Equals( sSourceName ) && !task.IsDeleted )
				{
					// The copy is not written to disk until it is saved through UpdateTask.
					retTask = m_taskMgr.CopyTo( task, sDestName );
					break;
				}
			}

			if( retTask == null )
			{
				throw new ArgumentException( TaskSchedulerConsts.s_ResMgr.GetString("ERR_TASK_NOT_EXIST", Thread.CurrentThread.CurrentUICulture) );
			}

			return retTask;
		}

		/// <summary>
		/// Deletes a task.
		/// </summary>
		/// <param name="task">The task to be deleted.</param>
		/// <exception cref="System.ArgumentException">If task is null or not found.</exception>
		public void DeleteTask( Task task )
		{
			if( task == null )
			{
				throw new ArgumentException();
			}

			// Removes the task from the list, deletes the job file and disposes the task.
			m_taskMgr.Remove( task );
		}

		/// <summary>
		/// Deletes a task.
		/// </summary>
		/// <param name="sName">The task name to be deleted.</param>
		/// <exception cref="System.ArgumentException">If task is null or not found.</exception>
		public void DeleteTask( string sName )
		{
			if( sName == null || sName.Length == 0 )
			{
				throw new ArgumentException();
			}

			foreach( Task task in Tasks )
			{
				if( task.Name.Equals( sName ) )
				{
					// Returning right away is needed because Remove changes the list being
					// enumerated.
					m_taskMgr.Remove( task );
					return;
				}
			}

			// Reached only when no task has this exact, case-sensitive name.
			throw new ArgumentException( TaskSchedulerConsts.s_ResMgr.GetString("ERR_TASK_NOT_EXIST", Thread.CurrentThread.CurrentUICulture) );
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

			m_taskMgr.UpdateTask( task );
		}

		/// <summary>
		/// Saves a task
		/// </summary>
		/// <param name="sName">The name of the task to save</param>
		/// <exception cref="System.ArgumentException">If task is null, task has been deleted or was not found.</exception>
		public void UpdateTask( string sName )
		{
			if( sName == null || sName.Length == 0 )
			{
				throw new ArgumentException();
			}

			foreach( Task task in Tasks )
			{
				if( task.Name.Equals( sName ) )
				{
					m_taskMgr.UpdateTask( task );
					return;
				}
			}

			throw new ArgumentException( TaskSchedulerConsts.s_ResMgr.GetString("ERR_TASK_NOT_EXIST", Thread.CurrentThread.CurrentUICulture) );
		}

		/// <summary>
		/// Connects to a new host.
		/// </summary>
		/// <param name="sHost">The host to connect to.</param>
		public void Connect( string sHost )
		{
			// A null or empty host throws ArgumentException. Changing host saves all pending
			// changes first, then reloads the tasks.
			m_taskMgr.TargetHost = sHost;
		}

		/// <summary>
		/// Target host name for the managed tasks.
		/// </summary>
		public string TargetHost
		{
			get { return m_taskMgr.TargetHost; }
		}

		/// <summary>
		/// Task collection.
		/// </summary>
		public TaskCollection Tasks
		{
			get { return m_taskMgr.Tasks; }
		}

		private TaskManager	m_taskMgr;
	}
}
