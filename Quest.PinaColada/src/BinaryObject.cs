/*
 * BinaryObject pairs a file extension with raw bytes, both set once in the constructor. The
 * caller's array is kept, not copied, so later changes to it show through BinaryData.
 */
using System;

namespace Quest.PinaColada
{
	public class BinaryObject
	{
    private String    m_Ext;
    private byte[]    m_BinaryData;

    public BinaryObject(String ext, byte[] binaryData)
    {
      m_Ext = ext;
      m_BinaryData = binaryData;
    }

    public String Ext 
    {
      get
      {
        return m_Ext;
      }
    }
    public byte[] BinaryData
    {
      get
      {
        return m_BinaryData;
      }
    }
    }
}
