/*
 * Typed list of MigrationOption objects over a private ArrayList, used as the child list inside
 * each MigrationOption; every member forwards to the ArrayList.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
	public class MigrationOptions : ICollection
	{
		public MigrationOptions() 
		{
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

		public void CopyTo(Array array, int index)
		{
			m_InnerList.CopyTo(array, index);
		}

		public Object SyncRoot
		{
			get
			{
				return m_InnerList.SyncRoot;
			}
		}

		/// <summary>
		/// The ArrayList enumerator throws InvalidOperationException if the list changes while a
		/// foreach over it is running, so add or remove children after the loop.
		/// </summary>
		public IEnumerator GetEnumerator() 
		{ 
			return m_InnerList.GetEnumerator(); 
		}

		
		private System.Collections.ArrayList m_InnerList = new ArrayList();


		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		public MigrationOption this[int index] 
		{ 
			get
			{
				return (MigrationOption)m_InnerList[index] ;
			}
			set
			{
				m_InnerList[index] = value ; 
			}
		} 

		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt(index);
		}


		public void Insert(int index, MigrationOption option)
		{
			m_InnerList.Insert(index, option);
		}


		public void Remove(MigrationOption option )
		{
			m_InnerList.Remove(option);
		}

		/// <summary>
		/// MigrationOption does not override Equals, so matching is by instance, and searches cover
		/// only this level, not the children's own Childs lists.
		/// </summary>
		public bool Contains(MigrationOption option)
		{
			return m_InnerList.Contains(option);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(MigrationOption option) 
		{ 
			return m_InnerList.IndexOf(option); 
		}

		public int Add(MigrationOption option) 
		{ 
			return m_InnerList.Add(option); 
		}

		public bool IsFixedSize
		{ 
			get 
			{ 
				return m_InnerList.IsFixedSize; 
			}
		} 
	}
}
