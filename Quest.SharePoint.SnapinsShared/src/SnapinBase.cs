using System;
using System.IO;
using System.Collections;
using System.Reflection;
using System.Xml;
using System.Xml.Xsl;
using SHDocVw;

using Quest.MMC;
using Quest.PinaColada.Utils;
using Quest.PinaColada.ConfigurationStorage;
using Quest.MMC.External;
using Quest.SharePoint.Licensing;

namespace Quest.SharePoint.SnapinsShared
{
	/// <summary>
	/// Summary description for SnapinBase.
	/// </summary>
	public class SnapinBase : ExtensionSnapinView
	{
        protected const string HTML_FILE_EXTENSION = "html";
        protected const string HTTP = "http";
        protected const string BLANK_PAGE = "about:blank";
		
		/// <summary>
		/// MMC UI reference to root snapin node
		/// Set automatically from MMC UI
		/// </summary>
        protected SnapinNode m_godNode = null;
		protected ConfigurationStoreBase m_Configurator;
        protected IStorageConnectionInfo m_connectionInfo;
        protected ArrayList m_subscribedEvents = new ArrayList();
        protected ILogger m_Logger;
        private bool m_allownav = true;

		/// <summary>
		/// Constructor
		/// </summary>
		public SnapinBase()
		{
            m_connectionInfo = new StorageConnectionInfo();
		}

        public Hashtable Icons
        {
            get
            {
                return ImagesCollection.Icons;
            }
        }

        protected IWebBrowser2 m_sie;

        private static LicenseManager m_licManager;

        public LicenseManager LicenseManager
        {
            get
            {
                if (m_licManager == null && m_godNode != null)
                {
                    string codebase = ((PrimarySnapinView)m_godNode.SnapIn).CodeBase;

                    m_licManager = new LicenseManager(0, codebase);
                }
                return m_licManager;
            }
        }
        
        public bool AllowNavigation
        {
            get
            {
                return m_allownav;
            }
            set
            {
                m_allownav = value;
            }
        }


        /// <summary>
        /// Sets currently selected node
        /// </summary>
        /// <param name="node">Node to select</param>
        protected void SetSelectedNode(SnapinNode node)
        {   
            if (node != null)
                SelectedNode = node;
        }


        /// <summary>
        /// Serch node by GUID in child nodes for a given node
        /// </summary>
        /// <param name="parent">Parent node</param>
        /// <param name="guid">GUID for search</param>
        /// <returns>Founded node</returns>
        protected SnapinNode GetNodeByGUID(SnapinNode parent, Guid guid) 
        {
            // Returns the parent itself when no descendant matches, so callers must compare the
            // result with the parent to detect "not found".
            SnapinNode Node = parent;

            foreach (SnapinNode node in parent.ChildNodes) 
            {
                if (node.GUID == guid)
                {
                    Node = node;
                    break;
                }
                else
                {
                    SnapinNode found = GetNodeByGUID(node, guid);
                    if (found != node)
                    {
                        Node = found;
                        break;
                    }
                }
            }
            
            return Node;
        } 

        /// <summary>
        /// Refrshs an IE browser instance
        /// </summary>
        /// <param name="url">Page to refresh</param>
        protected void RefreshBrowserView(string url)
        {
            if (m_sie != null)
            {
                // A different page, or one still loading, is reloaded through Navigate; otherwise
                // only a fully loaded page is refreshed in place.
                if (NeedRelink(url) || m_sie.ReadyState == tagREADYSTATE.READYSTATE_LOADING)
                {
                    Navigate(url);
                }
                else
                {
                    if (m_sie.ReadyState == tagREADYSTATE.READYSTATE_COMPLETE)
                    {
                        m_sie.Refresh();
                    }
                }
            }
        }

