/*
 * Groups settings under an ID. SPSettingsGroup holds an ID, a name and an SPSettings, and
 * SPSettingsGroups keeps groups in order behind ICollection. A ConfigSet holds one
 * SPSettingsGroups, and GetSPSettingValue reaches a setting by group ID, then setting ID.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management
{
	public class SPSettingsGroups: ICollection
	{
		private ArrayList m_InnerList = new ArrayList();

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
		/// <summary>
		/// A case-insensitive linear search that returns the first group whose ID matches, or null
		/// when none does. Callers that chain .SPSettings onto the result need the group to exist.
		/// </summary>
		public SPSettingsGroup this[string ID]
		{
			get
			{
				SPSettingsGroup group = null;
				foreach (SPSettingsGroup settingsGroup in this){
					if(string.Compare(settingsGroup.ID, ID, true)==0){
						group = settingsGroup;
						break;
					}
				}
				return group;
			}
			set
			{
			}
		}
		/// <summary>
		/// Positional access by inner-list index; an index out of range throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public SPSettingsGroup this[int index] 
		{
			get
			{
				return (SPSettingsGroup) m_InnerList[index];
			}
			set
			{
				m_InnerList[index] = value;
			}
		}
		
		public void RemoveAt(int index)
		{
			m_InnerList.RemoveAt(index);
		}
		
		public void Insert(int index, SPSettingsGroup value)
		{
			m_InnerList.Insert(index,value);
		}
		
		/// <summary>
		/// Removes only the first reference-equal group; a group that is absent is ignored.
		/// </summary>
		public void Remove(SPSettingsGroup value)
		{
			m_InnerList.Remove(value);
		}
		
		public bool Contains(SPSettingsGroup value)
		{
			return m_InnerList.Contains(value);
		}
		
		public void Clear()
		{
			m_InnerList.Clear();
		}
		
		public int IndexOf(SPSettingsGroup value)
		{
			return m_InnerList.IndexOf(value);
		}
		
		public int Add(SPSettingsGroup value)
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
	}

	public class SPSettingsGroup
	{
		private string m_ID;
		private string m_Name;
		/// <summary>
		/// Null until assigned, so a group built with the default constructor has no settings
		/// collection to search.
		/// </summary>
		private SPSettings m_SPSettings;

		public SPSettingsGroup()
		{
		}

		public string ID
		{
			set
			{
				m_ID = value;
			}
			get
			{
				return m_ID;
			}
		}

		public string Name
		{
			set
			{
				m_Name = value;
			}
			get
			{
				return m_Name;
			}
		}

		public SPSettings SPSettings
		{
			set
			{
				m_SPSettings = value;
			}
			get
			{
				return m_SPSettings;
			}
		}
	}
}
