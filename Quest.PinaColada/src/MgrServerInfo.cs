/*
 * Extends Server with a scope root ID and name; each new instance gets a fresh GUID string as its
 * scope root ID, replaceable through the setter, while the name starts null.
 */
using System;
using Quest.SharePoint;

namespace Quest.PinaColada
{
	public class MgrServerInfo : Server
	{
		private string m_ScopeRootID;
		private string m_ScopeRootName;

		public MgrServerInfo()
		{
			m_ScopeRootID = System.Guid.NewGuid().ToString();
			
		}

		public string ScopeRootID
		{
			get
			{
				return m_ScopeRootID;
			}
			set
			{
				m_ScopeRootID = value;
			}
		}

		public string ScopeRootName
		{
			get
			{
				return m_ScopeRootName;
			}
			set
			{
				m_ScopeRootName = value;
			}
		}
	}
}
