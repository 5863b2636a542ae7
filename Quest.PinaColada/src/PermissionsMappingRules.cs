/*
 * Typed list of permission mapping rules over a private ArrayList, with lookups by source
 * permission ID and by mask, and a Clone that copies each rule through the rule's own Clone.
 */
using System;
using System.Collections;

namespace Quest.PinaColada
{
	public class PermissionsMappingRules : ICollection, ICloneable
	{
		public IEnumerator GetEnumerator() 
		{ 
			return m_InnerList.GetEnumerator(); 
		}

		public bool IsSynchronized
		{ 
			get
			{
				return m_InnerList.IsSynchronized;
			}
		}

		public int Count
		{
			get
			{
				return m_InnerList.Count;
			}
		}


		public void CopyTo(Array array, int index)
		{
			m_InnerList.CopyTo(array, index);
		}

		public Object SyncRoot
		{
			get
			{
				return m_InnerList.SyncRoot;
			}
		}

		private System.Collections.ArrayList m_InnerList = new ArrayList();

		public bool IsReadOnly
		{ 
			get 
			{ 
				return m_InnerList.IsReadOnly; 
			}
		}

		public PermissionsMappingRule this[int index] 
		{ 
			get
			{
				return (PermissionsMappingRule)m_InnerList[index] ;
			}
			set
			{
				m_InnerList[index] = value ; 
			}
		} 

		public PermissionsMappingRule this[string id] 
		{ 
			get
			{
				// Scans every rule without stopping, so the last match wins: for IDs "a", "b", "a"
				// in that order, ["a"] returns the third rule; no match gives null, and a rule
				// with a null SourceItemContainerPermission throws NullReferenceException.
				PermissionsMappingRule res = null;
				foreach(PermissionsMappingRule rule in this)
				{
					if(rule.SourceItemContainerPermission.ID == id)
						res = rule;
				}
				return res;
			}
		} 

		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt(index);
		}


		public void Insert(int index, PermissionsMappingRule value)
		{
			m_InnerList.Insert(index, value);
		}


		public void Remove(PermissionsMappingRule value)
		{
			m_InnerList.Remove(value);
		}

		public bool Contains(PermissionsMappingRule value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear() 
		{ 
			m_InnerList.Clear(); 
		}

		public int IndexOf(PermissionsMappingRule value) 
		{ 
			return m_InnerList.IndexOf(value); 
		}

		public int Add(PermissionsMappingRule value) 
		{ 
			return m_InnerList.Add(value); 
		}

		public bool IsFixedSize
		{ 
			get 
			{ 
				return m_InnerList.IsFixedSize; 
			}
		}
		
		#region Cloneable

		public object Clone() 
		{
			// Edits to a copied rule or to its permission's ID and Name leave the original
			// untouched, unlike MigrationTasks.Clone, which shares its tasks.
			PermissionsMappingRules rules = new PermissionsMappingRules();
			foreach(PermissionsMappingRule rule in this)
			{
				rules.Add((PermissionsMappingRule)rule.Clone());
			}
			return rules;
		}

		#endregion

		public PermissionsMappingRule GetRuleByMask(int mask)
		{
			// Like the string indexer, returns the last rule whose source permission Mask equals
			// mask, or null when none does.
			PermissionsMappingRule res = null;
			foreach(PermissionsMappingRule rule in this)
			{
				if(rule.SourceItemContainerPermission.Mask == mask)
					res = rule;
			}
			return res;
		}
	}
}
