/*
 * MigrationTypeInfos is an ArrayList-backed list of IMigrationTypeInfo objects, with typed add,
 * insert, remove and lookup members plus a Sort method. Members forward straight to the inner
 * list, so Add returns the new zero-based index.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
	public class MigrationTypeInfos : System.Collections.ICollection
	{
    #region Fields
    private ArrayList m_MigrationTypeList = new ArrayList();
    #endregion
    public MigrationTypeInfos()
		{
		}

    /// <summary>
    /// Sorts in place with ArrayList.Sort, which uses each element's IComparable implementation and
    /// throws InvalidOperationException if the elements do not implement it. The sort is not
    /// stable, so elements that compare equal may change order.
    /// </summary>
    public void Sort()
    {
      m_MigrationTypeList.Sort();
    }

    #region ICollection Methods
    public System.Collections.IEnumerator GetEnumerator()
    {
      return m_MigrationTypeList.GetEnumerator();
    }

    public bool IsSynchronized
    {
      get
      {
        return m_MigrationTypeList.IsSynchronized;
      }
    }

    public int Count
    {
      get
      {
        return m_MigrationTypeList.Count;
      }
    }

    public void CopyTo(Array array, int index)
    {
      m_MigrationTypeList.CopyTo(array, index);
    }

    public object SyncRoot
    {
      get
      {
        return m_MigrationTypeList.SyncRoot;
      }
    }

    public bool IsReadOnly 
    {
      get
      {
        return m_MigrationTypeList.IsReadOnly;
      }
    }

    /// <summary>
    /// The getter casts to IMigrationTypeInfo. An index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public IMigrationTypeInfo this[int index] 
    {
      get 
      {
        return (IMigrationTypeInfo)m_MigrationTypeList[index];
      } 
      set 
      {
      }
    }
    
    public void RemoveAt(int index)
    {
      m_MigrationTypeList.RemoveAt(index);
    }

    public void Insert(int index, IMigrationTypeInfo pdesc)
    {
      m_MigrationTypeList.Insert(index, pdesc);
    }

    public void Remove(IMigrationTypeInfo pdesc)
    {
      m_MigrationTypeList.Remove(pdesc);
    }

    public bool Contains(IMigrationTypeInfo pdesc)
    {
      return m_MigrationTypeList.Contains(pdesc);
    }

    public void Clear()
    {
      m_MigrationTypeList.Clear();
    }

    public int IndexOf(IMigrationTypeInfo pdesc)
    {
      return m_MigrationTypeList.IndexOf(pdesc);
    }

    public int Add(IMigrationTypeInfo pdesc)
    {
      return m_MigrationTypeList.Add(pdesc);
    }

    public bool IsFixedSize 
    {
      get
      {
        return m_MigrationTypeList.IsFixedSize;
      }
    }  
    #endregion
  }
}
