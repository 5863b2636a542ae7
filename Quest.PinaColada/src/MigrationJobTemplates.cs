/*
 * Typed list of MigrationJobTemplate objects over a private ArrayList, with every member
 * forwarding to it; there is no lookup by ID, so callers find a template by its index or by
 * scanning.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using Quest.SharePoint;

namespace Quest.PinaColada
{
	[Guid("CC742D2C-0CBE-4960-9498-24C8CC2BC8D4")]
	public class MigrationJobTemplates : ICollection
	{
		public MigrationJobTemplates()
		{
		}

		public IEnumerator GetEnumerator() 
		{ 
			return m_InnerList.GetEnumerator(); 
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
		
		private System.Collections.ArrayList m_InnerList = new ArrayList();

		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		/// <summary>
		/// An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the ArrayList, for
		/// both get and set.
		/// </summary>
		public MigrationJobTemplate this[int index] 
		{ 
			get
			{
				return (MigrationJobTemplate)m_InnerList[index] ;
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


		public void Insert(int index, MigrationJobTemplate value)
		{
			m_InnerList.Insert(index, value );
		}

		public void Remove(MigrationJobTemplate value )
		{
			m_InnerList.Remove(value);
		}

		/// <summary>
		/// MigrationJobTemplate does not override Equals, so Contains, IndexOf and Remove match
		/// only the same instance; a separate template with an equal ID is not found.
		/// </summary>
		public bool Contains(MigrationJobTemplate value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(MigrationJobTemplate value) 
		{ 
			return m_InnerList.IndexOf(value); 
		}

		public int Add(MigrationJobTemplate value) 
		{ 
			return m_InnerList.Add(value); 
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