        /// <summary>
        /// Determines if URL is local
        /// </summary>
        /// <param name="url">URL to analyze</param>
        /// <returns>Is URL local</returns>
        protected bool IsLocalLink(string url)
        {
            bool b = false;

            // Anything not starting with an http or https scheme counts as local, including
            // relative paths and the blank page.
            if (url.StartsWith("http://") == false &&
                url.StartsWith("https://") == false)
            {
                b = true;
            }

            return b;
        }

        /// <summary>
        /// Determine if exist file and can it be refreshed or not
        /// </summary>
        /// <param name="url">URL to analyze</param>
        /// <returns></returns>
        protected bool NeedReload(string url)
        {
            return !File.Exists(url);
        }

        /// <summary>
        /// Determine if URL needs a relink or not
        /// </summary>
        /// <param name="url">URL to analyze</param>
        /// <returns></returns>
        protected bool NeedRelink(string url)
        {
            // With no browser there is nothing to relink.
            if (m_sie == null)
                return false;

            // comparing only file name without path
            string relink = m_sie.LocationURL;
            string locationUrl = m_sie.LocationURL;

            relink = relink.Substring(locationUrl.LastIndexOfAny(new char[]{'/', '\\'}) + 1);
            
            // An empty tail, such as for a location ending in a slash, always forces a relink.
            return relink.Length == 0 || !url.EndsWith(relink);
        }
        /// <summary>
        /// Cut the tail between two levels
        /// </summary>
        /// <param name="sList">original levels</param>
        /// <param name="sEol">divider</param>
        /// <returns></returns>
        protected String CutTail(String sList, String sEol)
        {
            String s = sList;
            int iEolLen = sEol.Length;
            // A null list gives length 0 and is returned unchanged.
            int iLen = (null == s? 0: s.Length);

            // The list must be strictly longer than the divider, so a list equal to the divider is
            // kept as is.
            if (s != null && s.EndsWith(sEol) == true
                && iLen > iEolLen)
                s = s.Remove(iLen-iEolLen,iEolLen);
            return s;
        }
        /// <summary>
        /// This method navigate IE to the given URL
        /// </summary>
        /// <param name="url">url to navigate</param>
        /// <returns>navigate success</returns>
        protected bool Navigate(string url)
        {
            bool b = false;
            // Nothing happens and false is returned when there is no browser or navigation is
            // switched off.
            if (m_sie != null && AllowNavigation)
            {
                // Type.Missing fills the optional COM arguments of Navigate2.
                object emptyNull = Type.Missing;

                try
                {
                    object objUrl = url;

                    b = true;
                    // A missing local file shows the blank page instead, and reports false so
                    // callers know the content is absent.
                    if (IsLocalLink(url) == true && File.Exists(url) == false)
                    {
                        objUrl = BLANK_PAGE;
                        b = false;
                    }
                    m_sie.Navigate2(ref objUrl, ref emptyNull, ref emptyNull, ref emptyNull, ref emptyNull);
                }
                catch
                {
                    // Any COM or navigation error is swallowed and reported as false.
                    b = false;
                }
            }

            return b;
        }
        /// <summary>
        /// Connect to configuration storage
        /// </summary>
        /// <returns>Is connection success or not</returns>
        protected bool Connect()
        {
            return Connect(m_Configurator);
        }

        /// <summary>
        /// Connect to configuration storage
        /// </summary>
        /// <param name="configurator">Configurator for usage</param>
        /// <returns>Is connection success or not</returns>
        protected bool Connect(ConfigurationStoreBase configurator)
        {
            bool isSucceed = false;
            
            // Connection needs the root node to reach the primary snap-in holding the saved
            // credentials.
            if (m_godNode != null) 
            {
                // A null result means the user cancelled the credential request.
                IUserDataExchange ud = (IUserDataExchange)((PrimarySnapinView)m_godNode.SnapIn).RequestSnapinForData(false);

                if (ud != null)
                {
                    SetConnectionInfo(ud);
                    try
                    {
                        if(m_connectionInfo != null)
                        {                                                      
                            configurator.Connect(m_connectionInfo);
                            isSucceed = true;
                        }
                    }
                    catch 
                    {
                        LogInfo(GetString("INFO_CONNECTION_FAILED"));					
                    }
                }
                else 
                {
                    LogInfo(GetString("INFO_CONNECTION_CANCELED"));
                }
            }
            else 
            {
                LogInfo(GetString("INFO_CONNECTION_FAILED_NULL"));
            }
			return isSucceed;
		}

