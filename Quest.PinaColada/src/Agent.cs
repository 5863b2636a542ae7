/*
 * Agent is a data holder for one agent: its ID, name, type and migration type IDs, whether it acts
 * as a source, the Server it runs on, and the service account and password. Every public property
 * is a plain get/set over its backing field with no validation, so null strings and a null Server
 * are stored as given. Instances are grouped in the Agents collection and paired in AgentPair.
 */
using System.Xml.Serialization;
using System.Collections;
using System.Runtime.InteropServices;

using Quest.SharePoint;

namespace Quest.PinaColada
{
  /// <summary>
  /// The fixed GUID is the class identifier that COM interop uses for this type, so changing it
  /// changes that identifier.
  /// </summary>
  [GuidAttribute("7D962E8F-3C84-43ff-80DE-2E2C60EBE9F5")]
  public class Agent : IAgent
  {
    #region Private fields
    //Agent's ID. Unique for a given agent.
    private string              m_ID;
    //This is the server where this agent is running. 
    private Server              m_Server;
    private string              m_Name;
    private string              m_TypeID;
    private string              m_MigrationTypeID;
    private bool                m_IsSource;
    private string              m_ServiceAccount;
    private string              m_ServicePassword;
    private Hashtable           m_Services;
    #endregion Private fields
    #region Constructors
    public Agent()
    {
    }
    #endregion Constructors
    #region Public properties

    public string ID
    {
      get
      {
        return m_ID;
      }
      set
      {
        m_ID = value;
      }
    }
    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
      }
    }
    public bool IsSource
    {
      get
      {
        return m_IsSource;
      }
      set
      {
        m_IsSource = value;
      }
    }
    
    public string TypeID 
    {
      get 
      {
        return m_TypeID;
      }
      set
      {
        m_TypeID = value;
      }
    }
    public string MigrationTypeID
    {
      get
      {
        return m_MigrationTypeID;
      }
      set
      {
        m_MigrationTypeID = value;
      }
    }

    public Server Server
    {
      get 
      {
        return m_Server;
      }
      set
      {
        m_Server = value;
      }
    }

    public string ServiceAccount
    {
      get
      {
        return m_ServiceAccount;
      }
      set
      {
        m_ServiceAccount = value;
      }
    }

    public string ServicePassword
    {
      get
      {
        return m_ServicePassword;
      }
      set
      {
        m_ServicePassword = value;
      }
    }

    #endregion Public properties
  }
}
