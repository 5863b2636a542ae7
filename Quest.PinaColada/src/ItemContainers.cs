/*
 * ItemContainers is a named list of ItemContainer objects, kept in insertion order in an
 * ArrayList. Besides positional access it offers lookup by container ID, a linear scan whose cost
 * grows with Count. Because ItemContainer.Equals compares IDs, Contains, Remove and IndexOf also
 * match any container with the same ID, not only the same instance.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
  [GuidAttribute("F3CDF77C-939C-4848-A7F4-938B5A1438D2")]
  public class ItemContainers : ICollection
  {
    #region Instance members
    /// <summary>
    /// Name belongs to the list itself, not to any container in it.
    /// </summary>
    private String m_Name;
    // A list of ItemContainer objects
    private ArrayList m_InnerContainers = new ArrayList();
    #endregion Instance members

    #region Constructors
    public ItemContainers()
    {
    }
    #endregion Constructors

    #region Public properties  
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
    #endregion Public properties  

    [XmlIgnore()]    
    public bool IsSynchronized
    {
      get
      {
        return m_InnerContainers.IsSynchronized;
      }
    }

    [XmlIgnore()]    
    public int Count
    {
      get
      {
        return m_InnerContainers.Count;
      }
    }

    public void CopyTo(Array array, int index)
    {
      m_InnerContainers.CopyTo(array, index);
    }

    [XmlIgnore()]    
    public object SyncRoot
    {
      get
      {
        return m_InnerContainers.SyncRoot;
      }
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      return m_InnerContainers.GetEnumerator();
    }

    [XmlIgnore()]    
    public bool IsReadOnly 
    {
      get
      {
        return m_InnerContainers.IsReadOnly;
      }
    }

    /// <summary>
    /// The getter returns the first container whose ID equals sourceKey by string equality, or null
    /// when none does. The setter replaces only that first match in place and does nothing when no
    /// ID matches, so it cannot add a container; Add or Insert must be used for that. A null
    /// element in the list throws NullReferenceException when the scan reaches it.
    /// </summary>
    [XmlIgnore]
    public ItemContainer this[String sourceKey]
    {
      get 
      {
        ItemContainer retVal = null;
        for (int index = 0; index < m_InnerContainers.Count; index++)
        {
          if (((ItemContainer)m_InnerContainers[index]).ID == sourceKey)
          {
            retVal = (ItemContainer)m_InnerContainers[index];
            break;
          }
        }
        return retVal;
      } 
      set 
      {
        for (int index = 0; index < m_InnerContainers.Count; index++)
        {
          if (((ItemContainer)m_InnerContainers[index]).ID == sourceKey)
          {
            m_InnerContainers[index] = value;
            return;
          }
        }
      }
    }

    [XmlIgnore()]
    public ItemContainer this[int index] 
    {
      get 
      {
        return (ItemContainer)m_InnerContainers[index];
      } 
      set 
      {
        m_InnerContainers[index] = value;
      }
    }

    public void RemoveAt(int index)
    {
      m_InnerContainers.RemoveAt(index);
    }

    public void Insert(int index, ItemContainer value)
    {
      m_InnerContainers.Insert(index, value);
    }

    /// <summary>
    /// Removes only the first container with an equal ID; later entries with that ID stay.
    /// </summary>
    public void Remove(ItemContainer value)
    {
      m_InnerContainers.Remove(value);
    }

    public bool Contains(ItemContainer value)
    {
      return m_InnerContainers.Contains(value);
    }

    public void Clear()
    {
      m_InnerContainers.Clear();
    }

    public int IndexOf(ItemContainer value)
    {
      return m_InnerContainers.IndexOf(value);
    }

    public int Add(ItemContainer value)
    {
      return m_InnerContainers.Add(value);
    }

    [XmlIgnore()]    
    public bool IsFixedSize 
    {
      get
      {
        return m_InnerContainers.IsFixedSize;
      }
    }  
  }
}