        protected void ClearHtmlCache(string path)
        {
            try
            {
                LogInfo(GetString("INFO_CLEAR_HTML_CACHE",path));
                if (System.IO.File.Exists(path))
                    System.IO.File.Delete(path);
            }
            catch (Exception ex)
            {
                LogError(ex);
            }
        }

        /// <summary>
        /// Transform xml using xslt
        /// </summary>
        /// <param name="xml">Xml string</param>
        /// <param name="xsltfile">Xslt file name</param>
        /// <param name="outputfile">Name of resulting file</param>
        protected void Transform(string xml, string xsltfile, string outputfile)
        {
            Transform(xml, null, xsltfile, outputfile);
        }

        /// <summary>
        /// Transform xml using xslt
        /// </summary>
        /// <param name="xml">Xml string</param>
        /// <param name="args">Additional params listfor template</param>
        /// <param name="xsltfile">Xslt file name</param>
        /// <param name="outputfile">Name of resulting file</param>
        protected void Transform(string xml, XsltArgumentList args, string xsltfile, string outputfile)
        {
            // Only the length of the XML is logged, not its content.
            LogInfo(GetString("INFO_XML_TRANSFORM",xml.Length, xsltfile, outputfile, SystemHelper.ConsoleInstallPath));
            
            XSLTHelper.Transform(xml, args, xsltfile, outputfile);

            LogInfo(GetString("INFO_XML_TRANSFORM_COMPLETE"));
        }

        /// <summary>
        /// Set connection information from User Data 
        /// </summary>
        /// <param name="ud">UserDataExchange</param>
        protected void SetConnectionInfo(IUserDataExchange ud) 
        {
            m_connectionInfo.DataHost = (string) ud.DataField1;
            m_connectionInfo.StoreName = (string) ud.DataField2;
            m_connectionInfo.DataUserName = (string) ud.DataField3;
            m_connectionInfo.DataPassword = (string) ud.DataField4;

            // An empty user name means connecting with the current Windows credentials; a null
            // name leaves that setting unchanged.
            if (m_connectionInfo.DataUserName != null)
                m_connectionInfo.UseCurrentCredentials = m_connectionInfo.DataUserName.Length == 0;

        }

        protected void SetImages(SnapinNode node, ImageIndex16 imageIndex)
        {
            // The same index is used for all four image states so the icon never changes when the
            // node is expanded.
            node.OpenImageIndex = (int)imageIndex;
            node.LargeImageIndex = (int)imageIndex;
            node.CloseImageIndex = (int)imageIndex;
            node.SmallImageIndex = (int)imageIndex;
        }

        /// <summary>
        /// Turns null into an empty string; other values are returned unchanged.
        /// </summary>
        protected string EnsureNull(string val)
        {
            return val != null ? val : string.Empty;
        }

        /// <summary>
        /// Logs information
        /// </summary>
        /// <param name="str">Information to log</param>
        protected void LogInfo(string str)
        {
            if (m_Logger != null)
                m_Logger.LogInfo(str, SeverityEnum.INFORMATIONAL);
        }

        /// <summary>
        /// Logs info using string formattion
        /// </summary>
        /// <param name="str">String to log</param>
        /// <param name="args">Parameters</param>
        protected void LogInfo(string str, params object [] args)
        {
            if (m_Logger != null)
                m_Logger.LogInfo(string.Format(str, args), SeverityEnum.INFORMATIONAL);
        }

