using System;
using System.Collections;

namespace Quest.MMC
{
	/// <summary>
	/// A command raised by a primary snap-in (PrimarySnapinView.DoCommand): its id and its
	/// properties, such as "target" (the Guid of the snap-in meant), "command" and "value".
	/// </summary>
	public class CommandEventArguments : EventArgs
	{
		private string m_id;
		private Hashtable m_properties;

		public CommandEventArguments(string id)
		{
			m_id = id;
		}

		public string Id
		{
			get { return m_id; }
		}

		public Hashtable Properties
		{
			get { return m_properties; }
			set { m_properties = value; }
		}
	}
}
