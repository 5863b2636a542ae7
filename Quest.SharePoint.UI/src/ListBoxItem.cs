/*
 * Pairs a display name with an optional tag object, so anything that shows items by calling
 * ToString displays only the name.
 */
namespace Quest.SharePoint.UI
{
	public class ListBoxItem
	{
		#region Private Members

		private string m_name;
		private object m_tag;

		#endregion

		#region Constructors

		public ListBoxItem(string name)
		{
			m_name = name;
		}

		public ListBoxItem(string name, object tag)
		{
			m_name = name;
			m_tag = tag;
		}

		#endregion

		#region Properties

		public object Tag
		{
			get
			{
				return m_tag;
			}
			set
			{
				m_tag = value;
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the name as given, so a null name shows as null.
		/// </summary>
		public override string ToString()
		{
			return m_name;
		}

		#endregion
	}
}
