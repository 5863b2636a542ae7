/*
 * Pairs a display string with an optional payload object, so a list can show the name while the
 * payload travels along with it.
 */
namespace Quest.SharePoint.Reporting.UI.Controls
{
	public class ListBoxItem
	{
        private string  m_name;
        private object  m_tag;

        public ListBoxItem(string name)
        {
            m_name = name;
        }

        public ListBoxItem(string name, object tag)
        {
            m_name = name;
            m_tag = tag;
        }

        public object Tag
        {
            get { return m_tag; }
            set { m_tag = value; }
        }

        /// <summary>
        /// List controls call this to get their display text, so they show the name given at
        /// construction.
        /// </summary>
        public override string ToString()
        {
            return m_name;
        }
    }
}
