// Stand-in for the AUTILSLib COM library (aeLogClass, aeDataConvertorClass): managed classes with
// the names and signatures of the interop assembly, for the members that the code calls.
using System;
using System.Text;

namespace AUTILSLib
{
	public delegate void _IALogEvents_OnErrorEventHandler(string System, string Source, int Severity, int Error, string Description);

	public enum aeDATA_CONVERSION
	{
		aeBinToHex = 1,
		aeHexToBin = 2,
		aeDC_HEX_TO_ASCII_WIDE = aeHexToBin,
		aeDC_ASCII_TO_HEX_WIDE = aeBinToHex,
	}

	/// <summary>
	/// Raises OnError for each error logged.
	/// </summary>
	public class aeLogClass
	{
		public event _IALogEvents_OnErrorEventHandler OnError;

		public virtual void LogError(string System, string Source, int Severity, int Error, string Description)
		{
			if (OnError != null)
			{
				OnError(System, Source, Severity, Error, Description);
			}
		}
	}

	/// <summary>
	/// Binary data travels in a string, one character per byte; hex is two digits a byte.
	/// </summary>
	public class aeDataConvertorClass
	{
		public virtual string convert(aeDATA_CONVERSION Direction, ref string SourceString)
		{
			switch (Direction)
			{
				case aeDATA_CONVERSION.aeBinToHex:
					StringBuilder hex = new StringBuilder(SourceString.Length * 2);
					foreach (char c in SourceString)
					{
						hex.Append(((int)c).ToString("X2"));
					}
					return hex.ToString();
				case aeDATA_CONVERSION.aeHexToBin:
					StringBuilder bin = new StringBuilder(SourceString.Length / 2);
					for (int i = 0; i + 1 < SourceString.Length; i += 2)
					{
						bin.Append((char)Convert.ToByte(SourceString.Substring(i, 2), 16));
					}
					return bin.ToString();
			}
			throw new NotSupportedException(Direction.ToString());
		}
	}
}
