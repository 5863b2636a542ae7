/*
 * Keeps an ordered list of ConfigSet objects behind ICollection, passing each operation on to an
 * inner ArrayList.
 */
using System;
using System.Collections;
namespace Quest.SharePoint.Management
{
	public class ConfigSets: ICollection
	{
		private ArrayList m_InnerList = new ArrayList();

		
		public bool IsReadOnly
		{
			get
			{
				return m_InnerList.IsReadOnly;
			}
		}
		
		/// <summary>
		/// The getter casts from the inner list; an index outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public ConfigSet this[int index] 
		{
			get
			{
				return (ConfigSet) m_InnerList[index];
			}
			set
			{
				m_InnerList[index] = value;
			}
		}
		
		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt(index);
		}
		
		public void Insert(int index, ConfigSet value)
		{
			m_InnerList.Insert(index,value);
		}
		
		/// <summary>
		/// Removes only the first match and does nothing if the item is absent. Matching uses
		/// Equals, which ConfigSet does not override, so it is by reference.
		/// </summary>
		public void Remove(ConfigSet value)
		{
			m_InnerList.Remove(value);
		}
		
		public bool Contains(ConfigSet value)
		{
			return m_InnerList.Contains(value);
		}
		
		public void Clear()
		{
			m_InnerList.Clear();
		}
		
		public int IndexOf(ConfigSet value)
		{
			return m_InnerList.IndexOf(value);
		}
		
		public int Add(ConfigSet value)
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

		#region ICollection Members

		/// <summary>
		/// Reports false; to share the list across threads, lock on SyncRoot, which is the inner
		/// list's own root.
		/// </summary>
		public bool IsSynchronized
		{
			get
			{
				return false;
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

		public object SyncRoot
		{
			get
			{
				return m_InnerList.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return m_InnerList.GetEnumerator();
		}

		#endregion
	}
}
