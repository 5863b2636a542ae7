/*
 * Provides the typed list of IGatheringTask items that a gathering job holds, backed by a private
 * ArrayList to which every member forwards. IGatheringTasks republishes the collection members as
 * a dual COM interface, so COM clients can count, index, enumerate and edit tasks.
 * GatheringJob.GatheringTasks is typed as this interface.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;


namespace Quest.SharePoint.Reporting
{
	/// <summary>
	/// No member here carries a DispId attribute, so COM numbers them automatically.
	/// </summary>
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsDual)]
	[GuidAttribute("69E4FE49-D2B1-4429-9787-2D10315388EF")]
	public interface IGatheringTasks
	{
		bool IsSynchronized{get;}
		int Count{get;}
		void CopyTo(System.Array array, int index);
		object SyncRoot{get;}
		IEnumerator GetEnumerator();
		bool IsReadOnly{get;}
		IGatheringTask this [int index]{get; set;}
		void RemoveAt(int index);
		void Insert(int index, IGatheringTask value);
		void Remove(IGatheringTask value);
		bool Contains(IGatheringTask value);
		void Clear();
		int IndexOf(IGatheringTask value);
		int Add(IGatheringTask value);
		bool IsFixedSize{get;}
	}

	[GuidAttribute("13E9834E-0B89-4716-B122-602A054919A4")]
	public class GatheringTasks : ICollection, IGatheringTasks
	{
		private System.Collections.ArrayList m_InnerList = new ArrayList();
		public GatheringTasks()
		{

		}

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				return m_InnerList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_InnerList.Count;
			}
		}

		#region TypeSafeCollections

		public void CopyTo(System.Array array, int index)
		{
			m_InnerList.CopyTo ( array, index);
		}

		public object SyncRoot
		{
			get
			{
				return m_InnerList.SyncRoot;
			}
		}

		#endregion

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_InnerList.GetEnumerator ();
		}

		#endregion

		#region IList Members

		public bool IsReadOnly
		{
			get
			{
				return m_InnerList.IsReadOnly;
			}
		}

		#region TypeSafeCollections

		public IGatheringTask this [int index]
		{
			get
			{
				return (IGatheringTask) m_InnerList [index];
			}
			set
			{
				m_InnerList[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
			// Shifts every later task down one position, so any index a caller holds past this
			// point no longer refers to the same task.
			m_InnerList.RemoveAt (index);
		}

		public void Insert(int index, IGatheringTask value)
		{
			m_InnerList.Insert (index, value);
		}

		public void Remove(IGatheringTask value)
		{
			m_InnerList.Remove (value);
		}

		public bool Contains(IGatheringTask value)
		{
			return m_InnerList.Contains (value);
		}

		#endregion

		public void Clear()
		{
			m_InnerList.Clear ();
		}

		public int IndexOf(IGatheringTask value)
		{
			// Returns -1 when the task is absent. Matching uses the task's Equals, which for
			// GatheringTask, with no override, compares references.
			return m_InnerList.IndexOf (value);
		}

		#region TypeSafeCollections
		
		public int Add(IGatheringTask value)
		{
			return m_InnerList.Add (value);
		}

		#endregion

		public bool IsFixedSize
		{
			get
			{
				return m_InnerList.IsFixedSize;
			}
		}

		#endregion
	}
}
