/*
 * ItemContainer describes one container in a hierarchy: its identity and naming strings, path,
 * type and parent ID, its ACL, child and excluded-child containers, field definitions, and the
 * current and deleted items it holds. The constructor does nothing beyond the field initializers,
 * so every collection starts empty but non-null, Available and Manual start true, and ExcludeType
 * starts at None. Equality and hashing use only the ID string, which lets ItemContainers and
 * FieldsMappingRules treat two instances with the same ID as the same container.
 */
using System;
using System.Xml.Serialization;
using System.IO;
using System.Collections;

// COM Interop
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

namespace Quest.PinaColada
{
  [GuidAttribute("36DE7F34-599A-4a51-8E23-DC4077D6E9B0")]
  public class ItemContainer : IItemContainer
  {
    #region Private fields

    private String          m_ID;
    private String          m_Name;
    private String          m_Description;
    private String          m_TemplateName;
    private String          m_FromContainer;
    private String          m_Path;
    private String          m_Type;
    private String          m_ParentContainerID;
    /// <summary>
    /// Each container gets its own Permissions object rather than sharing one.
    /// </summary>
    private Permissions     m_ACL = new Permissions();
    private Hashtable       m_AdditionalParameters = new Hashtable();
    private ItemContainers  m_Childs = new ItemContainers();
    private ItemContainers  m_Excludes = new ItemContainers();
    private bool            m_Available = true;
    private bool              m_Manual = true;
    private ExcludeType     m_ExcludeType = ExcludeType.None;

    private bool m_bIsSwitched = false;
    private ItemFields        m_Fields = new ItemFields();
    private ItemCollection    m_Items = new ItemCollection();
    private ItemCollection    m_DeletedItems = new ItemCollection();

    #endregion Private fields

    #region Constructors
    
    public ItemContainer()
    {
    }
    
    #endregion Constructors

    #region Public properties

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
    
    public String Description
    {
      get
      {
        return m_Description;
      }
      set
      {
        m_Description = value;
      }
    }

    public String TemplateName
    {
      get
      {
        return m_TemplateName;
      }
      set
      {
        m_TemplateName = value;
      }
    }

    public String FromContainer
    {
      get
      {
        return m_FromContainer;
      }
      set
      {
        m_FromContainer = value;
      }
    }

    public String Type
    {
      get
      {
        return m_Type;
      }
      set
      {
        m_Type = value;
      }
    }

    public String Path
    {
      get
      {
        return m_Path;
      }
      set
      {
        m_Path = value;
      }
    }

    public String ParentContainerID
    {
      get 
      {
        return m_ParentContainerID;
      }
      set
      {
        m_ParentContainerID = value;
      }
    }

    public ItemCollection Items
    {
      get 
      {
        return m_Items;
      }
      set
      {
        m_Items = value;
      }
    }

    public ItemCollection DeletedItems
    {
      get 
      {
        return m_DeletedItems;
      }
      set
      {
        m_DeletedItems = value;
      }
    }

    /// <summary>
    /// The setter stores any value, including null. Only the field initializer guarantees a
    /// non-null list.
    /// </summary>
    public ItemContainers Childs
    {
      get 
      {
        return m_Childs;
      }
      set
      {
        m_Childs = value;
      }
    }

    public ItemFields Fields 
    {
      get 
      {
        return m_Fields;
      }
      set
      {
        m_Fields = value;
      }
    }
    #endregion Public methods

    /// <summary>
    /// The same reference is equal. Null, or an object of a different runtime type (including a
    /// subclass), is not equal. Otherwise the IDs are compared with case-sensitive string equality,
    /// and two containers whose IDs are both null count as equal. ArrayList lookups such as
    /// ItemContainers.Contains and IndexOf rely on this.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (this == obj)
        return true;
      if (obj == null || obj.GetType() != GetType())
        return false;
      return m_ID == ((ItemContainer)obj).m_ID;
    }

    /// <summary>
    /// Hashes by ID, as Equals compares ID, so equal containers land in the same Hashtable
    /// bucket.
    /// </summary>
    public override int GetHashCode()
    {
      return m_ID == null ? 0 : m_ID.GetHashCode ();
    }
    
    public Permissions ACL
    {
      get 
      {
        return m_ACL;
      }
      set
      {
        m_ACL = value;
      }
    }

    /// <summary>
    /// ExcludedChildren exposes the separate m_Excludes list, not Childs. Adding a container here
    /// does not remove it from Childs.
    /// </summary>
    public ItemContainers ExcludedChildren
    {
      get 
      {
        return m_Excludes;
      }
      set
      {
        m_Excludes = value;
      }
    }

    public bool Available
    {
      get
      {
        return m_Available;
      }
      set
      {
        m_Available = value;
      }
    }

    public bool Manual
    {
      get
      {
        return m_Manual;
      }
      set
      {
        m_Manual = value;
      }
    }

    public ExcludeType ExcludeType
    {
      get
      {
        return m_ExcludeType;
      }
      set
      {
        m_ExcludeType = value;
      }
    }

    public bool IsSwitched
    {
      get
      {
        return m_bIsSwitched;
      }
      set
      {
        m_bIsSwitched = value;
      }
    }
  }
}
