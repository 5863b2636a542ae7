/*
 * AgentPair holds one source Agent and one target Agent. Both start null and are set
 * independently, and nothing links them beyond this object.
 */
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace Quest.PinaColada
{
  [GuidAttribute("DF2ADB46-BADB-4b5e-8930-76917813B623")]
  public class AgentPair :  IAgentPair
  {
    private Agent m_SourceAgent;
    private Agent m_TargetAgent;

    public AgentPair()
    {
      m_SourceAgent = null;
      m_TargetAgent = null;
    }
    
    public Agent SourceAgent
    {
      get
      {
        return m_SourceAgent;
      } 
      set
      {
        m_SourceAgent = value;
      }
    }
    
    public Agent TargetAgent
    {
      get 
      {
        return m_TargetAgent;
      }
      set
      {
        m_TargetAgent = value;
      }
    }
  }
}
