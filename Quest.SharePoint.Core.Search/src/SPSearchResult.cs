/*
 * Holds per-server search outcomes. Each result records one server's info, a success flag, a
 * description and two further flags, and it orders itself by server name. The collection wraps an
 * ArrayList behind IList, with typed members for everyday use and untyped explicit members for the
 * interface. Sorting a list of results through IComparable orders them by SPServerInfo.ServerName.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Quest.SharePoint.Core.Search
{
	/// <summary>
	/// The SPSearchResult class is a collection item holding
	/// the search result for a single server.
	/// </summary>
    public class SPSearchResult : IComparable
	{
        /// <summary>
        /// All fields start at their defaults (null, false) because the constructor sets nothing;
        /// callers fill them through the properties.
        /// </summary>
        SPServerInfo m_SPServerInfo;
		bool         m_IsSuccess;
		string       m_ResultDescription;
		bool		 m_StandAlone;
		bool		 m_Ignore;

		/// <summary>
		/// Constructor.
		/// </summary>
		public SPSearchResult()
		{
		}

        public SPServerInfo SPServerInfo
		{
			get
			{
				return m_SPServerInfo;
			}
            set
            {
                m_SPServerInfo = value;
            }
		}
		public bool IsSuccess
		{
			get
			{
				return m_IsSuccess;
			}
			set
			{
				m_IsSuccess = value;
			}
		}
		public string ResultDescription
		{
			get
			{
				return m_ResultDescription;
			}
            set
            {
                m_ResultDescription = value;
            }
		}
		public bool StandAlone
		{
			get
			{
				return m_StandAlone;
			}
			set
			{
				m_StandAlone = value;
			}
		}
		public bool Ignore
		{
			get
			{
				return m_Ignore;
			}
			set
			{
				m_Ignore = value;
			}
		}

        //**IComparable Member
        public int CompareTo(object obj)
        {
            // The argument must be an SPSearchResult; any other type throws InvalidCastException
            // on this cast.
            SPSearchResult objCompare = (SPSearchResult)obj;
            // Server names are compared with the current culture's rules, and both results need a
            // non-null SPServerInfo.
            return m_SPServerInfo.ServerName.CompareTo(objCompare.SPServerInfo.ServerName);
        }

	}
    /// <summary>
    /// Marked browsable so that designers and property grids can show it.
    /// </summary>
    [BrowsableAttribute(true)]
    public class SPSearchResults : IList
    {
        /// <summary>
        /// Every member delegates to this list, so the synchronization, read-only and fixed-size
        /// answers are those of a plain ArrayList: not synchronized, writable and growable.
        /// </summary>
        ArrayList m_InnerList         = new ArrayList();
        public SPSearchResults() {}

        /// <summary>
        /// Enumerates the inner list directly, so changing the collection during enumeration
        /// invalidates the enumerator.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_InnerList.GetEnumerator();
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

        #region IList Members

        public bool IsReadOnly
        {
            get
            {
                return m_InnerList.IsReadOnly;
            }
        }

        /// <summary>
        /// Typed access casts the stored object; an item of another type added through the untyped
        /// IList members makes this getter throw InvalidCastException.
        /// </summary>
        public SPSearchResult this[int index]
        {
            get
            {
                return (SPSearchResult)m_InnerList[index];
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

        public void Insert(int index, SPSearchResult value)
        {
            m_InnerList.Insert(index, value);
        }

        public void Remove(SPSearchResult value)
        {
            // Removes only the first equal entry; SPSearchResult does not override Equals, so
            // entries are matched by reference.
            m_InnerList.Remove(value);
        }

        public bool Contains(SPSearchResult value)
        {
            return m_InnerList.Contains(value);
        }

        public void Clear()
        {
            m_InnerList.Clear();
        }

        public int IndexOf(SPSearchResult value)
        {
            return m_InnerList.IndexOf(value);
        }

        /// <summary>
        /// Returns the zero-based position where the item was appended; duplicates and null are
        /// accepted.
        /// </summary>
        public int Add(SPSearchResult value)
        {
            return m_InnerList.Add(value);
        }

        #endregion

        #region IList Members


        public bool IsFixedSize
        {
            get
            {
                return m_InnerList.IsFixedSize;
            }
        }

        /// <summary>
        /// This untyped indexer also casts on read, but its setter and the explicit members below
        /// store any object without a type check.
        /// </summary>
        object IList.this[int index]
        {
            get
            {
                return (SPSearchResult)m_InnerList[index];
            }
            set
            {
                m_InnerList[index] = value;
            }
        }

        void IList.Insert(int index, object value)
        {
            m_InnerList.Insert(index, value);
        }

        void IList.Remove(object value)
        {
            m_InnerList.Remove(value);
        }

        bool IList.Contains(object value)
        {
            return m_InnerList.Contains(value);
        }

        int IList.IndexOf(object value)
        {
            return m_InnerList.IndexOf(value);
        }

        int IList.Add(object value)
        {
            return m_InnerList.Add(value);
        }

        #endregion
    }
}
