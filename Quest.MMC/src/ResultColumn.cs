namespace Quest.MMC
{ 
  public class ResultColumn
  {
    #region Private Vars

    /// <summary>
    /// Nothing shown sets this value, so it stays 0 unless a derived class assigns it.
    /// </summary>
    protected int m_id = 0;
    private string m_title = "";
    private int m_align = 0;
    /// <summary>
    /// A width of -1 is left for the console to decide.
    /// </summary>
    private int m_width = -1;

    #endregion Private Vars 
    #region Constructors

    /// <summary>
    /// This is the default constructor.
    /// </summary>
    /// <param name="title">The title to be displayed in the header of the column.</param>
    public ResultColumn(string title)
    {
      m_title = title;
    }

    /// <summary>
    /// This is an overloaded constructor which allows you to specify the width of the column.
    /// </summary>
    /// <param name="title">The title to be displayed in the header of the column.</param>
    /// <param name="width">The width of the column.</param>
    public ResultColumn(string title, int width)
    {
      m_title = title;
      m_width = width;
    }

    #endregion Constructors
    #region Properties

    /// <summary>
    /// This property gets the ID of the column.  The ID is the index of in the collection of 
    /// columns.
    /// </summary>
    public int ID
    {
      get
      {
        return m_id;
      }
    }

    /// <summary>
    /// This property gets/sets the title of the column which will appear in the list view.
    /// </summary>
    public string Title
    {
      get
      {
        return m_title;
      }
      set
      {
        m_title = value;
      }
    }

    /// <summary>
    /// This property gets the alignment of the text under the column in the list view.
    /// Currently only left alignment is supported.
    /// </summary>
    public int Align
    {
      get
      {
        return m_align;
      }
    }

    /// <summary>
    /// This property gets/sets the width of the column in the list view.
    /// </summary>
    public int Width
    {
      get
      {
        return m_width;
      }
      set
      {
        m_width = value;
      }
    }

    #endregion Properties
  }
}
