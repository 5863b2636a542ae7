using System;

namespace TaskSchedulerEngine
{
	/// <summary>
	/// A Read-Only task schedule collection.
	/// </summary>
	public class TaskScheduleCollection : System.Collections.ReadOnlyCollectionBase
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		internal TaskScheduleCollection() {}

		/// <summary>
		/// Adds a task schedule to this collection.
		/// </summary>
		/// <param name="schedule">The task schedule to be added.</param>
		internal void Add( TaskSchedule schedule )
		{
			InnerList.Add( schedule );
		}

		/// <summary>
		/// Clears all the schedules from this collection.
		/// </summary>
		internal void Clear()
		{
			// Schedules are disposed before the list is emptied, which releases their triggers.
			for( int i = 0; i < InnerList.Count; ++i )
			{
				(InnerList[i] as TaskSchedule).Dispose();
			}

			InnerList.Clear();
		}

		/// <summary>
		/// Removes a task schedule from this collection.
		/// </summary>
		/// <param name="schedule">The task schedule to be deleted.</param>
		internal void Remove( TaskSchedule schedule )
		{
			InnerList.Remove( schedule );
		}

		/// <summary>
		/// Tell us whether there's been any change to one or more schedules.
		/// </summary>
		internal bool IsDirty
		{
			get
			{
				// The collection is dirty if any single schedule is dirty; an empty collection is
				// never dirty.
				foreach( TaskSchedule sched in InnerList )
				{
					if( sched.Settings.IsDirty )
					{
						return true;
					}
				}

				return false;
			}

			set
			{
				// Setting a value applies it to every schedule, for example to mark them all clean
				// after a save.
				foreach( TaskSchedule sched in InnerList )
				{
					sched.Settings.IsDirty = value;
				}
			}
		}

		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="nIndex">The task schedule index number.</param>
		/// <exception cref="System.ArgumentException">If the index nIndex is invalid.</exception>
		public TaskSchedule this[ int nIndex ]
		{
			get
			{
				return (TaskSchedule)InnerList[ nIndex ];
			}
		}
	}
}
