using System.IO;
using System.Xml;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Security;
using System.Security.Cryptography;
using System.Web;
using System.Xml.Serialization;
using System.DirectoryServices;


namespace Quest.PinaColada.Utils
{
	#region XSTLHelper
	/// <summary>
	/// A helper class for dealing with XSLT's.
	/// </summary>
	public class XSLTHelper
	{
		#region Public Constants

		/// <summary>
		/// Folder name for generated HTML. Images go in a subfolder named by
		/// HTML_IMAGES_FOLDER_NAME.
		/// </summary>
		public const string TEMP_HTML_DIR			= "HTML";
		public const string HTML_IMAGES_FOLDER_NAME = "Images";

		/// <summary>
		/// Stylesheet file names, resolved against SystemHelper.ConsoleInstallPath by Transform.
		/// </summary>
		public const string XSLT_TRANSFORM_FILE_JOBS			= "jobs.xslt";
		public const string XSLT_TRANSFORM_FILE_AGENTS			= "agents.xslt";
		public const string XSLT_TRANSFORM_FILE_TEMPLATES		= "templates.xslt";
		public const string XSLT_TRANSFORM_FILE_COMMON			= "common.xslt";
		public const string XSLT_TRANSFORM_FILE_WIZARD_SUMMARY	= "summary.xslt";
		public const string XSLT_TRANSFORM_FILE_CONFIGSET		= "configset.xslt";
		public const string XSLT_TRANSFORM_FILE_ESP_LINKS		= "links.xslt";
		public const string XSLT_TRANSFORM_FILE_SHANGHAI		= "shanghai.xslt";
		public const string XSLT_TRANSFORM_FILE_ERROR			= "error.xslt";
		public const string XSLT_TRANSFORM_FILE_DISC_RESULT		= "DiscoveryResult.xslt";
		public const string XSLT_TRANSFORM_FILE_FREE_REPORT1	= "report1.xslt";
		public const string XSLT_TRANSFORM_FILE_FREE_REPORT2	= "report2.xslt";

		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="XSLTHelper"/> class.
		/// </summary>
		public XSLTHelper()
		{
		}

		/// <summary>
		/// Encodes a URL string, so that MS encoder could new how to decode it!
		/// </summary>
		/// <param name="s">The string that contains a URL.</param>
		/// <returns>Encoded URL</returns>
		public static string UrlEncode(string s) 
		{
			return HttpUtility.UrlEncode(s);
		}

		public static string UrlDecode(string s) 
		{
			return HttpUtility.UrlDecode(s);
		}
		public static string HtmlEncode(string s) 
		{
			return HttpUtility.HtmlEncode(s);
		}

		public static string HtmlDecode(string s) 
		{
			return HttpUtility.HtmlDecode(s);
		}
			
		/// <summary>
		/// Transform xml string into xls string using xslt
		/// </summary>
		/// <param name="xml">Input XML</param>
		/// <param name="xsltfile">Input XSLT</param>
		/// <returns>XSTL document string</returns>
		public static string Transform(string xml, string xsltfile) 
		{
			XmlDocument xdoc = new XmlDocument();
			// With no resolver, DTDs and external entities referenced by the input are not fetched
			// while it is parsed.
			xdoc.XmlResolver = null;
			xdoc.LoadXml(xml);

			// Executing the XSL transform
			XslTransform xslTran = new XslTransform();
			// The stylesheet is looked up in the console install folder, so xsltfile is a bare
			// name such as "jobs.xslt". A rooted path here would replace that folder, because
			// Path.Combine keeps the second path when it is rooted.
			xslTran.Load(Path.Combine(SystemHelper.ConsoleInstallPath,xsltfile));
			// The whole result is held in memory and returned as one string.
			StringWriter sw = new StringWriter();
			xslTran.Transform(xdoc, null, sw, null);
			return sw.ToString();
		}

		/// <summary>
		/// Same as the four-argument overload, with no stylesheet parameters.
		/// </summary>
		public static void Transform(string xml, string xsltfile,  string outputfile) 
		{
			Transform(xml, null, xsltfile, outputfile);
		}


		public static void Transform(string xml, XsltArgumentList args, string xsltfile,  string outputfile) 
		{
			// This creates any missing parent folders and does nothing if they already exist.
			// outputfile must have a directory part, since CreateDirectory rejects a null or empty
			// name.
			Directory.CreateDirectory(Path.GetDirectoryName(outputfile));
			// An existing file is truncated before the XML is parsed. If parsing or the transform
			// throws, an empty or partial file is left behind.
			using (StreamWriter fw = File.CreateText(outputfile))
			{
				XmlDocument xdoc = new XmlDocument();
				xdoc.XmlResolver = null;
				xdoc.LoadXml(xml);

				// Executing the XSL transform
				XslTransform xslTran = new XslTransform();
				xslTran.Load(Path.Combine(SystemHelper.ConsoleInstallPath,xsltfile));
				// Stylesheet parameters in args are passed to the transform; null means none.
				xslTran.Transform(xdoc, args, fw, null);
				fw.Flush();
				fw.Close();
			};
		}

        /// <summary>
        /// This is used with string.Format: {0} is the name and {1} the value, both inserted as
        /// given with no escaping. For example, ("Size", 10) gives
        /// &lt;pare&gt;&lt;name&gt;Size&lt;/name&gt;&lt;value&gt;10&lt;/value&gt;&lt;/pare&gt;.
        /// </summary>
        public static string ValuePareFormat = "<pare><name>{0}</name><value>{1}</value></pare>";

		#region N-XML class

		public class XML
		{
			/// <summary>
			/// Same format as the outer ValuePareFormat, kept reachable as
			/// XSLTHelper.XML.ValuePareFormat.
			/// </summary>
			public static string ValuePareFormat = "<pare><name>{0}</name><value>{1}</value></pare>";
		}
		#endregion
	}
	#endregion
}
