/*
 * Keeps AgentSessionData objects in a typed list on CollectionBase, so callers add and index them
 * without casting.
 */
using System;
using System.Collections;

namespace Quest.SharePoint.Management.Console
{
   /// <summary>
   /// Collection of AgentSessionData objects.
   /// </summary>
   public class AgentSessionDataCollection : CollectionBase
   {
      /// <summary>
      /// Returns the zero-based index where the item was stored, e.g. 0 for the first Add.
      /// </summary>
      public int Add(AgentSessionData asd)
      {
         return this.InnerList.Add(asd);
      }

      public AgentSessionData this[int i]
      {
         get
         {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException from the inner
            // list.
            return (AgentSessionData)this.InnerList[i];
         }
         set
         {
            this.InnerList[i] = value;
         }
      }

   }
}
