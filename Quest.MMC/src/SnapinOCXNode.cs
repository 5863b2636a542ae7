/*
 * A scope node whose result view string is its CLSID in braced "B" format; its view options are
 * zero, and CLSID is Guid.Empty until set.
 */
using System;

namespace Quest.MMC
{
	public class SnapinOCXNode : SnapinNode
	{
		protected Guid m_clsid;

		public SnapinOCXNode(SnapinView snapin) : base(snapin){}

		public override string ViewType 
		{
			get 
			{
				return CLSID.ToString("B");
			}
		}

		public override int ViewOptions 
		{
			get 
			{
			    return 0;
			}
		}
		
		public Guid CLSID
		{
			get { return m_clsid; }
			set { m_clsid = value; }
		}
	}
}
