/*
 * Holds one permission entry: a SID string, an integer mask that starts at 0, an action code that
 * starts at -1 until assigned, and a user type that starts as UserTypeEnum.Ordinary.
 */
using System;
using Quest.SharePoint;

namespace Quest.PinaColada
{
	public class Permission
	{
		private string m_SID;
		public string SID
		{
			get
			{
				return m_SID;
			}
			set
			{
				m_SID = value;
			}
		}

		private int m_PermissionMask;
		public int PermissionMask
		{
			get
			{
				return m_PermissionMask;
			}
			set
			{
				m_PermissionMask = value;
			}
		}

		private int m_Action = -1;
		public int Action
		{
			get
			{
				return m_Action;
			}
			set
			{
				m_Action = value;
			}
		}

		private UserTypeEnum m_UserType = UserTypeEnum.Ordinary;
		public UserTypeEnum UserType
		{
			get
			{
				return m_UserType;
			}
			set
			{
				m_UserType = value;
			}
		}

		public Permission()
		{
		}
	}
}
