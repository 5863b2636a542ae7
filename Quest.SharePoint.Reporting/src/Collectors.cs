/*
 * Keeps an ordered list of ICollector items in a private ArrayList and forwards every member to
 * it. Typed Add, Insert, Remove, Contains, IndexOf and indexer signatures let callers pass and
 * receive ICollector rather than object. Only ICollection is declared, so these typed members are
 * reached on the class itself, not through IList.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;


namespace Quest.SharePoint.Reporting
{

	[GuidAttribute("BC308793-D5CD-4e95-9625-A9584E3CD337")]
	public class Collectors : ICollection
	{
		/// <summary>
		/// Created once per instance and never replaced, so SyncRoot and every enumerator refer to
		/// this same list.
		/// </summary>
		private System.Collections.ArrayList m_InnerList = new ArrayList();
		public Collectors ()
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

		public ICollector this [int index]
		{
			get
			{
				// Follows ArrayList's index rules: an index below 0, or at or past Count, throws
				// ArgumentOutOfRangeException.
				return (ICollector) m_InnerList [index];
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

		public void Insert(int index, ICollector value)
		{
			m_InnerList.Insert (index, value);
		}

		public void Remove(ICollector value)
		{
			// Removes only the first element equal to value; if nothing matches, the list is left
			// unchanged and no error is raised.
			m_InnerList.Remove (value);
		}

		public bool Contains(ICollector value)
		{
			return m_InnerList.Contains (value);
		}

		#endregion

		public void Clear()
		{
			m_InnerList.Clear ();
		}

		public int IndexOf(ICollector value)
		{
			return m_InnerList.IndexOf (value);
		}

		#region TypeSafeCollections
		
		public int Add(ICollector value)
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
