/*
 * A WinForms text box that can be switched into a digits-only mode. Setting NumbersOnly turns the
 * native ES_NUMBER edit style on or off through the window handle. In that mode, WndProc lets a
 * paste message through only when the clipboard text parses as an int. Failures from the native
 * style calls are raised as Win32Exception.
 */
using System;
using System.Windows.Forms;
using Quest.PinaColada.Utils.NativeAPI;

namespace Quest.SharePoint.UI.Controls
{
    public class TextBoxEx : TextBox
    {
        private const int WM_PASTE = 0x0302;
        private const int WM_CONTEXTMENU = 0x007B;
        private bool m_bNumbersOnly = false;
        public TextBoxEx()
        {
        }
        public bool NumbersOnly
        {
            get { return m_bNumbersOnly; }
            set
            {
                // Reading Handle creates the window if it does not exist yet. The style is applied
                // before the flag is stored, so if this call throws, the flag keeps its old value.
                SetNumberStyle(value);
                m_bNumbersOnly = value;
            }
        }
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PASTE:
                    // A rejected paste is dropped by never calling base.WndProc.
                    if (!m_bNumbersOnly || CanPaste())
                    {
                        base.WndProc(ref m);
                    }
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }
        private bool CanPaste()
        {
            bool bRes = false;
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text))
            {
                string item = (string)Clipboard.GetDataObject().GetData(DataFormats.Text);
                try
                {
                    // int.Parse accepts a sign and surrounding whitespace, so " -42" is allowed,
                    // while empty text or an out-of-range number such as "99999999999" is
                    // rejected.
                    int.Parse(item);
                    bRes = true;
                }
                catch
                {
                }
            }
            return bRes;
        }
        private  void SetNumberStyle(bool setStyle)
        {
            IntPtr wndPtr = Handle;
            // GetWindowLong and SetWindowLong can return 0 on success, so the last error is
            // cleared first, and CheckError treats 0 as a failure only when an error code was set.
            Win32API.SetLastError(0);
            Int32 currStyle = Win32API.GetWindowLong(wndPtr, (int)Win32API.WindowLongParam.GWL_STYLE  );
            CheckError(currStyle);
            if (setStyle)
            {
                currStyle = currStyle | Win32API.WindowStyleParam.ES_NUMBER;
            }
            else
            {
                currStyle = currStyle & (~Win32API.WindowStyleParam.ES_NUMBER);
            }
            Win32API.SetLastError(0);
            CheckError(Win32API.SetWindowLong(wndPtr, (int)Win32API.WindowLongParam.GWL_STYLE, currStyle));
        }
         private static void CheckError(Int32 res)
        {
            if (res == 0)
            {
                Int32 err = System.Runtime.InteropServices.Marshal.GetLastWin32Error();
                if (err != 0)
                {
                    throw new System.ComponentModel.Win32Exception(err);
                }
            }            
        }
   
    }
}
