/*
 * ItemField describes one field: its ID, internal Name, DisplayName, ItemFieldType, whether it is
 * Required and custom, and optional min and max values typed as object so they can hold any kind
 * of value. FieldPair links two of these for mapping, and ItemContainer lists them in Fields.
 */
using System;

namespace Quest.PinaColada
{
  public class ItemField 
  {
    #region Private fields
    private String      m_ID;
    private String      m_Name;
    private String      m_DisplayName;
    private ItemFieldType     m_Type;
    private Object      m_MinValue;
    private Object      m_MaxValue;
    private Object      m_DefaultValue;
    private bool        m_IsCustomField;
    private bool        m_Required;
    #endregion Private fields

    #region Constructors
    public ItemField()
    {
    }

    /// <summary>
    /// Sets only the display name and name. ID stays null, Required and IsCustomField stay false,
    /// and Type keeps its enum default.
    /// </summary>
    public ItemField(String displayName, String name)
    {
      m_DisplayName = displayName;
      m_Name = name;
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
    public String DisplayName
    {
      get
      {
        return m_DisplayName;
      }
      set
      {
        m_DisplayName = value;
      }
    }
    public bool Required
    {
      get
      {
        return m_Required;
      }
      set
      {
        m_Required = value;
      }
    }
    public ItemFieldType Type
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
    /// <summary>
    /// MinValue and MaxValue are not checked against each other or against Type.
    /// </summary>
    public Object MinValue
    {
      get
      {
        return m_MinValue;
      }
      set
      {
        m_MinValue = value;
      }
    }
    public Object MaxValue
    {
      get
      {
        return m_MaxValue;
      }
      set
      {
        m_MaxValue = value;
      }
    }
    public bool IsCustomField
    {
      get
      {
        return m_IsCustomField;
      }
      set
      {
        m_IsCustomField = value;
      }
    }
    #endregion Public properties
  }
}
