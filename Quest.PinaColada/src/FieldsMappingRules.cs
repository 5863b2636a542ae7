/*
 * FieldsMappingRules is an ArrayList-backed list of FieldsMappingRule objects, each tying a source
 * ItemType and a target ItemContainer to the FieldPairs that map source fields onto target fields.
 * Callers find a rule either by object pair or by source type ID and SPTypesEnum value. Both
 * lookups scan in insertion order and return the first match, or null. Clone copies the list rule
 * by rule through FieldsMappingRule.Clone, so the copy's rules, containers and field pairs are new
 * objects.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
  public class FieldsMappingRules : System.Collections.ICollection, System.ICloneable
  {
    #region Fields
    private ArrayList   m_InnerList = new ArrayList();
    #endregion

    #region Constructors
    public FieldsMappingRules()
    {
    }
    #endregion

    #region ICollection Methods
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

    public FieldsMappingRule this[int index] 
    {
      get 
      {
        return (FieldsMappingRule)m_InnerList[index];
      } 
      set 
      {
        m_InnerList[index] = value;
      }
    }
    /// <summary>
    /// Linear search for the first rule whose SourceItemType.Equals the given type and whose
    /// TargetContainer equals the given container. ItemContainer.Equals compares IDs, so any
    /// container with the same ID matches, not only the same instance. A rule with a null
    /// SourceItemType or TargetContainer throws NullReferenceException when the scan reaches it. An
    /// empty list returns null.
    /// </summary>
    public FieldsMappingRule this[ItemType sourceItemType, ItemContainer targetContainer] 
    {
      get 
      {
        FieldsMappingRule res = null;
        foreach(FieldsMappingRule rule in this)
        {
          if (rule.SourceItemType.Equals(sourceItemType) && rule.TargetContainer.Equals(targetContainer))
          {
            res = rule;
            break;
          }
        }
        return res;
      } 
    }
    /// <summary>
    /// Matches on strings instead of objects. The source type ID is compared with string equality,
    /// and the enum is turned into its integer text, so an SPTypesEnum member whose value is 3
    /// matches a TargetContainer whose Type is exactly "3". A Type of "03" would not match.
    /// </summary>
    public FieldsMappingRule this[String sourceTypeId, SPTypesEnum targetType] 
    {
      get 
      {
        FieldsMappingRule res = null;
        foreach(FieldsMappingRule rule in this)
        {
          if (rule.SourceItemType.ID == sourceTypeId && rule.TargetContainer.Type == ((int)targetType).ToString())
          {
            res = rule;
            break;
          }
        }
        return res;
      } 
    }
    
    public void RemoveAt(int index)
    {
      m_InnerList.RemoveAt(index);
    }

    public void Insert(int index, FieldsMappingRule value)
    {
      m_InnerList.Insert(index, value);
    }

    public void Remove(FieldsMappingRule value)
    {
      m_InnerList.Remove(value);
    }

    public bool Contains(FieldsMappingRule value)
    {
      return m_InnerList.Contains(value);
    }

    public void Clear()
    {
      m_InnerList.Clear();
    }

    public int IndexOf(FieldsMappingRule value)
    {
      return m_InnerList.IndexOf(value);
    }

    /// <summary>
    /// Duplicates are not checked. Two rules for the same source type and container can both be
    /// added, and the lookups above then always return the one with the lower index.
    /// </summary>
    public int Add(FieldsMappingRule value)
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
    #endregion

    #region ICloneable Methods
    /// <summary>
    /// Adds a clone of each rule in the original order, so indexes line up between the list and its
    /// copy. An exception from any rule's Clone propagates, and no partial copy is returned.
    /// </summary>
    public object Clone()
    {
      FieldsMappingRules clone = new FieldsMappingRules();
      foreach(FieldsMappingRule fieldMappingRule in this)
      {
        clone.Add((FieldsMappingRule)fieldMappingRule.Clone());
      }
      return clone;
    }
    #endregion
  }

	/// <summary>
	/// All three members start null. A rule needs FieldPairs, SourceItemType and TargetContainer
	/// assigned before it is cloned or reached by the lookups in FieldsMappingRules.
	/// </summary>
	public class FieldsMappingRule: ICloneable
	{
    #region Fields
    private FieldPairs m_FieldPairs;
    private ItemType   m_SourceItemType;
    private ItemContainer m_TargetContainer;
    #endregion

    #region Constructors
    public FieldsMappingRule(
    )
		{
		}

    #endregion
    #region ICloneable Methods
    /// <summary>
    /// Copies only selected members into new objects. The container keeps ID, Name, Path and Type
    /// but starts with fresh default ACL, children and items; fields lose DefaultValue and
    /// IsCustomField. Min and Max values are object references and stay shared. Null
    /// SourceItemType, TargetContainer, FieldPairs or a null field in any pair throws
    /// NullReferenceException.
    /// </summary>
    public object Clone()
    {
      FieldsMappingRule clone = new FieldsMappingRule();
      clone.m_SourceItemType = new ItemType();
      clone.m_SourceItemType.ID = this.m_SourceItemType.ID;
      clone.m_SourceItemType.Name = this.m_SourceItemType.Name;
      clone.m_TargetContainer = new ItemContainer();
      clone.m_TargetContainer.ID = this.m_TargetContainer.ID;
      clone.m_TargetContainer.Name = this.m_TargetContainer.Name;
      clone.m_TargetContainer.Path = this.m_TargetContainer.Path;
      clone.m_TargetContainer.Type = this.m_TargetContainer.Type;
      clone.m_FieldPairs = new FieldPairs();
      // Each pair gets two new ItemField objects. Renaming a field or changing its Required flag
      // on the clone therefore leaves the original rule's field unchanged.
      foreach(FieldPair fieldPair in this.m_FieldPairs)
      {
        FieldPair newFieldPair = new FieldPair();
        newFieldPair.SourceField = new ItemField();
        newFieldPair.SourceField.DisplayName = fieldPair.SourceField.DisplayName;
        newFieldPair.SourceField.ID = fieldPair.SourceField.ID;
        newFieldPair.SourceField.MaxValue = fieldPair.SourceField.MaxValue;
        newFieldPair.SourceField.MinValue = fieldPair.SourceField.MinValue;
        newFieldPair.SourceField.Name = fieldPair.SourceField.Name;
        newFieldPair.SourceField.Required = fieldPair.SourceField.Required;
        newFieldPair.SourceField.Type = fieldPair.SourceField.Type;
        newFieldPair.TargetField = new ItemField();
        newFieldPair.TargetField.DisplayName = fieldPair.TargetField.DisplayName;
        newFieldPair.TargetField.ID = fieldPair.TargetField.ID;
        newFieldPair.TargetField.MaxValue = fieldPair.TargetField.MaxValue;
        newFieldPair.TargetField.MinValue = fieldPair.TargetField.MinValue;
        newFieldPair.TargetField.Name = fieldPair.TargetField.Name;
        newFieldPair.TargetField.Required = fieldPair.TargetField.Required;
        newFieldPair.TargetField.Type = fieldPair.TargetField.Type;
        clone.m_FieldPairs.Add(newFieldPair);
      }
      return clone;
    }
    #endregion
    #region Properties
    public FieldPairs FieldPairs 
    {
      get
      {
        return m_FieldPairs;
      }
      set
      {
        m_FieldPairs = value;
      }
    }

    public ItemType SourceItemType 
    {
      get
      {
        return m_SourceItemType;
      }
      set
      {
        m_SourceItemType = value;
      }
    }
    public ItemContainer TargetContainer
    {
      get
      {
        return m_TargetContainer;
      }
      set
      {
        m_TargetContainer = value;
      }
    }
    #endregion
	}
}
