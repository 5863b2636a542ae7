using System;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// A Read-Only task collection.
	/// </summary>
	public class TaskCollection : System.Collections.ReadOnlyCollectionBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TaskCollection() {}

		/// <summary>
		/// Adds a task to this collection.
		/// </summary>
		/// <param name="task">The task to be added.</param>
		internal void Add( Task task )
		{
			// No duplicate check is made, so two tasks with the same name can both be held.
			InnerList.Add( task );
		}

		/// <summary>
		/// Clears all the tasks from this collection.
		/// </summary>
		internal void Clear()
		{
			// Clear disposes every task before emptying the list, so Task references held
			// elsewhere become deleted too.
			for( int i = 0; i < InnerList.Count; ++i )
			{
				(InnerList[i] as Task).Dispose();
			}

			InnerList.Clear();
		}

		/// <summary>
		/// Removes a task from this collection.
		/// </summary>
		/// <param name="task">The task to be deleted.</param>
		internal void Remove( Task task )
		{
			InnerList.Remove( task );
		}

		/// <summary>
		/// Removes a task from this collection.
		/// </summary>
		/// <param name="sName">The task name to be deleted.</param>
		internal void Remove( string sName )
		{
			// Only the first task with that name is removed. The break is needed because removing
			// an item while the foreach is still running would throw.
			foreach( Task task in InnerList )
			{
				if( task.Name.Equals( sName ) )
				{
					Remove( task );
					break;
				}
			}
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="nIndex">The task definition index number.</param>
		/// <exception cref="System.ArgumentException">If the index nIndex is invalid.</exception>
		public Task this[ int nIndex ]
		{
			get
			{
				// A bad index throws ArgumentOutOfRangeException from the inner list.
				return (Task)InnerList[ nIndex ];
			}
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="sName">The task definition name.</param>
		/// <exception cref="System.ArgumentException">If the task sName does not exist.</exception>
		public Task this[ string sName ]
		{
			get
			{
				// An empty or null name is rejected here, but an unknown name is not.
				if( sName == null || sName.Length == 0 )
				{
					throw new ArgumentException();
				}

				Task retTask = null;

				int nTask = GetTaskIndex( sName );

				// An unknown name returns null rather than throwing, so callers must check the
				// result.
				if( nTask > -1 )
				{
					retTask = this[ nTask ];
				}

				return retTask;
			}
		}

		/// <summary>
		/// Finds the index of a task by its name.
		/// </summary>
		/// <param name="sName">The task name.</param>
		/// <returns>A valid index or -1 if index not found.</returns>
		private int GetTaskIndex( string sName )
		{
			for( int i = 0; i < InnerList.Count; ++i )
			{
				if( (InnerList[i] as Task).Name.Equals( sName ) )
				{
					return i;
				}
			}

			return -1;
		}
	}
}
