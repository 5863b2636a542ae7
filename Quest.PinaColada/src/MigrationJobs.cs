/*
 * Typed list of migration jobs over a private ArrayList, with an extra string indexer that finds a
 * job by its ID through a linear scan of the enumerator.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	[Guid("B0F9EAF0-950C-4f97-8124-A52FC9678FD1")]
	public class MigrationJobs : ICollection
	{
		public MigrationJobs()
		{
		}

		public IMigrationJob this[String jobID]
		{
			get
			{
				// Compares with string ==, which is ordinal and case-sensitive, so ID "abc" does
				// not match "ABC"; returns the first matching job, or null when none matches,
				// including on an empty list.
				IMigrationJob job = null;
				foreach(IMigrationJob element in this)	
				{
					if(element.ID == jobID)
					{
						job = element;
						break;
					}
				}
				return job;
			}
			// The setter discards its value, so jobs are stored only through Add, Insert or the
			// int indexer.
			set
			{}
		}

		#region ICollection members 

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

		public IEnumerator GetEnumerator() 
		{ 
			return m_InnerList.GetEnumerator(); 
		}

		System.Collections.ArrayList m_InnerList = new ArrayList();

		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		public IMigrationJob this[int index] 
		{ 
			get
			{
				return (IMigrationJob)m_InnerList[index] ;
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


		public void Insert(int index, IMigrationJob value)
		{
			m_InnerList.Insert(index, value);
		}

		public void Remove(IMigrationJob value)
		{
			m_InnerList.Remove(value);
		}

		/// <summary>
		/// These use each element's Equals; for the MigrationJob class shown, which does not
		/// override it, only the same instance matches.
		/// </summary>
		public bool Contains(IMigrationJob value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(IMigrationJob value) 
		{ 
			return m_InnerList.IndexOf(value); 
		}

		public int Add(IMigrationJob value) 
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

		#endregion
	}
}
