/*
 * Reads and writes child element text and attributes on an XmlNode. Readers return an empty string
 * when the node or attribute is missing. Writers update what exists, or otherwise create it in the
 * parent's owner document and append it.
 */
using System;
using System.Xml;

namespace Torlanix.Utils
{
  public class XMLHelper
  {
    public static string GetSubNodeText(XmlNode node, string sSubNode)
    {
      // sSubNode is an XPath expression, and only the first match is used.
      XmlNode retNode = node.SelectSingleNode(sSubNode);
      
      if( retNode != null )
      {
        return retNode.InnerText;
      }
      return "";
    }

    public static string GetAttributeText( XmlNode node, string sAttribName )
    {
      // A missing attribute and an empty one both yield "", so callers cannot tell them apart.
      if( node.Attributes[sAttribName] != null )
      {
        return node.Attributes[sAttribName].Value;
      }
      return "";
    }

		public static XmlNode GetOrCreateNode( XmlNode parentNode, string nodeName )
		{
		  XmlNode node = parentNode.SelectSingleNode(nodeName);
      if( node == null )
      {
        // The new element has an empty namespace URI, is appended as the last child and is
        // returned so the caller can fill it.
        node = parentNode.OwnerDocument.CreateNode(XmlNodeType.Element, nodeName, string.Empty);
				parentNode.AppendChild( node );
      }
      return node;

		}

		public static void SetOrCreateNodeValue( XmlNode parentNode, string nodeName, string nodeValue)
		{
			// Only the first match is updated; when nothing matches, nodeName is used as a new
			// element name, so it must then be a plain name rather than a path.
			XmlNode node = parentNode.SelectSingleNode(nodeName);
			if( node != null )
			{
				node.InnerText = nodeValue;
			}
			else
			{
				node = parentNode.OwnerDocument.CreateElement(nodeName);
				node.InnerText = nodeValue;
				parentNode.AppendChild( node );
			}
		}
    
    public static void SetOrCreateAttributeValue( XmlNode parentNode, string attributeName, string attribValue)
		{
			// An existing attribute is changed in place; otherwise a new one is created in the
			// owner document and appended.
			XmlNode node = parentNode.Attributes[attributeName];
			
      if( node != null )
			{
				node.Value = attribValue;
			}
			else
			{
				node = parentNode.OwnerDocument.CreateNode( XmlNodeType.Attribute, attributeName, "" );
        
				node.Value = attribValue;
        
				parentNode.Attributes.Append( (XmlAttribute)node );
			}
		}
  }
}
