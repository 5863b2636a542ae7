namespace Quest.MMC.External
{
	/// <summary>
	/// Aspects of a data object's rendering.
	/// </summary>
	public enum DVASPECT
	{
		/// <summary>
		/// Single-bit values for FORMATETC.dwAspect.
		/// </summary>
		DVASPECT_CONTENT	= (int)(1 << 0),
		DVASPECT_THUMBNAIL	= (int)(1 << 1),
		DVASPECT_ICON		= (int)(1 << 2),
		DVASPECT_DOCPRINT	= (int)(1 << 3),
	}
}
