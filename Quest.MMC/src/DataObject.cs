/*
 * Wraps a SnapinNode so that it can travel through the console as a data object and report node
 * details in registered clipboard formats. GetDataObject recovers the wrapper from an interface
 * pointer, and GetDataHere writes the display name, node type GUID or snap-in GUID into the
 * caller's memory.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Text;
using Quest.MMC.External;
using Quest.MMC.Utils;
namespace Quest.MMC
{
	public class DataObject : IDataObject 
	{
        /// <summary>
        /// Every IDataObject method except GetDataHere returns this code.
        /// </summary>
        private const int E_NOTIMPL = unchecked((int)0x80004001);

        /// <summary>
        /// The four format IDs are registered once, when the type is first initialized, and
        /// GetDataHere compares requests against them.
        /// </summary>
        public static ushort s_cfDisplayName = GlobalFunctions.RegisterClipboardFormat("CCF_DISPLAY_NAME");
        public static ushort s_cfNodeType = GlobalFunctions.RegisterClipboardFormat("CCF_NODETYPE");
        public static ushort s_cfSZNodeType = GlobalFunctions.RegisterClipboardFormat("CCF_SZNODETYPE");
        public static ushort s_cfSnapinClsid = GlobalFunctions.RegisterClipboardFormat("CCF_SNAPIN_CLASSID"); 

        private SnapinNode m_node = null;
        public DataObject(SnapinNode node)
		{
			m_node = node;
		}

		public static DataObject GetDataObject(IntPtr lpDataObject)
		{
			// Special data-object values return null without any marshaling.
			if( Common.IS_SPECIAL_DATAOBJECT(lpDataObject) )
			{
				return null;
			}
			DataObject dataObj = null;
			try
			{
                // The cast fails for objects that were not created as DataObject, and the
                // exception is swallowed so the method returns null.
                dataObj = (DataObject)((IDataObject)Marshal.GetObjectForIUnknown(lpDataObject));
			}
            catch
            {
            }
			return dataObj;
		}

		public SnapinNode Node
		{
			get { return m_node; }
		}

		public int GetData(ref FORMATETC pformatetcIn, ref STGMEDIUM pmedium)
		{
			return E_NOTIMPL;
		}

		public int GetDataHere(ref FORMATETC pformatetc, ref STGMEDIUM pmedium)
		{
			System.Runtime.InteropServices.UCOMIStream istm = null;
			ushort cfFormat = pformatetc.cfFormat;
			MemoryStream mstm = new MemoryStream(256);
			BinaryWriter bw = new BinaryWriter( mstm, new UnicodeEncoding() );
			// The stream is built on the caller's HGLOBAL with delete-on-release set to 0, so the
			// caller keeps ownership of that memory.
			int hr = GlobalFunctions.CreateStreamOnHGlobal(pmedium.hGlobal, 0, out istm);
			if( Common.FAILED(hr) )
			{
				return hr;
			}
			// An unrecognized format returns DV_E_FORMATETC with nothing written.
			int hResult = Common.DV_E_FORMATETC;


			if( cfFormat == s_cfDisplayName )
			{
				// The display name is written as UTF-16 characters with no terminating null.
				bw.Write( Node.DisplayName.ToCharArray() );
			}
			else if (cfFormat == s_cfNodeType )
			{
                // A GUID always yields 16 bytes.
                bw.Write(Node.GUID.ToByteArray() );
			}
			else if ( cfFormat == s_cfSZNodeType )
			{
				// Braced form, e.g. "{xxxxxxxx-xxxx-...}"; written as UTF-16 characters with a
				// terminating null.
				bw.Write( (Node.GUID.ToString("B") + "\0").ToCharArray() );
			}
			else if ( cfFormat == s_cfSnapinClsid )
			{
				bw.Write( Node.SnapIn.GUID.ToByteArray() );
			}
			else
			{
				return hResult;
			}
			bw.Flush();
            // GetBuffer can be longer than the data, so Length limits the write; for example, a
            // GUID request writes exactly 16 bytes.
            istm.Write(mstm.GetBuffer(), (int)(mstm.Length), IntPtr.Zero);
			hResult = Common.S_OK;

			return hResult;
		}

		public int QueryGetData(IntPtr pformatetc)
		{
            return E_NOTIMPL;
		}

		public int GetCanonicalFormatEtc(IntPtr pformatectIn, IntPtr pformatetcOut)
		{
			return E_NOTIMPL;
		}

		public int SetData(IntPtr pformatetc, IntPtr pmedium, int fRelease)
		{
			return E_NOTIMPL;
		}

		public int EnumFormatEtc(uint dwDirection, IntPtr ppenumFormatEtc)
		{
			return E_NOTIMPL;
		}

		public int DAdvise(IntPtr pformatetc, uint advf, IntPtr pAdvSink, ref uint pdwConnection)
		{
			return E_NOTIMPL;
		}

		public int DUnadvise(uint dwConnection)
		{
			return E_NOTIMPL;
		}

		public int EnumDAdvise(IntPtr ppenumAdvise)
		{
			return E_NOTIMPL;
		}
	}
}
