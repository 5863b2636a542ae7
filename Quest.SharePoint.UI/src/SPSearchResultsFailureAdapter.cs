/*
 * Builds a list of SPSearchResultFailureAdapter wrappers, one for each result whose IsSuccess is
 * false, in the source's enumeration order; successful results are dropped. It derives from
 * ReadOnlyCollectionBase but also implements IList, forwarding every member to the inner list.
 * Through IList, callers can therefore still add, insert, remove and set items.
 */
using System;
using System.Collections;
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI
{
	internal class SPSearchResultsFailureAdapter : System.Collections.ReadOnlyCollectionBase, System.Collections.IList
	{

		#region Constructor

		/// <summary>
		/// The list is filled once here, so later changes to spSearchResults do not appear in it.
		/// </summary>
		public SPSearchResultsFailureAdapter(SPSearchResults spSearchResults)
		{
			foreach (SPSearchResult spSearchResult in spSearchResults)
			{
				if(!spSearchResult.IsSuccess)
					InnerList.Add(new SPSearchResultFailureAdapter(spSearchResult));
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Lookups use the inner list's Equals, and the adapter does not override it, so only the
		/// same wrapper instance is found, not a new wrapper around the same result.
		/// </summary>
		public int IndexOf(object value)
		{
			return( InnerList.IndexOf( value ) );
		}

		public bool Contains(object value)
		{
			return( InnerList.Contains( value ) );
		}

		#endregion

        #region Properties

        public bool IsFixedSize
		{
			get
			{
				return( InnerList.IsFixedSize );
			}
		}



		public void RemoveAt(int index)
		{
			InnerList.RemoveAt( index );
		}





		public bool IsReadOnly
		{
			get
			{
				return( InnerList.IsReadOnly );
			}
		}




		public object this[int index]
		{
			get
			{
				return( InnerList[index] );
			}
			set
			{
				InnerList[index] = value;
			}
		}

		void IList.Insert(int index, object value)
		{
			InnerList.Insert( index, value );
		}

		void IList.Remove(object value)
		{
			InnerList.Remove( value );
		}

		bool IList.Contains(object value)
		{
			return( InnerList.Contains( value ) );
		}

		int IList.IndexOf(object value)
		{
			return( InnerList.IndexOf( value ) );
		}

		/// <summary>
		/// Accepts any object, not only adapters, and returns the new item's index.
		/// </summary>
		int IList.Add(object value)
		{
			return( InnerList.Add( value ) );
		}

		public void Clear()
		{
			InnerList.Clear();
		}

		public bool IsSynchronized
		{
			get
			{
				return( InnerList.IsSynchronized );
			}
		}

		public int Count
		{
			get
			{
				return( InnerList.Count );
			}
		}

		public void CopyTo(System.Array array, int index)
		{
			InnerList.CopyTo( array, index );
		}

		public object SyncRoot
		{
			get
			{
				return( InnerList.SyncRoot );
			}
		}

		public IEnumerator GetEnumerator()
		{
			return( InnerList.GetEnumerator() );
		}

		#endregion
	}
}
