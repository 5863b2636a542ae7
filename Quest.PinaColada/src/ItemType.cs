/*
 * Describes an item type as an ID, a name and a field collection that starts empty, with equality
 * and hashing both keyed on the ID alone so list and hash lookups match by ID.
 */
using Quest.SharePoint;


namespace Quest.PinaColada
{
	public class ItemType
	{
		private string m_ID ;
		public string ID
		{
			get { return m_ID; }
			set { m_ID = value; }
		}

		private string m_Name ;		
		public string Name
		{
			get { return m_Name; }
			set { m_Name = value; }
		}

		private ItemFields m_Fields = new ItemFields();
		public ItemFields Fields 
		{
			get { return m_Fields; }
			set { m_Fields = value; }
		}

		public ItemType()
		{
		}

		public override bool Equals(object obj)
		{
			if (this == obj)
			{
				return true;
			}
			// Comparing exact runtime types means a derived instance never equals a base ItemType
			// with the same ID.
			if ((obj == null) || (obj.GetType() != this.GetType()))
			{
				return false;
			}

			ItemType type = (ItemType)obj;
			return (m_ID == type.m_ID);
		}

		public override int GetHashCode()
		{
			// Hash is by ID, matching Equals.
			return (m_ID == null) ? 0 : m_ID.GetHashCode();
		}
	}
}
