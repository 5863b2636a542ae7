/*
 * Keeps an ordered list of ConfigSetLink objects behind ICollection and finds which linked set
 * supplies a setting's value. ConfigSetTarget.AllLinks fills one with a target's direct links
 * followed by its ancestors' links. That list order decides which set wins in GetSPSettingValue.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management
{
	public class ConfigSetLinks: ICollection
	{
		private ArrayList m_InnerList = new ArrayList();

		/// <summary>
		/// Walks the links in list order and returns the first non-null Value, reporting its set
		/// through effectiveConfigSet; if no link has a value, both come back null. Example: the
		/// first link's instance has Value null and the second has 5, so 5 and the second link's
		/// set are returned. Every set reached must contain the group and the setting, and the
		/// setting must be an SPSettingInstance, or the lookup throws.
		/// </summary>
		public object GetSPSettingValue(string spSettingGroupID, string spSettingID, out ConfigSet effectiveConfigSet){
			object returnValue = null;
			effectiveConfigSet = null;
			foreach(ConfigSetLink cs in this){
				SPSettingInstance inst = (SPSettingInstance)cs.ConfigSet.SPSettingsGroups[spSettingGroupID].SPSettings[spSettingID];
				if(inst.Value!=null){
					returnValue = inst.Value;
					effectiveConfigSet = cs.ConfigSet;
					break;
				}
			}
			return returnValue;
		}

		#region ICollection Members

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

		public object SyncRoot
		{
			get
			{
				return m_InnerList.SyncRoot;
			}
		}

		#endregion

		#region IEnumerable Members
		public IEnumerator GetEnumerator()
		{
			
			return m_InnerList.GetEnumerator();
			
		}

		#endregion

		public bool IsReadOnly
		{
			get
			{
				
				return m_InnerList.IsReadOnly;
				
			}
		}
		
		public ConfigSetLink this[int index] 
		{
			get
			{
				
				return (ConfigSetLink) m_InnerList[index];
				
			}
			set
			{
				
				m_InnerList[index] = value;
				
			}
		}
		
		public void RemoveAt(int index)
		{
			
			m_InnerList.RemoveAt( index );
			
		}
		
		public void Insert(int index, ConfigSetLink value)
		{
			
			m_InnerList.Insert( index, value );
			
		}
		
		public void Remove(ConfigSetLink value)
		{
			
			m_InnerList.Remove( value );
			
		}
		/// <summary>
		/// Matches by ConfigSet ID with case-sensitive ==, whereas
		/// ConfigSetTarget.IsDirectConfigSet ignores case.
		/// </summary>
		public bool ContainsConfigSet(ConfigSet value)
		{
			foreach (ConfigSetLink link in m_InnerList){
				if(link.ConfigSet.ID==value.ID){
					return true;
					}
			}
			return false;
		}

		public bool Contains(ConfigSetLink value)
		{
			
			return m_InnerList.Contains( value );
			
		}
		
		public void Clear()
		{
			
			m_InnerList.Clear();
			
		}
		
		public int IndexOf(ConfigSetLink value)
		{
			
			return m_InnerList.IndexOf( value );
			
		}
		
		/// <summary>
		/// Duplicates are accepted; the return value is the new item's index.
		/// </summary>
		public int Add(ConfigSetLink value)
		{
			
			return m_InnerList.Add( value );
			
		}

		public bool IsFixedSize
		{
			get
			{
				
				return m_InnerList.IsFixedSize;
				
			}
		}

		public void AddRange(ICollection col){
			m_InnerList.AddRange(col);
		}
	}
}
