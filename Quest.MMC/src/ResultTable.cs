/*
 * Holds tabular data for a result view: Rows and Columns are untyped lists created on first
 * access, and each ResultRow maps string keys to string cell values.
 */
using System.Collections;

namespace Quest.MMC
{
  public class ResultRow : System.Collections.DictionaryBase
  {
    /// <summary>
    /// This is the default constructor.
    /// </summary>
    public ResultRow()
    {
    }

    public string this[string index]
    {
      get
      {
        // A key that was never set returns null here instead of throwing.
        return (string) InnerHashtable[index];
      }
      set
      {
        InnerHashtable[index] = value;
      }
    }
  }

  public class ResultTable
  {
    private ArrayList m_rows = null;
    private ArrayList m_columns = null;

    public ResultTable()
    {
    }

    public ArrayList Rows
    {
      get
      {
        if (m_rows == null)
          m_rows = new ArrayList();
        return m_rows;
      }
    }

    public ArrayList Columns
    {
      get
      {
        if (m_columns == null)
          m_columns = new ArrayList();
        return m_columns;
      }
    }
  }
}
