/*
 * Typed list of MigrationTask objects over a private ArrayList, with a lookup by task ID and a
 * Clone that copies the list.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
	[Guid("1B20CE9E-C2A5-4905-89C4-6079C211305D")]
	public class MigrationTasks : ICollection, ICloneable
	{
		public MigrationTasks()
		{
		}

		public MigrationTask this[string taskID]
		{
			get
			{
				// Returns the first matching task, or null when none matches; the setter below
				// discards its value.
				MigrationTask m = null;
				foreach(MigrationTask element in this)	
				{
					// Both IDs are parsed as Guid values, so braced and unbraced or upper- and
					// lower-case forms of the same GUID match; a null taskID throws
					// ArgumentNullException, and a non-GUID taskID or a stored ID reached before a
					// match that is not a GUID throws FormatException.
					if(new Guid(element.ID) == new Guid(taskID))
					{
						m = element;
			break;
					}
				}
				return m;
			}
			set
			{}
		}

		#region Miscellaneous 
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
		#endregion

		private System.Collections.ArrayList m_InnerList = new ArrayList();


		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		public MigrationTask this[int index] 
		{ 
			get
			{
				return (MigrationTask)m_InnerList[index] ;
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


		public void Insert(int index, MigrationTask value)
		{
			m_InnerList.Insert(index, value);
		}


		public void Remove(MigrationTask value )
		{
			m_InnerList.Remove(value);
		}

		public bool Contains(MigrationTask value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(MigrationTask value) 
		{ 
			return m_InnerList.IndexOf(value); 
		}

		public int Add(MigrationTask value) 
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


		#region Cloneable
		/// <summary>
		/// Shallow copy: the new collection holds the same MigrationTask instances in the same
		/// order, so editing a task shows in both, but adding or removing in one leaves the other
		/// unchanged.
		/// </summary>
		public object Clone() 
		{
			MigrationTasks tasks = new MigrationTasks();
			foreach(MigrationTask task in m_InnerList)
			{
				tasks.Add(task);
			}
			return tasks;
		}
		#endregion
	}
}
