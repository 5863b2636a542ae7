/*
 * Marks a class with a plugin identifier, taken once at construction and exposed read-only through
 * ID.
 */
namespace Quest.SharePoint.Management.Plugins.Interfaces
{
    [System.AttributeUsageAttribute(System.AttributeTargets.Class)]
    public class SPSettingsGroupPluginAttribute : System.Attribute
    {
        private string m_sID;

        public SPSettingsGroupPluginAttribute(string pluginID)
        {
            // Stored unchanged with no check, so ID returns null if null was passed.
            m_sID = pluginID;
        }

        public string ID
        {
            get
            {
                return m_sID;
            }
        }
    }
}
