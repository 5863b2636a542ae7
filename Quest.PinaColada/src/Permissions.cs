/*
 * Typed list of Permission objects over a private ArrayList, with every member forwarding to it;
 * nothing prevents two entries with the same SID.
 */
using System;
using System.Collections;


namespace Quest.PinaColada
{
    public class Permissions : ICollection
	{
		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_innerList.IsReadOnly; 
			}
		}

		public Permission this[int index] 
		{ 
			get
			{
				return (Permission)m_innerList[index] ;
			}
			set
			{
				m_innerList[index] = value ; 
			}
		} 

		public void RemoveAt(int index)
		{
			m_innerList.RemoveAt(index);
		}

		public void Insert(int index, Permission value)
		{
			m_innerList.Insert(index, value);
		}


		public void Remove(Permission value)
		{
			m_innerList.Remove(value);
		}

		/// <summary>
		/// Permission does not override Equals, so Contains, IndexOf and Remove match by instance;
		/// finding an entry by SID takes a scan over the enumerator.
		/// </summary>
		public bool Contains(Permission value)
		{
			return m_innerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_innerList.Clear(); 
		}

		public int IndexOf(Permission value) 
		{ 
			return m_innerList.IndexOf(value); 
		}

		/// <summary>
		/// Returns the new entry's index, which is the Count before the call; null is accepted and
		/// later reads back as null through the indexer.
		/// </summary>
		public int Add(Permission value) 
		{ 
			return m_innerList.Add(value); 
		}

		public bool IsFixedSize
		{ 
			get 
			{ 
				return m_innerList.IsFixedSize; 
			}
		} 

		#region Miscellaneous 
		public bool IsSynchronized
		{ 
			get
			{
				return m_innerList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_innerList.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			m_innerList.CopyTo(array, index);
		}

		public Object SyncRoot
		{
			get
			{
				return m_innerList.SyncRoot;
			}
		}


		public IEnumerator GetEnumerator() 
		{ 
			return m_innerList.GetEnumerator(); 
		}
		#endregion

		private ArrayList m_innerList = new ArrayList();
		public Permissions()
		{
		}

	}
}
