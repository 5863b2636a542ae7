/*
 * Keeps an ordered list of IGatheringJob items in a private ArrayList, forwarding each member to
 * it. Typed signatures let callers pass and receive IGatheringJob instead of object. The type is
 * registered for COM by its GUID but declares only ICollection.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;


namespace Quest.SharePoint.Reporting
{
	[GuidAttribute("642694D3-103F-45c8-8794-968888FD47EF")]
	public class GatheringJobs : ICollection
	{
		private System.Collections.ArrayList m_InnerList = new ArrayList();
		public GatheringJobs ()
		{
		}

		#region ICollection Members

		public IEnumerator GetEnumerator()
		{
			return m_InnerList.GetEnumerator ();
		}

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

		#region IList Members

		public bool IsReadOnly
		{
			get
			{
				return m_InnerList.IsReadOnly;
			}
		}

		#region TypeSafeCollections

		public IGatheringJob this [int index]
		{
			get
			{
				// Throws ArgumentOutOfRangeException when index is negative or not less than
				// Count. The cast holds for stored elements because the typed setter, Add and
				// Insert accept only IGatheringJob values or null.
				return (IGatheringJob) m_InnerList [index];
			}
			set
			{
				m_InnerList[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt (index);
		}

		public void Insert(int index, IGatheringJob value)
		{
			m_InnerList.Insert (index, value);
		}

		public void Remove(IGatheringJob value)
		{
			m_InnerList.Remove (value);
		}

		public bool Contains(IGatheringJob value)
		{
			return m_InnerList.Contains (value);
		}

		#endregion

		public void Clear()
		{
			m_InnerList.Clear ();
		}

		public int IndexOf(IGatheringJob value)
		{
			return m_InnerList.IndexOf (value);
		}

		#region TypeSafeCollections

		public int Add(IGatheringJob value)
		{
			// Returns the position the job was appended at, which equals Count before the call,
			// e.g. 0 for the first job added.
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
