/*
 * Types for container permissions. ItemContainerPermission holds an ID, a Name and an integer
 * Mask, and ItemContainerPermissions is an ArrayList-backed typed list of them. The list forwards
 * every operation to its inner ArrayList, so Add returns the new zero-based index and an index
 * outside 0..Count-1 throws ArgumentOutOfRangeException. Nothing here reads or combines Mask
 * values; they are stored as given.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Quest.PinaColada
{
  public class ItemContainerPermissions : System.Collections.ICollection
  {
    private ArrayList   m_InnerList = new ArrayList();

    public ItemContainerPermissions()
    {
    }

    public System.Collections.IEnumerator GetEnumerator()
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

    public object SyncRoot
    {
      get
      {
        return m_InnerList.SyncRoot;
      }
    }

    public bool IsReadOnly 
    {
      get
      {
        return m_InnerList.IsReadOnly;
      }
    }

    public ItemContainerPermission this[int index] 
    {
      get 
      {
        return (ItemContainerPermission)m_InnerList[index];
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

    public void Insert(int index, ItemContainerPermission value)
    {
      m_InnerList.Insert(index, value);
    }

    /// <summary>
    /// Remove, Contains and IndexOf match by reference, because ItemContainerPermission does not
    /// override Equals. Two permissions with the same ID are separate entries, and duplicates are
    /// allowed.
    /// </summary>
    public void Remove(ItemContainerPermission value)
    {
      m_InnerList.Remove(value);
    }

    public bool Contains(ItemContainerPermission value)
    {
      return m_InnerList.Contains(value);
    }

    public void Clear()
    {
      m_InnerList.Clear();
    }

    public int IndexOf(ItemContainerPermission value)
    {
      return m_InnerList.IndexOf(value);
    }

    public int Add(ItemContainerPermission value)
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

  public class ItemContainerPermission
  {
    private String    m_ID;
    private String    m_Name;
    private int       m_Mask;

    public ItemContainerPermission()
    {
    }

    public String ID
    {
      get
      {
        return m_ID;
      }
      set
      {
        m_ID = value;
      }
    }

    public String Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }

    /// <summary>
    /// Defaults to 0 after construction, and the setter accepts any int without a range check.
    /// </summary>
    public int Mask
    {
      get
      {
        return m_Mask;
      }
      set
      {
        m_Mask = value;
      }
    }
  }
}
