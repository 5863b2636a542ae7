namespace Quest.PinaColada
{
  /// <summary>
  /// class FieldsMappingSettings - entity for incapsulating per object type fields mapping
  /// rules. Actually the FieldsMappingSettings class provides ability to define field mapping
  /// for many object types (or classes). 
  /// </summary>
	public class FieldsMappingSettings
	{
    #region Fields
    /// <summary>
    /// Starts null; callers must assign a FieldsMappingRules before use.
    /// </summary>
    private FieldsMappingRules m_FieldsMappingRules;
    #endregion

    #region Constructors
    public FieldsMappingSettings(
    )
    {
    }
    #endregion

    public FieldsMappingRules FieldsMappingRules
    {
      get
      {
        return m_FieldsMappingRules; 
      }
      set
      {
        m_FieldsMappingRules = value;
      }
    }
  }
}
