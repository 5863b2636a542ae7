/*
 * ItemCollection is a typed list of IItem objects over a private ArrayList, and each member
 * forwards directly to that list. ItemContainer uses two of these, Items and DeletedItems.
 * Contains, Remove and IndexOf use whatever Equals the stored IItem implementations provide.
 * XmlIgnore keeps bookkeeping properties such as Count out of XML serialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Quest.PinaColada
{
  public class ItemCollection : System.Collections.ICollection
  {
    private ArrayList m_InnerList = new ArrayList();

    public ItemCollection()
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
    /// The getter casts to IItem. Add and Insert are typed to IItem, so the cast holds for elements
    /// put in through this class. An out-of-range index throws ArgumentOutOfRangeException.
    /// </summary>
    [XmlIgnore()]
    public IItem this[int index] 
    {
      get 
      {
        return (IItem)m_InnerList[index];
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

    public void Insert(int index, IItem value)
    {
      m_InnerList.Insert(index, value);
    }

    public void Remove(IItem value)
    {
      m_InnerList.Remove(value);
    }

    public bool Contains(IItem value)
    {
      return m_InnerList.Contains(value);
    }

    public void Clear()
    {
      m_InnerList.Clear();
    }

    public int IndexOf(IItem value)
    {
      return m_InnerList.IndexOf(value);
    }

    public int Add(IItem value)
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
  }
}
