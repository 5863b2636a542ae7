/*
 * Holds one agent session record as three strings, with equality based on all three.
 */
using System;

namespace Quest.SharePoint.Management.Console
{
    /// <summary>
    /// Summary description for AgentSessionData.
    /// </summary>
    public class AgentSessionData
    {
        string m_Date;
        string m_Status;
        string m_Source;

        public string Date { get { return m_Date; } set { m_Date = value; } }
        public string Status { get { return m_Status; } set { m_Status = value; } }
        public string Source { get { return m_Source; } set { m_Source = value; } }

        public override bool Equals(object obj)
        {
            // Object's Equals is a reference check, so the same instance matches at once.
            if (base.Equals(obj))
                return true;

            AgentSessionData data = obj as AgentSessionData;
            if (data == null)
                return false;

            // Equals is called on this instance's values, so its Status, Date and Source must be
            // non-null here or the call throws instead of returning false.
            if (Status.Equals(data.Status) && Date.Equals(data.Date) && Source.Equals(data.Source))
                return true;

            return false;
        }

    }

}
