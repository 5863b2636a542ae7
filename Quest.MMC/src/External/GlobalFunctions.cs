using System;
using System.Runtime.InteropServices;

namespace Quest.MMC.External {
  /// <summary>
  /// Holds the native calls used for clipboard formats, streams, icons and bitmap work.
  /// </summary>
  public class GlobalFunctions {
    // results: any HRESULT
    [DllImport("ole32.dll")]
    public static extern int CreateStreamOnHGlobal(IntPtr hGlobal,
      int fDeleteOnRelease,
      out UCOMIStream ppstm);

    /// <summary>
    /// A zero return means registration failed, and the same name always returns the same format
    /// number.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern ushort RegisterClipboardFormat(string format);

    /// <summary>
    /// Only pass icon handles that this code owns; destroying a handle that is still in use leaves
    /// its owner holding an invalid handle.
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    public static extern bool DestroyIcon(IntPtr hIcon);

    #region GDI functions and Pinvoke stuff

    /// <summary>
    /// <b>CreateCompatibleDC</b> creates a memory device context (DC) compatible with the specified device.
    /// </summary>
    /// <param name="hdc"><i>[in]</i> Handle to an existing DC. If this handle is <b>null</b>,
    /// the function creates a memory DC compatible with the application's current screen.</param>
    /// <returns>If the function succeeds, the return value is the handle to a memory DC.
    /// If the function fails, the return value is <b>null</b>.</returns>
    /// <remarks>After a memory DC is created, a bitmap must be selected into it by using 
    /// the <see cref="SelectObject()"/> function. This bitmap defines the surface
    /// where GDI drawing is to take place.</remarks>
    /// <see cref="DeleteObject()"/>
    [DllImport("gdi32.dll")]
    public static extern IntPtr CreateCompatibleDC(IntPtr hdc);

    /// <summary>
    /// cbBuffer should be the marshalled size of DIBSECTION so that the call fills the whole
    /// structure.
    /// </summary>
    [DllImport("gdi32.dll")]
    internal static extern int GetObject(IntPtr hgdiobj, int cbBuffer, ref DIBSECTION lpvObject);

    /// <summary>
    /// <b>SetDIBits</b> sets the pixels in a compatible bitmap (DDB) using the color data found in
    /// the specified DIB.
    /// </summary>
    /// <param name="hdc"><i>[in]</i> Handle to a device context (DC). The function uses the
    /// color palette for this device context when converting color data.
    /// </param>
    /// <param name="hbmp"><i>[in]</i> Handle to the compatible bitmap to be altered
    /// by the function.
    /// </param>
    /// <param name="uStartScan"><i>[in]</i> Starting scan line for the device-independent color
    /// data in the array pointed to by the lpvBits parameter.</param>
    /// <param name="uScanLines"><i>[in]</i> The number of scan lines found in the array
    /// pointed to by lpvBits.</param>
    /// <param name="lpvBits"><i>[in]</i> Pointer to DIB color data, stored as an array of
    /// bytes.</param>
    /// <param name="pbmi"><i>[in]</i> Pointer to a BITMAPINFO structure that contains information
    /// about the DIB.</param>
    /// <param name="fuColorUse"><i>[in]</i> 
    /// Specifies whether the bmiColors member of the BITMAPINFO structure was
    /// initialized and the kind of values it contains. This must be one of the
    /// following values:
    /// <para><b>DIB_PAL_COLORS</b>
    /// The array contains 16-bit indexes into the logical palette of the device
    /// context identified by the hdc parameter.</para>
    /// <para><b>DIB_RGB_COLORS</b>
    /// The color table is provided and contains literal RGB values</para>
    /// </param>
    /// <returns>If the function succeeds, the return value is the number of scan lines
    /// set. If the function fails, the return value is zero.</returns>
    [DllImport("gdi32.dll")]
    internal static extern int SetDIBits(IntPtr hdc, IntPtr hbmp, uint uStartScan, int uScanLines,
      IntPtr lpvBits, ref BITMAPINFO lpbmi, uint fuColorUse);

