/*
 * Models virtual servers as configuration targets of type VirtualServer, together with their
 * ordered collection. Each virtual server holds its port, SSL flag, URL, administration URL and
 * the sites under it. SPServer keeps its virtual servers in an SPVirtualServers.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management
{
	public class SPVirtualServers: ICollection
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
		/// Indexes by position; an index out of range throws ArgumentOutOfRangeException from the
		/// inner list.
		/// </summary>
		public SPVirtualServer this[int index] 
		{
			get
			{
				return (SPVirtualServer) m_InnerList[index];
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
		
		public void Insert(int index, SPVirtualServer value)
		{
			m_InnerList.Insert(index,value);
		}
		
		/// <summary>
		/// Removes only the first reference-equal entry and ignores one that is not present.
		/// </summary>
		public void Remove(SPVirtualServer value)
		{
			m_InnerList.Remove(value);
		}
		
		public bool Contains(SPVirtualServer value)
		{
			return m_InnerList.Contains(value);
		}
		
		public void Clear()
		{
			m_InnerList.Clear();
		}
		
		/// <summary>
		/// Returns -1 when the entry is absent; matching is by reference.
		/// </summary>
		public int IndexOf(SPVirtualServer value)
		{
			return m_InnerList.IndexOf(value);
		}
		
		public int Add(SPVirtualServer value)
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
	

	public class SPVirtualServer: ConfigSetTarget
	{
		/// <summary>
		/// Zero until set; nothing here checks its range or ties it to Url.
		/// </summary>
		private int m_Port;
		private string m_url;
		private string m_caurl;
		/// <summary>
		/// False until set; nothing here reads it to build Url.
		/// </summary>
		private bool m_NeedUseSSL = false;

		
		/// <summary>
		/// Starts empty, so Sites is non-null until it is replaced.
		/// </summary>
		private SPSites m_Sites = new SPSites();

		public SPVirtualServer()
		{
		}

		public int Port
		{
			set
			{
				this.m_Port = value;
			}
			get
			{
				return this.m_Port;
			}
		}

		public bool NeedUseSSL
		{
			set
			{
				this.m_NeedUseSSL = value;
			}
			get
			{
				return this.m_NeedUseSSL;
			}
		}

		public string AdministrationUrl
		{
			set
			{
				m_caurl = value;
			}
			get
			{
				return m_caurl;
			}
		}

		public string Url
		{
			set
			{
				this.m_url = value;
			}
			get
			{
				return this.m_url;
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
				return ConfigSetTargetType.VirtualServer;
			}
		}
	}
}
