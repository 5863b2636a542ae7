/*
 * Describes SharePoint lists and their kinds. SPList carries an ID, name, view URL and base
 * template name, and SPLists keeps them in order behind ICollection. SPListsType names the kinds,
 * and SPSite holds one SPLists per kind.
 */
using System;
using System.Collections;
namespace Quest.SharePoint.Management
{
	/// <summary>
	/// Starts at 1, and each upper-case name is an alias with the same value, so Enum.Parse gives 4
	/// for both "SURVEYS" and "Surveys".
	/// </summary>
	public enum SPListsType
	{
		GenericList=1,
		Discussions,
		DocumentLibraries,
		Surveys,
		Issues,

		GENERIC_LIST=GenericList,
		DISCUSSIONS=Discussions,
		DOCUMENT_LIBRARIES=DocumentLibraries,
		SURVEYS=Surveys,
		ISSUES=Issues
	}

	public class SPLists: ICollection
	{
		private ArrayList m_InnerList = new ArrayList();

		public bool IsReadOnly
		{
			get
			{
				
				return m_InnerList.IsReadOnly;
				
			}
		}
		
		/// <summary>
		/// The getter casts from the inner list; an index outside 0..Count-1 throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public SPList this[int index] 
		{
			get
			{
				
				return (SPList) m_InnerList[index];
				
			}
			set
			{
			}
		}
		
		public void RemoveAt(int index)
		{
			
			m_InnerList.RemoveAt( index );
			
		}
		
		public void Insert(int index, SPList value)
		{
			
			m_InnerList.Insert( index, value );
			
		}
		
		public void Remove(SPList value)
		{
			
			m_InnerList.Remove( value );
			
		}
		
		public bool Contains(SPList value)
		{
			
			return m_InnerList.Contains( value );
			
		}
		
		public void Clear()
		{
			
			m_InnerList.Clear();
			
		}
		
		public int IndexOf(SPList value)
		{
			
			return m_InnerList.IndexOf( value );
			
		}
		
		/// <summary>
		/// Returns the index the list was placed at; the same list may be added twice.
		/// </summary>
		public int Add(SPList value)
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

		#region ICollection Members

		public bool IsSynchronized
		{
			get
			{
				
				return false;
				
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
	}

	public class SPList
	{
		private string m_ID;
		private string m_Name;
		private string m_ViewUrl;
		/// <summary>
		/// Starts as an empty string rather than null, so BaseTemplateName can be read without a
		/// null check unless it is later set to null.
		/// </summary>
		private string m_baseTmpl="";

		public SPList()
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

		public string ViewUrl
		{
			set
			{
				this.m_ViewUrl = value;
			}
			get
			{
				return this.m_ViewUrl;
			}
		}
		public string BaseTemplateName
		{
			set
			{
				this.m_baseTmpl = value;
			}
			get
			{
				return this.m_baseTmpl;
			}
		}
	}
}