    /// <summary>
    /// <b>CreateDIBSection</b> creates a DIB that applications can write to directly.
    /// </summary>
    /// <param name="hdc">[in] Handle to a device context (DC). If the value of fuColorUse
    /// is DIB_PAL_COLORS, the function uses this device context's logical palette to
    /// initialize the DIB colors.</param>
    /// <param name="pbmi">[in] Pointer to a BITMAPINFO structure that specifies various
    /// attributes of the DIB, including the bitmap dimensions and colors.</param>
    /// <param name="iUsage">[in] Specifies the type of data contained in the bmiColors member
    /// of the BITMAPINFO structure. This must be one of the following values:
    /// <para><b>DIB_PAL_COLORS</b>
    /// The bmiColors member is an array of 16-bit indexes into the logical palette
    /// of the device context specified by the hdc parameter.</para>
    /// <para><b>
    /// DIB_RGB_COLORS</b> The bmiColors member contains literal RGB values.</para>
    /// </param>
    /// <param name="ppvBits">[out] Pointer to a variable that receives a pointer to the
    /// location of the DIB bit values.</param>
    /// <param name="hSection">[in] Handle to a file-mapping object that the function will
    /// use to create the DIB. This parameter can be null.</param>
    /// <param name="dwOffset">[in] Specifies the offset from the beginning of
    /// the file-mapping object referenced by hSection where storage for the bitmap 
    /// bit values is to begin. This parameter is ignored if hSection is null.</param>
    /// <returns>If the function succeeds, the return value is a handle to the newly
    /// created DIB, and *ppvBits points to the bitmap bit values. 
    /// If the function fails, the return value is NULL</returns>
    /// 
    [DllImport("gdi32.dll")]
    internal static extern IntPtr CreateDIBSection(IntPtr hdc, ref BITMAPINFO pbmi, uint iUsage,
      out IntPtr ppvBits, IntPtr hSection, uint dwOffset);

    /// <summary>
    /// <b>GetDeviceCaps</b> retrieves device-specific information about a specified device.
    /// </summary>
    /// <param name="hdc">[in] Handle to the DC.</param>
    /// <param name="nIndex">Specifies the item to return.</param>
    /// <remarks>All values returned indicate the capabilities of the device. For example,
    /// the <see cref="Constants.TECHNOLOGY"/> index would return the
    /// <b>DT_RASCAMERA</b> value if the device being queried
    /// were a camera and not, for example, a printer or plotter.
    /// </remarks>
    /// <returns>If the function succeeds, the return value is the value
    /// of the requested item.
    /// If the function fails, the return value is zero.</returns>
    [DllImport("gdi32.dll")]
    internal static extern int GetDeviceCaps(IntPtr hdc, int nIndex);

    /// <summary>
    /// The <i>DeleteObject</i> function deletes a logical pen, brush, font, bitmap, 
    /// region, or palette, freeing all system resources associated with the object.
    /// </summary>
    /// <param name="hObject">Handle to a logical pen, brush, font, bitmap, region, or palette.</param>
    /// <returns>If the function succeeds, the return value is nonzero.
    /// If the specified handle is not valid or is currently selected into a DC,
    /// the return value is zero.</returns>
    /// <see cref="CreatePen()"/>
    /// <see cref="CreateBrushIndirect()"/>
    /// <see cref="CreateFont()"/>
    /// <see cref="CreateFontIndirect()"/>
    /// <see cref="CreateHatchBrush()"/>
    /// <see cref="CreatePatternBrush()"/>
    /// <see cref="CreatePenIndirect()"/>
    /// <see cref="CreateSolidBrush()"/>
    /// <see cref="CreateBitmap()"/>
    /// <see cref="CreateDIBPatternBrush()"/>
    /// <see cref="CreateBitmapIndirect()"/>
    /// <see cref="CreateCompatibleBitmap()"/>
    [DllImport("gdi32.dll")]
    public static extern int DeleteObject(IntPtr hObject);

    /// <summary>
    /// <b>DeleteDC</b> deletes the specified device context (DC).
    /// </summary>
    /// <param name="hdc">[in] Handle to the device context.</param>
    /// <returns>If the function succeeds, the return value is
    /// nonzero. If the function fails, the return value is zero.</returns>
    /// <remarks>An application must not delete a DC whose handle was obtained
    /// by calling the <b>GetDC</b> function. Instead, it must call the
    /// <b>ReleaseDC</b> function to free the DC.</remarks>
    /// <see cref="CreateCompatibleDC()"/>
    /// <see cref="EnumDisplaySettings()"/>
    /// <see cref="EnumPrinters()"/>
    /// <see cref="ResetDC()"/>
    [DllImport("gdi32.dll")]
    public static extern uint DeleteDC(IntPtr hdc);

    #endregion //GDI Functions
  }
}
