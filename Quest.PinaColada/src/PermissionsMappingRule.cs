/*
 * Pairs a source item container permission with an SPPermissionsMask value, and can copy itself.
 */
using System;

namespace Quest.PinaColada
{
	public class PermissionsMappingRule : ICloneable
	{
		private ItemContainerPermission m_SourceItemContainerPermission;
		public ItemContainerPermission SourceItemContainerPermission
		{
			get
			{
				return m_SourceItemContainerPermission;
			}
			set
			{
				m_SourceItemContainerPermission = value;
			}
		}

		private int m_SPPermissionsMask;
		public int SPPermissionsMask
		{
			get
			{
				return m_SPPermissionsMask;
			}
			set
			{
				m_SPPermissionsMask = value;
			}
		}

		#region Cloneable
		/// <summary>
		/// Builds a new ItemContainerPermission holding only the ID and Name of the source one, so
		/// the copy shares no object with this rule; a null SourceItemContainerPermission throws
		/// NullReferenceException.
		/// </summary>
		public Object Clone()
		{
			PermissionsMappingRule rule = new PermissionsMappingRule();
			rule.SourceItemContainerPermission = new ItemContainerPermission();
			rule.SourceItemContainerPermission.ID = this.SourceItemContainerPermission.ID;
			rule.SourceItemContainerPermission.Name = this.SourceItemContainerPermission.Name;
			rule.SPPermissionsMask = this.SPPermissionsMask;
			return rule;
		}
		#endregion
	}
}
