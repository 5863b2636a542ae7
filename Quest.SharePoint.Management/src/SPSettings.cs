/*
 * Defines settings and their per-set values. SPSetting describes one setting, SPSettingInstance
 * adds a Value and an instance ID, and SPSettings is the ordered collection an SPSettingsGroup
 * holds. ConfigSetLinks looks settings up by ID through the string indexer and casts the result to
 * SPSettingInstance to read its Value.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management
{
	/// <summary>
	/// Values run from 1 to 5; 0 has no name, so default(SPSettingType) matches no member.
	/// </summary>
	public enum SPSettingType
	{
		SPST_STRING             = 1, 
		SPST_BOOL               = 2, 
		SPST_NUMBER             = 3, 
		SPST_TIME               = 4, 
		SPST_LIST               = 5, 
	}

	public class SPSettings: ICollection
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
		/// A linear search that compares IDs with string.Compare ignoring case, so "Timeout" finds
		/// a setting whose ID is "TIMEOUT". The first match wins when IDs repeat, and null comes
		/// back when nothing matches.
		/// </summary>
		public SPSetting this[string ID]
		{
			get
			{
				SPSetting spSetting = null;
				foreach (SPSetting setting in this){
					if(string.Compare(setting.ID, ID, true)==0){
						spSetting = setting;
						break;
					}
				}
				return spSetting;
		}
			set
			{
			}
		}
		public SPSetting this[int index] 
		{
			get
			{
				return (SPSetting) m_InnerList[index];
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
		
		public void Insert(int index, SPSetting value)
		{
			m_InnerList.Insert(index,value);
		}
		
		public void Remove(SPSetting value)
		{
			m_InnerList.Remove(value);
		}
		
		public bool Contains(SPSetting value)
		{
			return m_InnerList.Contains(value);
		}
		
		public void Clear()
		{
			m_InnerList.Clear();
		}
		
		public int IndexOf(SPSetting value)
		{
			return m_InnerList.IndexOf(value);
		}
		
		/// <summary>
		/// Duplicates and repeated IDs are accepted; the string indexer then returns the earliest
		/// one.
		/// </summary>
		public int Add(SPSetting value)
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

	public class SPSetting
	{
		private string m_ID;
		private string m_Name;
		private string m_Description;
		/// <summary>
		/// Typed as object; ValueType, EditorType and ConverterType are kept as strings, and
		/// nothing here interprets them.
		/// </summary>
		private object m_DefaultValue;
		private string m_ValueType;
		private string m_EditorType;
		private string m_ConverterType;
		private string m_Category;

		public SPSetting()
		{
		}

		public string ID
		{
			set
			{
				this.m_ID = value;
			}
			get
			{
				return this.m_ID;
			}
		}

		public string Name
		{
			set
			{
				this.m_Name = value;
			}
			get
			{
				return this.m_Name;
			}
		}

		public string Description
		{
			set
			{
				this.m_Description = value;
			}
			get
			{
				return this.m_Description;
			}
		}

		public object DefaultValue
		{
			set
			{
				this.m_DefaultValue = value;
			}
			get
			{
				return this.m_DefaultValue;
			}
		}

		public string ValueType
		{
			set
			{
				this.m_ValueType = value;
			}
			get
			{
				return this.m_ValueType;
			}
		}

		public string EditorType
		{
			set
			{
				this.m_EditorType = value;
			}
			get
			{
				return this.m_EditorType;
			}
		}

		public string ConverterType
		{
			set
			{
				this.m_ConverterType = value;
			}
			get
			{
				return this.m_ConverterType;
			}
		}
		public string Category
		{
			set
			{
				this.m_Category = value;
			}
			get
			{
				return this.m_Category;
			}
		}

	}

	/// <summary>
	/// A null Value means this set leaves the setting unset, and GetSPSettingValue then moves on to
	/// the next link.
	/// </summary>
	public class SPSettingInstance: SPSetting{
		private string m_InstanceID;
		private object m_Value;

		public SPSettingInstance(){
			// Each instance gets its own GUID string, which the InstanceID setter may overwrite.
			m_InstanceID = Guid.NewGuid().ToString();
		}
		public string InstanceID
		{
			set
			{
				this.m_InstanceID = value;
			}
			get
			{
				return this.m_InstanceID;
			}
		}

		public object Value
		{
			set
			{
				this.m_Value = value;
			}
			get
			{
				return this.m_Value;
			}
		}
	}
}
