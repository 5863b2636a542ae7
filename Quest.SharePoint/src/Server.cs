/*
 * Holds connection and credential settings for servers and data stores, and exposes them to COM
 * through dual interfaces with fixed GUIDs. Server carries host, port, domain and credential
 * values, an optional nested Servers list and a Hashtable of extra parameters, and Clone copies it
 * with fresh containers. Servers and StorageConnectionInfos wrap an ArrayList and pass each list
 * operation straight to it. Servers adds case-insensitive lookup by name, or by name and port.
 * SPServerInfo extends Server with a URL that ToString builds once from the access host and port
 * and then keeps.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;

namespace Quest.SharePoint
{
	#region Server

	/// <summary>
	/// Represents parameters for backup/restore server.
	/// </summary>
	[Guid("0DF7BE5A-C31E-42a3-B275-B1D6D2BA71AE")]
	public class Server : IServer, System.ICloneable
	{
		#region Members
		
		private string					m_ID;
		private string					m_Name;
		private string					m_Alias;
		private string					m_Domain;
		private string					m_DCName;
		private string					m_AccessHostName;
		private string					m_AccessHostPort;
		private string					m_NetUserName;
		private string					m_NetUserPsw;
		private string					m_DataServerUserName;
		private string					m_DataServerUserPsw;
		/// <summary>
		/// Defaults to false, since no initializer is given.
		/// </summary>
		private bool					m_DataServerUseCurrentCredentials;

		private int						m_Port = 80;
		private bool					m_NeedEncryption = false;
		
		/// <summary>
		/// Null until assigned; Clone builds a new list only when this is non-null.
		/// </summary>
		private Servers					m_Servers;
		/// <summary>
		/// Created for each instance, so AdditionalParameters is non-null unless a caller assigns
		/// null.
		/// </summary>
		private Hashtable				m_AdditionalParameters = new Hashtable();


		#endregion Members

		#region Init

		
		public Server()
		{
		}
		
		#endregion

		#region Properties

		/// <summary>
		/// ID part
		/// </summary>
		public string ID
		{
			get { return m_ID;}
			set { m_ID = value; }
		}
	
		/// <summary>
		/// ServerName
		/// </summary>
		public string ServerName
		{
			get { return m_Name;}
			set { m_Name = value;}
		}

		/// <summary>
		/// Alias of server
		/// </summary>
		public string Alias
		{
			get { return m_Alias;}
			set { m_Alias = value;}
		}

		/// <summary>
		/// Domain name of server
		/// </summary>
		public string Domain
		{
			get { return m_Domain;}
			set { m_Domain = value;}
		}

		/// <summary>
		/// DCName of server
		/// </summary>
		public string DCName
		{
			get { return m_DCName;}
			set { m_DCName = value;}
		}

		/// <summary>
		/// Port number used for access to server
		/// </summary>
		public int Port
		{
			get{return m_Port;}
			set{m_Port = value;}
		}
		
		/// <summary>
		/// Show if current connection is necrypted by SSL
		/// </summary>
		public bool NeedEncryption
		{
			get{return m_NeedEncryption;}
			set{m_NeedEncryption = value;}
		}

		/// <summary>
		/// Host name to access, if it is null then ServerName use
		/// </summary>
		public string AccessHostName
		{
			get 
			{	
				// Both null and empty fall back to ServerName. For example, with m_AccessHostName
				// "" and m_Name "sp01", the getter returns "sp01". The setter stores the raw
				// value, so the fallback is decided on every read.
				if(m_AccessHostName != null && m_AccessHostName != String.Empty)
				{
					return m_AccessHostName;					
				}
				else
				{
					return m_Name;
				}
			}
			set
			{
				m_AccessHostName = value;
			}
		}

		/// <summary>
		/// Host port to access (if necessary)
		/// </summary>
		public string AccessHostPort
		{
			// Held as a string, separate from the integer Port. SPServerInfo.ToString does not use
			// it.
			get{return m_AccessHostPort;}
			set { m_AccessHostPort = value; }
		}
	
		/// <summary>
		/// List of sub server. Using in case of cluster
		/// </summary>
		public Servers Servers
		{
			get { return m_Servers;}
			set { m_Servers = value;}
		}

		/// <summary>
		/// Additional parameters of Server for CD
		/// </summary>
		public Hashtable AdditionalParameters
		{
			get{return m_AdditionalParameters;}
			set { m_AdditionalParameters = value; }
		}

		/// <summary>
		/// Username for network access
		/// </summary>
		public string NetUserName
		{
			get{return m_NetUserName;}
			set{m_NetUserName = value;}
		}

		
		/// <summary>
		/// Password for network access
		/// </summary>
		public string NetUserPsw
		{
			get{return m_NetUserPsw;}
			set{m_NetUserPsw = value;}
		}
		
		/// <summary>
		/// Primary SQL user, who have access to SQL server and wss_content table
		/// </summary>
		public string DataServerUserName
		{
			get{return m_DataServerUserName;}
			set{m_DataServerUserName = value;}
		} 

		/// <summary>
		/// SQL Password for DataServerUserName user
		/// </summary>
		public string DataServerUserPsw
		{
			get{return m_DataServerUserPsw;}
			set{m_DataServerUserPsw = value;}
		} 
			
		/// <summary>
		/// Whether we should use current account for accessing SQL Server
		/// </summary>
		public bool DataServerUseCurrentCredentials
		{
			get{return m_DataServerUseCurrentCredentials;}
			set{m_DataServerUseCurrentCredentials=value;}
		}


		/// <summary>
		/// Clonning Server
		/// </summary>
		public object Clone()
		{
			// MemberwiseClone copies every field, including the references to the Servers list and
			// the parameter table. The two blocks below replace those with new containers, so
			// adding or removing entries on the clone leaves the original untouched. The member
			// servers and the parameter values are still shared objects, not copies.
			Server newServer = (Server)this.MemberwiseClone();
			
			if (this.Servers != null)
			{
				newServer.Servers = new Servers();
				// foreach casts each element to Server, so an element that implements IServer but
				// is not a Server throws InvalidCastException here.
				foreach (Server srv in this.Servers)
				{
					newServer.Servers.Add(srv);
				}
			}
			
			if (AdditionalParameters != null)
			{
				newServer.AdditionalParameters = new Hashtable();
				// Each key is cast to string, so a non-string key throws InvalidCastException.
				// Values are copied by reference.
				foreach (string key in AdditionalParameters.Keys)
				{
					newServer.AdditionalParameters[key] = AdditionalParameters[key];
				}
			}

			return newServer;
		}

		
		#endregion Properties
	}
	
	#endregion


	#region Servers
	
	/// <summary>
	/// Represents an ordered list of Servers.
	/// </summary>
	[Guid("3518A8AD-5290-449b-B156-845BF02BC333")]
	public class Servers : System.Collections.IList
	{
		/// <summary>
		/// The ArrayList accepts any object through the explicit IList members. The typed members
		/// cast to IServer when reading.
		/// </summary>
		private ArrayList								m_InnerList = new ArrayList();
		#region Init

		public Servers()
		{
		}

		#endregion Init

		#region Methods

		/// <summary>
		/// Returns instance of Server with specified serverName and port
		/// </summary>
		public IServer this[string serverName,int port]
		{
			get
			
			{	
                IServer tmpServer = null;

				// Linear scan in list order, so the first match wins when there are duplicates.
				// The name compare ignores case ("SP01" matches "sp01"), but the port must be
				// equal. Returns null when nothing matches or the list is empty.
				for(int i=0;i<m_InnerList.Count;i++)
				{	tmpServer = (IServer)m_InnerList[i];
					if(String.Compare(tmpServer.ServerName,serverName,true) == 0 && tmpServer.Port == port)
					{
						return tmpServer;
					}
				}

				return null;
			}
		}

		/// <summary>
		/// Returns instance Server with specified name
		/// </summary>
		public IServer this[string serverName]
		{
			get
			{
				IServer tmpServer = null;
				for(int i=0;i<m_InnerList.Count;i++)
				{
					tmpServer = (IServer)m_InnerList[i];
					// The port is ignored here. With "sp01" stored on port 80 and again on 443,
					// the entry that comes earlier in the list is returned.
					if(String.Compare(tmpServer.ServerName,serverName,true) == 0)
					{
						return tmpServer;
					}
				}

				return null;
			}

		}

		public bool IsSynchronized
		{
			get { return m_InnerList.IsSynchronized; }
		}

		public int Count
		{
			get { return m_InnerList.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_InnerList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_InnerList.SyncRoot; }
		}

		// Enumerable
		public IEnumerator GetEnumerator()
		{
			return m_InnerList.GetEnumerator();
		}

		


		#endregion Methods

		#region IList Members

		public bool IsReadOnly
		{
			get { return m_InnerList.IsReadOnly; }
		}

		/// <summary>
		/// The cast throws InvalidCastException if a non-IServer object was stored through the
		/// explicit IList members.
		/// </summary>
		public IServer this[int index]
		{
			get
			{
				return (IServer)m_InnerList[index];
			}
			set
			{
				m_InnerList[index] = value;
			}
		}

		/// <summary>
		/// The explicit IList indexer reads and writes plain objects with no type check, unlike the
		/// typed indexer above.
		/// </summary>
		object System.Collections.IList.this[int index]
		{
			get
			{
				return m_InnerList[index];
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

		void System.Collections.IList.Insert(int index, object value)
		{
			m_InnerList.Insert(index, value);
		}

		public void Insert(int index, IServer value)
		{
			m_InnerList.Insert(index, value);
		}

		void System.Collections.IList.Remove(object value)
		{
			m_InnerList.Remove(value);
		}

		public void Remove(IServer value)
		{
			m_InnerList.Remove(value);
		}

		bool System.Collections.IList.Contains(object value)
		{
			return m_InnerList.Contains(value);
		}

		public bool Contains(IServer value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear()
		{
			m_InnerList.Clear();
		}

		public int IndexOf(IServer value)
		{
			return m_InnerList.IndexOf(value);
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return m_InnerList.IndexOf(value);
		}

		/// <summary>
		/// Returns the index at which ArrayList placed the new element, which is the previous
		/// Count.
		/// </summary>
		int System.Collections.IList.Add(object value)
		{
			return m_InnerList.Add(value);
		}

		public int Add(IServer value)
		{
			return m_InnerList.Add(value);
		}

		public bool IsFixedSize
		{
			get { return m_InnerList.IsFixedSize; }
		}

		#endregion
	}

	#endregion


	#region SPServerInfo

	/// <summary>
	/// SharePoint Server info (shows owned servers)
	/// </summary>
	public class SPServerInfo : Server
	{
		/// <summary>
		/// Caches the URL that ToString builds; it is filled on the first ToString call when
		/// nothing was set.
		/// </summary>
		private string		m_Url;
		private string[]	m_TopLevelSites;
		private bool		m_IsBrother;
		/// <summary>
		/// Starts as an empty SPVirtualServerInfo rather than null, so callers can set its ID and
		/// Name directly.
		/// </summary>
		private SPVirtualServerInfo m_SPVirtualServer = new SPVirtualServerInfo();

		public SPServerInfo()
		{
		}
	
		/// <summary>
		/// URL Association
		/// </summary>
		public string Url
		{
			get{return m_Url;}
			set{m_Url = value;}
		}

		/// <summary>
		/// Association with virtual server
		/// </summary>
		public SPVirtualServerInfo SPVirtualServer
		{
			get{return m_SPVirtualServer;}
			set{m_SPVirtualServer = value;}
		}

		/// <summary>
		/// Top level sites of this host namer
		/// </summary>
		public string[] TopLevelSites
		{
			get{return m_TopLevelSites;}
			set{m_TopLevelSites = value;}
		}

		/// <summary>
		/// Whether thgis server is host name resolve alias server
		/// </summary>
		public bool IsBrother
		{
			get{return m_IsBrother;}
			set{m_IsBrother = value;}
		}

		public override string ToString()
		{
			if(m_Url == null || m_Url == String.Empty)
			{
				if(this.NeedEncryption)
				{
					m_Url = String.Format("https://{0}:{1}",this.AccessHostName,this.Port);
				}
				else
				{
					m_Url = String.Format("http://{0}:{1}",this.AccessHostName,this.Port);
				}
			}

			return m_Url;
		}
	}

	#endregion

	#region SPVirtualServerInfo
	
	/// <summary>
	/// Holds just an identifier and a name, and SPServerInfo links to it through SPVirtualServer.
	/// </summary>
	public class SPVirtualServerInfo
	{
		private string										m_ID;
		private string										m_Name;
		
		public SPVirtualServerInfo()
		{
		}

		public string ID
		{
			get{return m_ID;}
			set{m_ID = value;}
		}
	
		public string Name
		{
			get{return m_Name;}
			set{m_Name = value;}
		}
	}

	#endregion


	#region StorageConnectionInfos
	
	/// <summary>
	/// Implements only ICollection. The typed Insert, Remove, Contains, IndexOf and Add methods are
	/// ordinary public methods and cannot be reached through IList.
	/// </summary>
	[Guid("0687EF9C-9ED0-4be0-BFD0-EE6990BCC28C")]
	public class StorageConnectionInfos: System.Collections.ICollection
	{
		#region Members
		private ArrayList					m_InnerList = new ArrayList();
		#endregion
		
		#region Init
		public StorageConnectionInfos(){}
		#endregion

		#region Methods

		public IEnumerator GetEnumerator()
		{
			return m_InnerList.GetEnumerator();
		}

		public bool IsSynchronized
		{
			get { return m_InnerList.IsSynchronized; }
		}

		public int Count
		{
			get { return m_InnerList.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			m_InnerList.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return m_InnerList.SyncRoot; }
		}


		#endregion

		#region IList Members

		public bool IsReadOnly
		{
			get { return m_InnerList.IsReadOnly; }
		}

		/// <summary>
		/// The getter casts to IStorageConnectionInfo. The list only gains elements through the
		/// typed setter, Insert and Add, so each stored element already has that type or is null.
		/// </summary>
		public IStorageConnectionInfo this[int index]
		{
			get
			{
				return (IStorageConnectionInfo) m_InnerList[index];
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

		public void Insert(int index, IStorageConnectionInfo value)
		{
			m_InnerList.Insert(index, value);
		}

		public void Remove(IStorageConnectionInfo value)
		{
			m_InnerList.Remove(value);
		}

		public bool Contains(IStorageConnectionInfo value)
		{
			return m_InnerList.Contains(value);
		}

		public void Clear()
		{
			m_InnerList.Clear();
		}

		public int IndexOf(IStorageConnectionInfo value)
		{
			return m_InnerList.IndexOf(value);
		}

		public int Add(IStorageConnectionInfo value)
		{
			return m_InnerList.Add(value);
		}

		public bool IsFixedSize
		{
			get { return m_InnerList.IsFixedSize; }
		}
		#endregion
	}
	#endregion
	
	#region StorageConnectionInfo

	[Guid("71BB8A26-B3C3-4702-B5CE-A130DE55BEE4")]
	public class StorageConnectionInfo: IStorageConnectionInfo
	{

        #region Members


        string m_ID;
        string m_DataHost;
        string m_StoreName;
        string m_DataUserName;
        string m_DataPassword;
        bool m_UseCurrentCredentials = false;

        /// <summary>
        /// Created for each instance, so AdditionalParameters starts non-null and empty.
        /// </summary>
        Hashtable m_AdditionalParameters = new Hashtable();


        #endregion Members

		#region Init

        public StorageConnectionInfo()
        {
            // Each new instance gets a fresh GUID string as its ID. The ID setter can replace it,
            // for example with a stored value.
            m_ID = System.Guid.NewGuid().ToString();
        }

		#endregion

		#region Properties


        /// <summary>
        /// Identifier of the connection
        /// </summary>
        public string ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }


        /// <summary>
        /// Host of the data server
        /// </summary>
        public string DataHost
        {
            get { return m_DataHost; }
            set { m_DataHost = value; }
        }
	
        /// <summary>
        /// Name of the data store
        /// </summary>
        public string StoreName
        {
            get { return m_StoreName; }
            set { m_StoreName = value; }
        }	

        /// <summary>
        /// Primary SQL user, who have access to SQL server and wss_content table
        /// </summary>
        public string DataUserName
        {
            get { return m_DataUserName; }
            set { m_DataUserName = value; }
        }

        /// <summary>
        /// SQL Password for DataUserName user
        /// </summary>
        public string DataPassword
        {
            get { return m_DataPassword; }
            set { m_DataPassword = value; }
        }

        /// <summary>
        /// Whether we should use current account for accessing SQL Server
        /// </summary>
        public bool UseCurrentCredentials
        {
            get { return m_UseCurrentCredentials; }
            set { m_UseCurrentCredentials = value; }
        }

        /// <summary>
        /// Additional parameters of transport for CD
        /// </summary>
        public Hashtable AdditionalParameters
        {
            get { return m_AdditionalParameters; }
            set { m_AdditionalParameters = value; }
        }

	
        #endregion Properties
	}
	#endregion

    #region IServer

    /// <summary>
    /// Dual COM interface that Server implements. It lists the same properties Server exposes, so
    /// COM clients see host, port, credential and nested-list settings.
    /// </summary>
    [Guid("B9E29285-16B4-4887-8938-29CCBAA54C8A")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IServer
	{
        string ID
        {
            get;set;
        }

        string ServerName
        {
            get; set;
        }

        string AccessHostName
        {
            get; set;
        }

        string AccessHostPort
        {
            get; set;
        }

        string Alias
        {
            get; set;
        }

        string Domain
        {
            get; set;
        }

        string DCName
        {
            get; set;
        }

        Hashtable AdditionalParameters
        {
            get; set;
        }

        string NetUserName
        {
            get; set;
        }

        string NetUserPsw
        {
            get; set;
        }

        int Port
        {
            get; set;
        }

        bool NeedEncryption
        {
            get; set;
        }

        Servers Servers
        {
            get; set;
        }

        string DataServerUserName
        {
            get; set;
        }

        string DataServerUserPsw
        {
            get; set;
        }

        bool DataServerUseCurrentCredentials
        {
            get; set;
        }

        
	}

    #endregion

    #region IStorageConnectionInfo

    /// <summary>
    /// Dual COM interface that StorageConnectionInfo implements. StorageConnectionInfos stores and
    /// returns its elements through this type.
    /// </summary>
    [Guid("81D064D1-92D6-4fb0-9558-D8D187087262")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	public interface IStorageConnectionInfo
	{
        string ID
        {
            get; set;
        }

        string DataHost
        {
            get; set;
        }

        string StoreName
        {
            get; set;
        }

        bool UseCurrentCredentials
        {
            get; set;
        }

        string DataUserName
        {
            get; set;
        }

        string DataPassword
        {
            get; set;
        }

        Hashtable AdditionalParameters
        {
            get; set;
        }
	}

    #endregion
}
