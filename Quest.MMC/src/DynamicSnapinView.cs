/*
 * Snap-in view adding no members or behaviour beyond SnapinView.
 */
namespace Quest.MMC
{
	public class DynamicSnapinView : SnapinView
	{
		public DynamicSnapinView()
		{
		}
	}
}
