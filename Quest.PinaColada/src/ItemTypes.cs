/*
 * Typed list of ItemType objects over a private ArrayList; every member forwards to that list, and
 * the typed mutators keep non-ItemType objects out so the indexer's cast holds.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
	public class ItemTypes : ICollection
	{
		private System.Collections.ArrayList m_InnerList = new ArrayList();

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

		public ItemTypes()
		{
		}

		public bool IsReadOnly
		{
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		public ItemType this[int index] 
		{ 
			get
			{
				return (ItemType)m_InnerList[index] ;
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

		public void Insert(int index, ItemType value)
		{
			m_InnerList.Insert(index, value);
		}


		public void Remove(ItemType value)
		{
			m_InnerList.Remove(value);
		}

		/// <summary>
		/// Contains, IndexOf and Remove go through ItemType.Equals, so they match by ID: with A (ID
		/// "x") stored, a separate object B with ID "x" is found at A's index and Remove(B) removes
		/// A.
		/// </summary>
		public bool Contains(ItemType value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(ItemType value) 
		{ 
			return m_InnerList.IndexOf(value); 
		}

		/// <summary>
		/// Returns the index the item landed at, which equals the Count before the call.
		/// </summary>
		public int Add(ItemType value) 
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
