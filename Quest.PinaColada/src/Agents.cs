/*
 * Agents is a typed list of Agent objects built on a private ArrayList, and each member forwards
 * to that list. The typed Add, Insert and indexer limit what callers can put in through this
 * class. Add returns the new element's zero-based index, so the first Add returns 0. The
 * ICollection members let callers enumerate or copy it like any non-generic collection.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
  [GuidAttribute("CF85CEF8-561A-45e8-B979-B2FD54154173")]
  public class Agents : ICollection
  {
    #region Private fields
    
    private ArrayList m_innerList= new ArrayList();

    #endregion Private fields

    public bool IsSynchronized
    {
      get 
      {
        return m_innerList.IsSynchronized;
      } 
    }
  
    public int Count 
    {
      get 
      {
        return m_innerList.Count;
      } 
    }

    public void CopyTo(Array array, int index)
    {
      m_innerList.CopyTo(array, index);
    }

    public object SyncRoot
    {
      get 
      {
        return m_innerList.SyncRoot;
      } 
    }

    public System.Collections.IEnumerator GetEnumerator()
    {
      return m_innerList.GetEnumerator();
    }

    public bool IsReadOnly 
    {
      get 
      {
        return m_innerList.IsReadOnly;
      }
    }

    public Agent this[int index] 
    {
      get 
      {
        return (Agent)m_innerList[index];
      } 
      set 
      {
        m_innerList[index]=value;
      }
    }

    public void RemoveAt(int index)
    {
      m_innerList.RemoveAt(index);
    }

    public void Insert(int index, Agent agent)
    {
      m_innerList.Insert(index, agent);
    }

    /// <summary>
    /// Remove, Contains and IndexOf match by reference, because Agent does not override Equals.
    /// Removing an agent that is not in the list does nothing.
    /// </summary>
    public void Remove(Agent agent)
    {
      m_innerList.Remove(agent);
    }

    public bool Contains(Agent agent)
    {
      return m_innerList.Contains(agent);
    }

    public void Clear()
    {
      m_innerList.Clear();
    }

    public int IndexOf(Agent agent)
    {
      return m_innerList.IndexOf(agent);
    }

    public int Add(Agent agent)
    {
      return m_innerList.Add(agent);
    }

    public bool IsFixedSize 
    {
      get 
      {
        return m_innerList.IsFixedSize;
      }
    }  
  }
}
