/*
 * A TabControl subclass whose WndProc override hands each window message to the base TabControl
 * unchanged.
 */
using System.Windows.Forms;

namespace Quest.MMC.PropertySheets
{
	internal class InternalTabControl : TabControl	
	{
		

		// http://msdn.microsoft.com/msdnmag/issues/03/01/TabOrders/default.aspx
		const int WM_USER = 0x400;
		const int WM_REFLECT = WM_USER + 0x1C00;
		const int WM_COMMAND = 0x111;
		const int CBN_DROPDOWN = 7;
		
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			base.WndProc(ref m);
		}
	}
}
