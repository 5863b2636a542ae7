/*
 * Exposes SharePoint farm, virtual server, site and list details as ASP.NET web methods, plus
 * calls that create sites and lists or turn on usage logging. Every web method except GetDomain
 * does its SharePoint or registry work inside an AutoRevertImpersonation block built from the
 * caller's Windows token. That work runs as the caller, and the impersonation is undone when the
 * block exits, even on an exception. Query methods build XML text in a StringBuilder, put free
 * text in CDATA, and parse the result into an XmlDocument before returning it.
 * GetAvailableSharePoints hands each usable virtual server to FillSharePointInfo, which calls
 * FillTopLevelSites.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Services;
using System.Xml;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Quest.SharePoint.Core
{
    /// <summary>
    /// Web service exposing SharePoint farm, site and list information.
    /// </summary>
    public class QsSPProvider : System.Web.Services.WebService
    {
        #region NameSpace Explaination
        //System.Web.Services
        //System
        //System.Xml
        //Microsoft.SharePoint
        //System.Web

        #endregion
        private System.ComponentModel.IContainer components = null;

        public QsSPProvider()
        {
            //CODEGEN: This call is required by the ASP.NET Web Services Designer
            InitializeComponent();
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent is empty, so components is null here and only the base class
            // does any disposing.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads the workgroup or domain name of the local machine and does not impersonate the
        /// caller.
        /// </summary>
        [WebMethod()]
        public string GetDomain()
        {
            string strRet = String.Empty;
            IntPtr ptrOutBuffer;
            // A null server name queries the local machine, and level 100 makes the API return a
            // WKSTA_INFO_100 record in a buffer it allocates.
            NetApi32.NetWkstaGetInfo(null, 100, out ptrOutBuffer);
            // PtrToStructure copies the record, including its wide strings, into managed memory,
            // so langroup can still be read after the native buffer is freed below.
            NetApi32.WKSTA_INFO_100 structWkstaInfo100 = (NetApi32.WKSTA_INFO_100)System.Runtime.InteropServices.Marshal.PtrToStructure(ptrOutBuffer, typeof(NetApi32.WKSTA_INFO_100));

            // The buffer came from NetWkstaGetInfo, so it has to be released with NetApiBufferFree
            // rather than a managed free.
            NetApi32.NetApiBufferFree(ptrOutBuffer);
            strRet = structWkstaInfo100.langroup;
            ptrOutBuffer = IntPtr.Zero;
            return strRet;
        }

        /// <summary>
        /// Returns the farm's central administration URL as text. Any exception, including one from
        /// a missing Windows identity, is swallowed, and the empty string is returned.
        /// </summary>
        [WebMethod()]
        public string GetAdminPortUrl()
        {
            string outStr = "";
            try
            {
                // Context.User.Identity has to be a WindowsIdentity. Otherwise the as-cast yields
                // null and reading Token throws, which here lands in the catch below.
                using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                    (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                        .Token))
                    {
                        SPGlobalAdmin spGlobal = new SPGlobalAdmin();
                        outStr = spGlobal.AdminPortUrl.ToString();
                    }
            }
            catch (Exception)
            {
            }
            return outStr;
        }

        /// <summary>
        /// Returns the Address of each web server in the farm configuration, in collection order. A
        /// farm with no servers gives an empty array, and exceptions reach the caller as SOAP
        /// faults.
        /// </summary>
        [WebMethod()]
        public string[] GetWebServersInFarm()
        {
            string[] webServers = null;
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                SPGlobalAdmin spGlobal = new SPGlobalAdmin();
                SPGlobalConfig globalConfig = spGlobal.Config;
                SPWebServerCollection webServersCol = globalConfig.WebServers;
                // The array is sized from Count up front, so slot i is filled from index i of the
                // collection.
                webServers = new string[webServersCol.Count];
                for (int i = 0; i < webServersCol.Count; i++)
                {
                    webServers[i] = webServersCol[i].Address;
                }
            }
            return webServers;
        }

        /// <summary>
        /// Builds a SharePoints document with one SharePoint element for each virtual server that
        /// is in the Ready state and whose site collection can be read.
        /// </summary>
        [WebMethod()]
        public XmlNode GetAvailableSharePoints()
        {
            XmlDocument xmlDoc = new XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                // The XML is assembled as text and parsed once at the end, so every element
                // appended inside the loop must close properly.
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.Append("<SharePoints>");
                SPGlobalAdmin spGlobal = new SPGlobalAdmin();
                SPVirtualServerCollection confSP = spGlobal.VirtualServers;
                foreach (SPVirtualServer sp in confSP)
                {
                    // Virtual servers in any other state are skipped and produce no output.
                    if (sp.State == SPVirtualServerState.Ready)
                    {
                        try
                        {
                            // Reading Sites.Count acts as a probe. If it throws, this server is
                            // left out instead of failing the whole call.
                            int ic = sp.Sites.Count;
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // FillSharePointInfo is outside any try, so an exception while describing
                        // a server escapes the method as a fault.
                        FillSharePointInfo(sBuilder, sp);

                    }
                }
                sBuilder.Append("</SharePoints>");
                // LoadXml throws if the appended text is not well-formed, so the method returns
                // only parsed XML.
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Returns true when the SharePoint Portal Server key exists under HKEY_LOCAL_MACHINE. The
        /// key is opened read-only and its contents are not inspected.
        /// </summary>
        [WebMethod()]
        public bool IsSharePointPortalServerInstalled()
        {
            bool res = false;
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\Microsoft\\SharePoint Portal Server",false);
                if (regKey != null)
                {
                    res = true;
                }
                else
                {
                    res = false;
                }
            }
            return res;
        }

        /// <summary>
        /// Turns on farm usage logging only when it is currently off, and fills in a log directory
        /// and file count if they are unset. If logging is already enabled, nothing changes, even
        /// when the directory is empty.
        /// </summary>
        [WebMethod()]
        public void EnableSPLogging()
        {
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                SPGlobalAdmin spAdmin = new SPGlobalAdmin();
                SPUsageSettings usSet = spAdmin.UsageSettings;
                if (!usSet.LoggingEnabled)
                {
                    usSet.LoggingEnabled = true;
                    // An empty directory gets the default STS log folder, assigned with the
                    // %SystemRoot% variable exactly as written.
                    if (usSet.LogFilesDirectory == "")
                    {
                        usSet.LogFilesDirectory = "%SystemRoot%\\system32\\logfiles\\STS";
                    }
                    // A count of 0 becomes 30, and any nonzero count set earlier is kept.
                    if (usSet.NumberLogFiles == 0)
                    {
                        usSet.NumberLogFiles = 30;
                    }
                    // Update writes the changed settings back, and it runs only on the path that
                    // enabled logging.
                    usSet.Update();
                }
            }
        }

        /// <summary>
        /// Lists the top-level sites of the virtual server at virtualServerUrl as TopLevelSite
        /// elements with ID, Url, Name and IsPortalSite. Sites whose root web uses the SPSMSITE or
        /// SPSPERS template are skipped.
        /// </summary>
        [WebMethod()]
        public XmlNode GetTopLevelSites(string virtualServerUrl)
        {
            XmlDocument xmlDoc = new XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                SPGlobalAdmin spAdmin = new SPGlobalAdmin();
                // new Uri throws for a malformed URL before OpenVirtualServer runs, and a null
                // server becomes an exception with a fixed message. Both reach the caller.
                SPVirtualServer vServer = spAdmin.OpenVirtualServer(new System.Uri(virtualServerUrl));
                if (vServer == null)
                {
                    throw new Exception("Virtual Server is Invalid");
                }
                sBuilder.Append("<TopLevelSites>");
                // An exception while enumerating sites is swallowed here, so enumeration stops at
                // that site.
                try
                {
                    if (vServer.Sites.Count > 0)
                    {
                        // using(site) disposes each SPSite handed out by the enumeration,
                        // including those skipped for their template.
                        foreach (SPSite site in vServer.Sites)
                        using (site)
                        {
                            // ToUpper makes the template comparison case-insensitive.
                            if (site.RootWeb.WebTemplate.ToUpper() == "SPSMSITE" || site.RootWeb.WebTemplate.ToUpper() == "SPSPERS")
                            {
                                //do nothing
                            }
                            else
                            {
                                sBuilder.Append("<TopLevelSite>");
                                string tmpStr = "<ID>{0}</ID>";
                                // RootWeb.ID is a Guid, written by string.Format in its default
                                // text form.
                                sBuilder.Append(string.Format(tmpStr, site.RootWeb.ID));
                                tmpStr = "<Url>{0}</Url>";
                                sBuilder.Append(string.Format(tmpStr, site.RootWeb.Url));
                                tmpStr = "<Name><![CDATA[{0}]]></Name>";
                                // Titles go inside CDATA so characters such as < or & need no
                                // escaping.
                                sBuilder.Append(string.Format(tmpStr, site.RootWeb.Title));
                                tmpStr = "<IsPortalSite>{0}</IsPortalSite>";
                                bool isPortal = false;
                                Uri url = new Uri(site.RootWeb.Url);
                                Uri portal;
                                // A site counts as a portal when the portal it links to (an
                                // absolute URL) is the site itself.
                                if (Uri.TryCreate(site.RootWeb.PortalUrl, UriKind.Absolute, out portal) && portal.AbsoluteUri.TrimEnd('/') == url.AbsoluteUri.TrimEnd('/'))
                                {
                                    isPortal = true;
                                }
                                else
                                {
                                    isPortal = false;
                                }
                                // bool.ToString writes True or False with a capital first letter.
                                sBuilder.Append(string.Format(tmpStr, isPortal.ToString()));
                                sBuilder.Append("</TopLevelSite>");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // The closing tag is appended even after a swallowed exception, so an empty result
                // is <TopLevelSites></TopLevelSites>.
                sBuilder.Append("</TopLevelSites>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Reports whether the web addressed by siteUrl has anything in its Files collection. An
        /// unreachable or invalid URL makes the SPSite constructor throw to the caller.
        /// </summary>
        [WebMethod()]
        public bool IsTemplateInstalledForSpecifiedSite(string siteUrl)
        {
            bool retIsInstalled = false;
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                // OpenWeb with no arguments opens the web the URL points at, and the nested using
                // blocks dispose both objects.
                using (SPSite site = new SPSite(siteUrl))
                {
                    using (SPWeb web = site.OpenWeb())
                    {

                        // Any nonzero count gives true, and a count of 0 gives false.
                        if (web.Files.Count != 0)
                        {
                            retIsInstalled = true;
                        }
                        else
                        {
                            retIsInstalled = false;
                        }
                    }
                }
            }
            return retIsInstalled;

        }

        /// <summary>
        /// Lists the immediate child webs of the web at siteUrl as Site elements with ID, Url, Name
        /// and HasUniquePerm, leaving out the SPSMSITE and SPSPERS templates.
        /// </summary>
        [WebMethod()]
        public XmlNode GetSiteCollectionForSpecifiedSite(string siteUrl)
        {
            XmlDocument xmlDoc = new XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.Append("<SiteCollection>");

                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb mainWeb = site.OpenWeb())
                        {
                            // Each child SPWeb from Webs is disposed by using(web), and the
                            // continue below still runs that disposal.
                            foreach (Microsoft.SharePoint.SPWeb web in mainWeb.Webs)
                            using (web)
                            {
                                if (web.WebTemplate.ToUpper() == "SPSMSITE" || web.WebTemplate.ToUpper() == "SPSPERS")
                                {
                                    continue;
                                }
                                string tempElem = string.Format("<ID>{0}</ID>", web.ID.ToString());
                                // recLength marks where this Site element starts. If reading a
                                // property throws, the catch truncates the builder back to that
                                // point, so no half-written element breaks LoadXml, and the loop
                                // moves on to the next web.
                                int recLength = sBuilder.Length;
                                try
                                {
                                    sBuilder.Append("<Site>");
                                    sBuilder.Append(tempElem);
                                    tempElem = string.Format("<Url>{0}</Url>", web.Url);
                                    sBuilder.Append(tempElem);
                                    tempElem = string.Format("<Name><![CDATA[{0}]]></Name>", web.Title);
                                    sBuilder.Append(tempElem);
                                    tempElem = string.Format("<HasUniquePerm>{0}</HasUniquePerm>", web.HasUniquePerm.ToString());
                                    sBuilder.Append(tempElem);
                                    sBuilder.Append("</Site>");
                                }
                                catch
                                {
                                    // Example: the builder holds 120 characters,
                                    // <Site><ID>…</ID><Url>…</Url> is appended, and then Title
                                    // throws. Setting Length back to 120 discards the fragment.
                                    sBuilder.Length = recLength;
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // The closing tag is appended even after a swallowed exception, so an empty result
                // is <SiteCollection></SiteCollection>.
                sBuilder.Append("</SiteCollection>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }
        /// <summary>
        /// Lists the visible survey lists of the web at siteUrl as Survey elements with ID, Name
        /// and ViewUrl.
        /// </summary>
        [WebMethod()]
        public XmlNode GetSurveysForSite(string siteUrl)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.Append("<Surveys>");
                // An exception while opening the site, such as one from a bad siteUrl, is
                // swallowed, so the caller receives an empty Surveys element instead of a fault.
                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            SPListCollection lists = web.Lists;
                            foreach (SPList list in lists)
                            {
                                // Hidden lists are left out, along with every list whose base type
                                // is not Survey.
                                if (list.BaseType == SPBaseType.Survey && list.Hidden == false)
                                {
                                    string tempStr = "";
                                    sBuilder.Append("<Survey>");
                                    tempStr = string.Format("<ID>{0}</ID>", list.ID.ToString());
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<Name><![CDATA[{0}]]></Name>", list.Title);
                                    sBuilder.Append(tempStr);
                                    // DefaultViewUrl is written as plain text, not CDATA.
                                    tempStr = string.Format("<ViewUrl>{0}</ViewUrl>", list.DefaultViewUrl);
                                    sBuilder.Append(tempStr);
                                    sBuilder.Append("</Survey>");
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
                sBuilder.Append("</Surveys>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Uses the same pattern as GetSurveysForSite, but selects visible lists whose base type is
        /// Issue and emits Issue elements.
        /// </summary>
        [WebMethod()]
        public XmlNode GetIssuesForSite(string siteUrl)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                // If the site cannot be opened, the swallowed exception leaves just
                // <Issues></Issues>.
                sBuilder.Append("<Issues>");
                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            SPListCollection lists = web.Lists;
                            foreach (SPList list in lists)
                            {
                                if (list.BaseType == SPBaseType.Issue && list.Hidden == false)
                                {
                                    string tempStr = "";
                                    sBuilder.Append("<Issue>");
                                    tempStr = string.Format("<ID>{0}</ID>", list.ID.ToString());
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<Name><![CDATA[{0}]]></Name>", list.Title);
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<ViewUrl>{0}</ViewUrl>", list.DefaultViewUrl);
                                    sBuilder.Append(tempStr);
                                    sBuilder.Append("</Issue>");
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
                sBuilder.Append("</Issues>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Uses the same pattern, selecting visible document libraries and emitting DocLib
        /// elements.
        /// </summary>
        [WebMethod()]
        public XmlNode GetDocLibsForSite(string siteUrl)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                // If the site cannot be opened, the swallowed exception leaves just
                // <DocLibs></DocLibs>.
                sBuilder.Append("<DocLibs>");
                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            SPListCollection lists = web.Lists;
                            foreach (SPList list in lists)
                            {
                                if (list.BaseType == SPBaseType.DocumentLibrary && list.Hidden == false)
                                {
                                    string tempStr = "";
                                    sBuilder.Append("<DocLib>");
                                    tempStr = string.Format("<ID>{0}</ID>", list.ID.ToString());
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<Name><![CDATA[{0}]]></Name>", list.Title);
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<ViewUrl>{0}</ViewUrl>", list.DefaultViewUrl);
                                    sBuilder.Append(tempStr);
                                    sBuilder.Append("</DocLib>");
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
                sBuilder.Append("</DocLibs>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Uses the same pattern, selecting visible discussion boards and emitting Discussion
        /// elements.
        /// </summary>
        [WebMethod()]
        public XmlNode GetDiscussionsForSite(string siteUrl)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                // If the site cannot be opened, the swallowed exception leaves just
                // <Discussions></Discussions>.
                sBuilder.Append("<Discussions>");
                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            SPListCollection lists = web.Lists;
                            foreach (SPList list in lists)
                            {
                                if (list.BaseType == SPBaseType.DiscussionBoard && list.Hidden == false)
                                {
                                    string tempStr = "";
                                    sBuilder.Append("<Discussion>");
                                    tempStr = string.Format("<ID>{0}</ID>", list.ID.ToString());
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<Name><![CDATA[{0}]]></Name>", list.Title);
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<ViewUrl>{0}</ViewUrl>", list.DefaultViewUrl);
                                    sBuilder.Append(tempStr);
                                    sBuilder.Append("</Discussion>");
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
                sBuilder.Append("</Discussions>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Uses the same pattern for visible lists whose base type is GenericList, and also reports
        /// each list's BaseTemplate.
        /// </summary>
        [WebMethod()]
        public XmlNode GetListsForSite(string siteUrl)
        {
            XmlDocument xmlDoc = new System.Xml.XmlDocument();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                StringBuilder sBuilder = new StringBuilder();
                sBuilder.Append("<Lists>");
                try
                {
                    using (SPSite site = new SPSite(siteUrl))
                    {
                        using (SPWeb web = site.OpenWeb())
                        {
                            SPListCollection lists = web.Lists;
                            foreach (SPList list in lists)
                            {
                                if (list.BaseType == SPBaseType.GenericList && list.Hidden == false)
                                {
                                    string tempStr = "";
                                    sBuilder.Append("<List>");
                                    tempStr = string.Format("<ID>{0}</ID>", list.ID.ToString());
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<Name><![CDATA[{0}]]></Name>", list.Title);
                                    sBuilder.Append(tempStr);
                                    tempStr = string.Format("<ViewUrl>{0}</ViewUrl>", list.DefaultViewUrl);
                                    sBuilder.Append(tempStr);
                                    // Enum ToString writes the member name, or the number when the
                                    // value has no named member.
                                    tempStr = string.Format("<BaseTemplate>{0}</BaseTemplate>", list.BaseTemplate.ToString());
                                    sBuilder.Append(tempStr);
                                    sBuilder.Append("</List>");
                                }
                            }

                        }
                    }
                }
                catch (Exception)
                {
                }
                sBuilder.Append("</Lists>");
                xmlDoc.LoadXml(sBuilder.ToString());
            }
            return xmlDoc;
        }

        /// <summary>
        /// Creates a child web under the web at strSiteCollectionUrl. strTitle serves as both its
        /// relative URL and its title, with "&lt;title&gt; Description" as its description.
        /// </summary>
        [WebMethod]
        public void CreateSite(string strSiteCollectionUrl, string strTitle)
        {
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {
                using (SPSite oSiteCollection = new SPSite(strSiteCollectionUrl))
                {
                    using (SPWeb oWebsite = oSiteCollection.OpenWeb())
                    {
                        SPWebCollection colWebCollection = oWebsite.Webs;
                        // Takes the first web template the site collection offers for the server
                        // culture's LCID, so at least one template must exist for that LCID.
                        SPWebTemplate oWebTemplate
                            = oSiteCollection.GetWebTemplates(
                            (uint)SPGlobalAdmin.ServerCulture.LCID)[0];
                        // Example: strTitle Reports gives URL segment Reports, title Reports and
                        // description "Reports Description". The web is created with locale 1033,
                        // and the two false arguments turn off unique permissions and conversion
                        // of an existing folder.
                        colWebCollection.Add(strTitle,
                            strTitle,
                            String.Format("{0} Description", strTitle),
                            1033, oWebTemplate, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns one two-element array for each list template available to the web at Url,
        /// holding the template Type as text and its Name. Built-in templates come first, then the
        /// site collection's custom templates.
        /// </summary>
        [WebMethod()]
        public string[][] GetListTemplates(string Url)
        {
            ArrayList templates = new System.Collections.ArrayList();
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                    .Token))
            {

                using (SPSite site = new SPSite(Url))
                {
                    using (SPWeb web = site.OpenWeb())
                    {
                        foreach (SPListTemplate template in web.ListTemplates)
                        {
                            templates.Add(new string[] { template.Type.ToString(), template.Name });
                        }
                        // Custom templates are appended after the built-in ones, so a name can
                        // appear in both groups.
                        foreach (SPListTemplate template in site.GetCustomListTemplates(web))
                        {
                            templates.Add(new string[] { template.Type.ToString(), template.Name });
                        }

                    }
                }
            }
            // The ArrayList holds the string[] pairs as objects, and CopyTo places them into the
            // jagged array. With no templates the result is a zero-length array.
            string[][] retTemplates = new string[templates.Count][];
            // Example: 3 built-in templates and 1 custom template give a 4-element array whose
            // last entry is the custom one.
            templates.CopyTo(0, retTemplates, 0, templates.Count);
            return retTemplates;
        }

        /// <summary>
        /// Creates a list named name, with the given description, on the web at siteName from the
        /// template whose name is TemplateName.
        /// </summary>
        [WebMethod()]
        public void CreateList(string siteName, string name, string description, string TemplateName)
        {
            using (AutoRevertImpersonation revertImp = new AutoRevertImpersonation(
                        (Context.User.Identity as System.Security.Principal.WindowsIdentity)
                            .Token))
            {
                using (SPSite site = new SPSite(siteName))
                {
                    using (SPWeb web = site.OpenWeb())
                    {
                        SPListCollection lists = web.Lists;
                        SPListTemplate template = null;
                        // The built-in templates are searched first. If that lookup throws, the
                        // custom templates are tried, and a failure there leaves template null.
                        try
                        {
                            template = web.ListTemplates[TemplateName];
                        }
                        catch
                        {
                            try
                            {
                                template = site.GetCustomListTemplates(web)[TemplateName];
                            }
                            catch
                            {
                            }
                        }

                        // Null here means neither collection produced the template, so an
                        // ArgumentException naming TemplateName is thrown before any list is
                        // created.
                        if (template == null)
                        {
                            throw new ArgumentException("SPTemplate name is null", "TemplateName");
                        }

                        // Any failure from Add, such as a duplicate list name, propagates to the
                        // caller.
                        web.Lists.Add(name, description, template);
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Appends a TopLevelSites block with the ID and Url of each top-level site
        /// of the virtual server.
        /// </summary>
        /// <param name="sBuilder">StringBuilder object that builds the XML string</param>
        /// <param name="vServer">Virtual Server</param>
        private void FillTopLevelSites(StringBuilder sBuilder, SPVirtualServer vServer)
        {

            // With no sites nothing is appended, so the caller's VirtualServer element then has no
            // TopLevelSites child at all.
            if (vServer.Sites.Count > 0)
            {
                sBuilder.Append("<TopLevelSites>");
                foreach (SPSite site in vServer.Sites)
                using (site)
                {
                    // recLength lets the catch below roll the builder back to before this
                    // TopLevelSite. A site whose RootWeb cannot be read is then left out, and the
                    // XML stays well-formed.
                    int recLength = sBuilder.Length;
                    try
                    {
                        sBuilder.Append("<TopLevelSite>");
                        string tmpStr = "<ID>{0}</ID>";
                        sBuilder.Append(string.Format(tmpStr, site.RootWeb.ID));
                        tmpStr = "<Url>{0}</Url>";
                        sBuilder.Append(string.Format(tmpStr, site.RootWeb.Url));
                        sBuilder.Append("</TopLevelSite>");
                    }
                    catch
                    {
                        sBuilder.Length = recLength;
                    }

                }
                // The closing tag is appended only inside the Count check, matching the opening
                // tag above.
                sBuilder.Append("</TopLevelSites>");
            }

        }

        /// <summary>
        /// Appends a SharePoint block describing the virtual server and its top-level sites.
        /// </summary>
        /// <param name="sBuilder">StringBuilder object that builds the XML string</param>
        /// <param name="vServer">Virtual Server</param>
        private void FillSharePointInfo(StringBuilder sBuilder, SPVirtualServer vServer)
        {

            // Elements are written in the order HostName, then a VirtualServer holding ID, Port,
            // Url, Name and the optional TopLevelSites block. Unlike the site entries, these reads
            // have no rollback, so an exception here propagates out of GetAvailableSharePoints.
            sBuilder.Append("<SharePoint>");
            sBuilder.Append(string.Format("<HostName>{0}</HostName>", vServer.HostName));
            sBuilder.Append("<VirtualServer>");
            string tmpStr = "<ID>{0}</ID>";
            sBuilder.Append(string.Format(tmpStr, vServer.VirtualServerId.ToString()));
            tmpStr = "<Port>{0}</Port>";
            sBuilder.Append(string.Format(tmpStr, vServer.Port.ToString()));
            tmpStr = "<Url>{0}</Url>";
            sBuilder.Append(string.Format(tmpStr, vServer.Url.ToString()));
            tmpStr = "<Name><![CDATA[{0}]]></Name>";
            // The server's Description is written as Name inside CDATA.
            sBuilder.Append(string.Format(tmpStr, vServer.Description));
            // FillTopLevelSites has to run before VirtualServer is closed so that its block is
            // nested inside it.
            FillTopLevelSites(sBuilder, vServer);
            sBuilder.Append("</VirtualServer>");
            sBuilder.Append("</SharePoint>");

        }
    }
}
