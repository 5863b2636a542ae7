/*
 * Models SharePoint sites as configuration targets, together with their ordered collection. An
 * SPSite holds its URL, owning virtual server, flags, template, sub-sites in Sites and one SPLists
 * per list kind, all starting empty. Setting Url also sets the target ID, so a site is identified
 * by its URL.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management
{
	public class SPSites: ICollection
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
		/// Indexes by position; outside 0..Count-1 the inner list throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		public SPSite this[int index] 
		{
			get
			{
				return (SPSite) m_InnerList[index];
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
		
		/// <summary>
		/// The index may equal Count, which appends; any index past that throws.
		/// </summary>
		public void Insert(int index, SPSite value)
		{
			m_InnerList.Insert(index,value);
		}
		
		public void Remove(SPSite value)
		{
			m_InnerList.Remove(value);
		}
		
		public bool Contains(SPSite value)
		{
			return m_InnerList.Contains(value);
		}
		
		public void Clear()
		{
			m_InnerList.Clear();
		}
		
		public int IndexOf(SPSite value)
		{
			return m_InnerList.IndexOf(value);
		}
		
		/// <summary>
		/// Returns the new item's index; the same site may be added more than once.
		/// </summary>
		public int Add(SPSite value)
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

		#region ICollection Members

		/// <summary>
		/// Reports false; lock SyncRoot, the inner list's own root, to share the collection across
		/// threads.
		/// </summary>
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

	public class SPSite: ConfigSetTarget
	{
		private string m_Url;
		/// <summary>
		/// Reference to the owning virtual server. Nothing here links it to ParentConfigSetTarget,
		/// so AllLinks follows the virtual server only if the parent is set as well.
		/// </summary>
		private SPVirtualServer m_VirtualServer;
		private bool m_IsPortalSite;
		private bool m_HasUniquePermissions;
		private string m_Template;

		/// <summary>
		/// Starts empty, like each SPLists below, so these getters return non-null collections
		/// until replaced.
		/// </summary>
		private SPSites m_Sites = new SPSites();
		private SPLists m_Discussions = new SPLists();
		private SPLists m_Lists = new SPLists();
		private SPLists m_DocumentLibs = new SPLists();
		private SPLists m_Surveys = new SPLists();
		private SPLists m_Issues = new SPLists();

		public SPSite()
		{
		}

		public SPLists Lists
		{
			set
			{
				this.m_Lists = value;
			}
			get
			{
				return this.m_Lists;
			}
		}
		public SPLists Discussions
		{
			set
			{
				this.m_Discussions = value;
			}
			get
			{
				return this.m_Discussions;
			}
		}
		public SPLists DocumentLibraries
		{
			set
			{
				this.m_DocumentLibs = value;
			}
			get
			{
				return this.m_DocumentLibs;
			}
		}
		public SPLists Surveys
		{
			set
			{
				this.m_Surveys = value;
			}
			get
			{
				return this.m_Surveys;
			}
		}
		public SPLists Issues
		{
			set
			{
				this.m_Issues = value;
			}
			get
			{
				return this.m_Issues;
			}
		}

		public SPVirtualServer VirtualServer
		{
			set
			{
				this.m_VirtualServer = value;
			}
			get
			{
				return this.m_VirtualServer;
			}
		}

		public string Url
		{
			set
			{
				this.m_Url = value;
				// Overwrites the GUID the base class assigned at construction. Two sites with the
				// same Url therefore share an ID, and the ID changes whenever Url does.
				this.ID = m_Url; //Set the ID to be 
								 //the same as the url
			}
			get
			{
				return this.m_Url;
			}
		}

		public SPSites Sites
		{
			set
			{
				this.m_Sites = value;
			}
			get
			{
				return this.m_Sites;
			}
		}

		public override ConfigSetTargetType Type
		{
			get
			{
				return ConfigSetTargetType.Site;
			}
		}

		public bool IsPortalSite
		{
			set
			{
				this.m_IsPortalSite = value;
			}
			get
			{
				return this.m_IsPortalSite;
			}
		}

		public bool HasUniquePermissions
		{
			set
			{
				this.m_HasUniquePermissions = value;
			}
			get
			{
				return this.m_HasUniquePermissions;
			}
		}

		public string Template
		{
			set
			{
				this.m_Template = value;
			}
			get
			{
				return this.m_Template;
			}
		}
	}
}
