/*
 * ItemFields is a list of ItemField objects over an ArrayList, implementing the full non-generic
 * IList. The typed members cover normal use. The IList members are implemented explicitly, so they
 * are reached only through an IList reference and accept any object. ItemContainer.Fields holds
 * one of these per container.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Quest.PinaColada
{
  public class ItemFields : System.Collections.IList
  {
    private ArrayList m_InnerList = new ArrayList();

    public ItemFields()
    {
    }

    [XmlIgnore()]
    public bool IsSynchronized
    {
      get
      {
        return m_InnerList.IsSynchronized;
      }
    }

    [XmlIgnore()]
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

    [XmlIgnore()]
    public object SyncRoot
    {
      get
      {
        return m_InnerList.SyncRoot;
      }
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      return m_InnerList.GetEnumerator();
    }

    [XmlIgnore()]
    public bool IsReadOnly 
    {
      get
      {
        return m_InnerList.IsReadOnly;
      }
    }

    /// <summary>
    /// The typed indexer casts each stored object to ItemField. An index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    [XmlIgnore()]
    public ItemField this[int index] 
    {
      get 
      {
        return (ItemField)m_InnerList[index];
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

    public void Insert(int index, ItemField value)
    {
      m_InnerList.Insert(index, value);
    }

    /// <summary>
    /// Remove and Contains match by reference, because ItemField does not override Equals. A
    /// different ItemField with the same ID is not found.
    /// </summary>
    public void Remove(ItemField value)
    {
      m_InnerList.Remove(value);
    }

    public bool Contains(ItemField value)
    {
      return m_InnerList.Contains(value);
    }

    public void Clear()
    {
      m_InnerList.Clear();
    }

    public int IndexOf(ItemField value)
    {
      return m_InnerList.IndexOf(value);
    }

    public int Add(ItemField value)
    {
      return m_InnerList.Add(value);
    }

    [XmlIgnore()]
    public bool IsFixedSize 
    {
      get
      {
        return m_InnerList.IsFixedSize;
      }
    }  

    /// <summary>
    /// The explicit IList members store values without a type check. Adding a non-ItemField through
    /// an IList reference makes the typed indexer throw InvalidCastException at that index.
    /// </summary>
    [XmlIgnore]
    object System.Collections.IList.this[int index]
    {
      get 
      {
        return m_InnerList[index];
      } 
      set 
      {
        m_InnerList[index] = value;
      }
    }

    void System.Collections.IList.Insert(int index, Object value)
    {
      m_InnerList.Insert(index, value);
    }

    void System.Collections.IList.Remove(Object value)
    {
      m_InnerList.Remove(value);
    }

    bool System.Collections.IList.Contains(Object value)
    {
      return m_InnerList.Contains(value);
    }

    int System.Collections.IList.IndexOf(Object value)
    {
      return m_InnerList.IndexOf(value);
    }

    int System.Collections.IList.Add(Object value)
    {
      return m_InnerList.Add(value);
    }
  }
}