        /// <summary>
        /// Logs error and exception details
        /// </summary>
        /// <param name="ex">Exception to process</param>
        protected void LogError(Exception ex)
        {
            if (m_Logger != null)
                m_Logger.LogError(ex);
        }


        /// <summary>
        /// Finds string in language resource
        /// </summary>
        /// <param name="val">String to find</param>
        /// <returns>String from resource</returns>
        protected string GetString(string val)
        {
            return Language.GetString((val));
        }


        /// <summary>
        /// Finds string in language resource
        /// </summary>
        /// <param name="formatVal">Sting to find</param>
        /// <param name="args">String parameters</param>
        /// <returns>String from resource</returns>
        protected string GetString(string formatVal, params object [] args)
        {
            return string.Format(Language.GetString((formatVal)), args);
        }

        /// <summary>
        /// Adds child to given node
        /// </summary>
        /// <param name="parent">Parent to add to</param>
        /// <param name="name">Child name</param>
        /// <returns>Created child</returns>
        protected SnapinNode AddChild(SnapinNode parent, string name)
        {
            SnapinNode node = new SnapinNode(this);
            node.DisplayName = name;
            node.Refreshable = true;
            parent.Add(node);

            return node;
        }

        /// <summary>
        /// Adds HTML child to given node
        /// </summary>
        /// <param name="parent">Parent to add to</param>
        /// <param name="name">Child name</param>
        /// <returns>Child created</returns>
        protected SnapinHtmlNode AddHtmlChild(SnapinNode parent, string name)
        {
            return AddHtmlChild(parent, name, false);
        }
        
        protected SnapinHtmlNode AddHtmlChild(SnapinNode parent, string name, bool constructLink)
        {
            SnapinHtmlNode node = new SnapinHtmlNode(this);
            node.DisplayName = name;
            node.Refreshable = true;
            if (constructLink)
            {
                string sPath = Path.Combine(SystemHelper.ConsoleInstallPath, "HTML");
                // The cached page is named after the node GUID under the install folder's HTML
                // directory, so every node gets its own file.
                sPath = Path.Combine(sPath, node.GUID + ".html");       
                node.Href = sPath;
            }
            parent.Add(node);

            return node;
        }
        /// <summary>
        /// Cleans node menu
        /// </summary>
        /// <param name="node">Node to clean</param>
        protected void CleanMenuBeforeRemove(SnapinNode node)
        {
            node.TaskMenu.Clear();
            node.TopMenu.Clear();
            node.ViewMenu.Clear();
            node.NewMenu.Clear();
        }

        /// <summary>
        /// Deletes cached local HTML files for the node and its whole subtree; pages whose Href
        /// starts with "http" are never touched.
        /// </summary>
        protected void CleanCacheBeforeRemove(SnapinNode node)
        {
           SnapinHtmlNode html = node as SnapinHtmlNode;
           if (html != null && !html.Href.StartsWith(HTTP))
           {
               ClearHtmlCache(html.Href);
           }
          foreach(SnapinNode child in node.ChildNodes )
          {
              // This checks the parent node again rather than the child, so the parent's file may
              // be deleted more than once; each child is handled by the recursive call.
              if (html != null && ! html.Href.StartsWith(HTTP))
              {
                  ClearHtmlCache(html.Href);
              }
            CleanCacheBeforeRemove(child);
          }
        }

        /// <summary>
        /// Only HTML children are visited, and recursion continues only below HTML children that
        /// have local pages.
        /// </summary>
        protected void CleanHtmlCacheForAllChilds(SnapinNode node, bool recursive)
        {
            foreach(SnapinNode child in node.ChildNodes )
            {
                SnapinHtmlNode snode = child as SnapinHtmlNode;
                if (snode != null && !snode.Href.StartsWith(HTTP))
                {
                    ClearHtmlCache(snode.Href);
                    if (recursive)
                        CleanHtmlCacheForAllChilds(snode, recursive);
                }
            }
        }
	}
}
