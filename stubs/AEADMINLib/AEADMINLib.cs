// Stand-in for the AEADMINLib COM library, with the members the code calls: aeSid turns a SID
// into its account through the system's own SID lookup.
using System;
using System.Security.Principal;

namespace AEADMINLib
{
	public interface aeSid
	{
		string Sid { get; set; }
		string Domain { get; }
		string Account { get; }
		bool SidToAccount();
	}

	public class aeSidClass : aeSid
	{
		private string m_Sid;
		private string m_Domain;
		private string m_Account;

		public virtual string Sid
		{
			get { return m_Sid; }
			set { m_Sid = value; }
		}

		public virtual string Domain
		{
			get { return m_Domain; }
		}

		public virtual string Account
		{
			get { return m_Account; }
		}

		public virtual bool SidToAccount()
		{
			string name = new SecurityIdentifier(m_Sid).Translate(typeof(NTAccount)).Value;
			int slash = name.IndexOf('\\');
			m_Domain = slash < 0 ? "" : name.Substring(0, slash);
			m_Account = name.Substring(slash + 1);
			return true;
		}
	}
}
