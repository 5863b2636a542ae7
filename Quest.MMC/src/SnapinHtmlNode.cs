/*
 * A scope node whose result-pane view type is its Href string, which is empty until set, and whose
 * view options are always zero.
 */
namespace Quest.MMC
{
	public class SnapinHtmlNode : SnapinNode
	{

		private string m_href = "";

		public SnapinHtmlNode(SnapinView snapin) : base(snapin){}
		public SnapinHtmlNode(SnapinView snapin, int cookie) : base(snapin, cookie){}
		
		public string Href
		{
			get { return m_href; }
			set { m_href = value; }
		}

		public override int ViewOptions 
		{
			get 
			{
				return 0;
			}
		}

		public override string ViewType 
		{
			get 
			{
				return Href;
			}
		}
	}
}
