/*
 * Data types for field mapping. FieldPair links one source ItemField to one target ItemField,
 * FieldPairs is an ArrayList-backed typed list of such pairs, and AgentInfo carries a single type
 * ID. FieldsMappingRule keeps one FieldPairs per rule and rebuilds it in its Clone. The XmlIgnore
 * attributes keep the collection's bookkeeping properties out of XML serialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections;

namespace Quest.PinaColada
{
  public class AgentInfo
  {
    private string m_TypeID;

    public AgentInfo()
    {
    }

    public string TypeID 
    {
      get 
      {
        return m_TypeID;
      }
      set
      {
        m_TypeID = value;
      }
    }
  }

  public class FieldPairs : ICollection
  {
    private ArrayList m_InnerList = new ArrayList();

    public FieldPairs()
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
    /// The getter casts the stored object to FieldPair. Add and Insert only accept FieldPair, so
    /// the cast holds for elements added through this class. An index outside 0..Count-1 throws
    /// ArgumentOutOfRangeException from ArrayList.
    /// </summary>
    [XmlIgnore()]
    public FieldPair this[int index] 
    {
      get 
      {
        return (FieldPair)m_InnerList[index];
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

    public void Insert(int index, FieldPair value)
    {
      m_InnerList.Insert(index, value);
    }

    public void Remove(FieldPair value)
    {
      m_InnerList.Remove(value);
    }

    public bool Contains(FieldPair value)
    {
      return m_InnerList.Contains(value);
    }

    public void Clear()
    {
      m_InnerList.Clear();
    }

    public int IndexOf(FieldPair value)
    {
      return m_InnerList.IndexOf(value);
    }

    public int Add(FieldPair value)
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

  /// <summary>
  /// Both fields start null after the parameterless constructor. FieldsMappingRule.Clone reads
  /// SourceField and TargetField without null checks, so every pair needs both set before its rule
  /// is cloned.
  /// </summary>
  public class FieldPair
  {
    private ItemField   m_SourceField;
    private ItemField   m_TargetField;

    public ItemField SourceField
    {
      get
      {
        return m_SourceField;
      }
      set
      {
        m_SourceField = value;
      }
    }

    public ItemField TargetField
    {
      get
      {
        return m_TargetField;
      }
      set
      {
        m_TargetField = value;
      }
    }

    public FieldPair()
    {
    }
  }
}
