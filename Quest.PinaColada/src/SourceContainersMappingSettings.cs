/*
 * Maps source container type names to SourceContainerMappingSetting entries in a Hashtable, and
 * carries a subsite depth value set by the constructor. Each setting pairs list and site template
 * names with a container name and a flag marking special source containers. Lookups by name go
 * through the indexer, Contains and IsSpecial. Enumeration yields DictionaryEntry pairs in no set
 * order.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
 
  public class SourceContainersMappingSettings : System.Collections.IEnumerable
  {
    Hashtable m_Mapping;
    int m_SubSitesDept;

    public SourceContainersMappingSettings(int subSitesDept)
    {
      m_Mapping = new Hashtable();
      m_SubSitesDept = subSitesDept;
    }
    /// <summary>
    /// The getter returns null for an unknown name. The setter adds a new entry or overwrites the
    /// existing one. A null name throws ArgumentNullException from Hashtable.
    /// </summary>
    public SourceContainerMappingSetting this[String surceContainerTypeName]
    {
      get 
      {
        return (SourceContainerMappingSetting)m_Mapping[surceContainerTypeName];
      } 
      set 
      {
        m_Mapping[surceContainerTypeName] = value;
      }
    }
    /// <summary>
    /// A name mapped to null counts as absent here, the same as a missing name.
    /// </summary>
    public bool Contains(String surceContainerTypeName)
    {
      return m_Mapping[surceContainerTypeName] != null;
    }
    /// <summary>
    /// Returns false for unknown names instead of throwing.
    /// </summary>
    public bool IsSpecial(String surceContainerTypeName)
    {
      return this.Contains(surceContainerTypeName) ? ((SourceContainerMappingSetting)m_Mapping[surceContainerTypeName]).IsSpecialSurceContainer : false; 
    }

    public int SubSitesDept
    {
      get 
      {
        return m_SubSitesDept;
      }
      set
      {
        m_SubSitesDept = value;
      }
    }

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
      return m_Mapping.GetEnumerator();
    }

    #endregion
  }

  public class SourceContainerMappingSetting
  {
    String m_SPListTemplate;
    String m_SPSiteTemplate;
    bool m_IsSpecialSurceContainer;
    String m_ContainerName;

    public SourceContainerMappingSetting(String listTemplate, bool special, String siteTemplate, String containerName)
    {
      m_SPListTemplate = listTemplate;
      m_SPSiteTemplate = siteTemplate;
      m_IsSpecialSurceContainer = special; 
      m_ContainerName = containerName; 
    }

    public String SPSiteTemplate
    {
      get 
      {
        return m_SPSiteTemplate;
      }
      set
      {
        m_SPSiteTemplate = value;
      }
    }
    public String SPListTemplate
    {
      get 
      {
        return m_SPListTemplate;
      }
      set
      {
        m_SPListTemplate = value;
      }
    }
    public bool IsSpecialSurceContainer
    {
      get 
      {
        return m_IsSpecialSurceContainer;
      }
      set
      {
        m_IsSpecialSurceContainer = value;
      }
    }
    public String ContainerName
    {
      get 
      {
        return m_ContainerName;
      }
      set
      {
        m_ContainerName = value;
      }
    }
  }
}
