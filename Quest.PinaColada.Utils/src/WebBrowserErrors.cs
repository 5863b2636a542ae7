/*
 * Maps error codes to localized description text through a static Hashtable that is built the
 * first time it is needed. Every key is the decimal string form of a code: three-digit HTTP status
 * codes and negative browser binding codes. The description text is resolved once, when the table
 * is built, and is then reused for the life of the process. Lookups take any object and compare
 * its ToString result against those keys.
 */
using System.Windows.Forms;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Summary description for WebBrowserErrors.
	/// </summary>
	public class WebBrowserErrors	
	{
		/// <summary>
		/// Stays null until the first GetErrorDescription call builds it.
		/// </summary>
		static System.Collections.Hashtable errors;

		/// <summary>
		/// Looks the text up with a null second argument; whatever Language returns at that moment
		/// is what goes into the table.
		/// </summary>
		private static string GetString(string val)
		{
			return Language.GetString(val, null);
		}

		/// <summary>
		/// Hashtable.Add throws ArgumentException on a duplicate key, so any code added here must
		/// not already be in the list.
		/// </summary>
		private static void LoadErrors()
		{
			errors = new System.Collections.Hashtable();
			//http://msdn.microsoft.com/library/default.asp?url=/library/en-us/wininet/wininet/http_status_codes.asp
			errors.Add("400", GetString("WebBrowser.Errors.HTTP_STATUS_BAD_REQUEST"));
			errors.Add("401", GetString("WebBrowser.Errors.HTTP_STATUS_DENIED"));
			errors.Add("402", GetString("WebBrowser.Errors.HTTP_STATUS_PAYMENT_REQ"));
			errors.Add("403", GetString("WebBrowser.Errors.HTTP_STATUS_FORBIDDEN"));
			errors.Add("404", GetString("WebBrowser.Errors.HTTP_STATUS_NOT_FOUND"));
			errors.Add("405", GetString("WebBrowser.Errors.HTTP_STATUS_BAD_METHOD"));
			errors.Add("406", GetString("WebBrowser.Errors.HTTP_STATUS_NONE_ACCEPTABLE"));
			errors.Add("407", GetString("WebBrowser.Errors.HTTP_STATUS_PROXY_AUTH_REQ"));
			errors.Add("408", GetString("WebBrowser.Errors.HTTP_STATUS_REQUEST_TIMEOUT"));
			errors.Add("409", GetString("WebBrowser.Errors.HTTP_STATUS_CONFLICT"));
			errors.Add("410", GetString("WebBrowser.Errors.HTTP_STATUS_GONE"));
			errors.Add("411", GetString("WebBrowser.Errors.HTTP_STATUS_LENGTH_REQUIRED"));
			errors.Add("412", GetString("WebBrowser.Errors.HTTP_STATUS_PRECOND_FAILED"));
			errors.Add("413", GetString("WebBrowser.Errors.HTTP_STATUS_REQUEST_TOO_LARGE"));
			errors.Add("414", GetString("WebBrowser.Errors.HTTP_STATUS_URI_TOO_LONG"));
			errors.Add("415", GetString("WebBrowser.Errors.HTTP_STATUS_UNSUPPORTED_MEDIA"));
			errors.Add("449", GetString("WebBrowser.Errors.HTTP_STATUS_RETRY_WITH"));
			errors.Add("500", GetString("WebBrowser.Errors.HTTP_STATUS_SERVER_ERROR"));
			errors.Add("501", GetString("WebBrowser.Errors.HTTP_STATUS_NOT_SUPPORTED"));
			errors.Add("502", GetString("WebBrowser.Errors.HTTP_STATUS_BAD_GATEWAY"));
			errors.Add("503", GetString("WebBrowser.Errors.HTTP_STATUS_SERVICE_UNAVAIL"));
			errors.Add("504", GetString("WebBrowser.Errors.HTTP_STATUS_GATEWAY_TIMEOUT"));
			errors.Add("505", GetString("WebBrowser.Errors.HTTP_STATUS_VERSION_NOT_SUP"));
			//http://msdn.microsoft.com/workshop/browser/hosting/reference/enums/bindstatuscode.asp
			errors.Add("-2146697214", GetString("WebBrowser.Errors.INET_E_INVALID_URL"));
			errors.Add("-2146697213", GetString("WebBrowser.Errors.INET_E_NO_SESSION"));
			errors.Add("-2146697212", GetString("WebBrowser.Errors.INET_E_CANNOT_CONNECT"));
			errors.Add("-2146697211", GetString("WebBrowser.Errors.INET_E_RESOURCE_NOT_FOUND"));
			errors.Add("-2146697210", GetString("WebBrowser.Errors.INET_E_OBJECT_NOT_FOUND"));
			errors.Add("-2146697209", GetString("WebBrowser.Errors.INET_E_DATA_NOT_AVAILABLE"));
			errors.Add("-2146697208", GetString("WebBrowser.Errors.INET_E_DOWNLOAD_FAILURE"));
			errors.Add("-2146697207", GetString("WebBrowser.Errors.INET_E_AUTHENTICATION_REQUIRED"));
			errors.Add("-2146697206", GetString("WebBrowser.Errors.INET_E_NO_VALID_MEDIA"));
			errors.Add("-2146697205", GetString("WebBrowser.Errors.INET_E_CONNECTION_TIMEOUT"));
			errors.Add("-2146697204", GetString("WebBrowser.Errors.INET_E_INVALID_REQUEST"));
			errors.Add("-2146697203", GetString("WebBrowser.Errors.INET_E_UNKNOWN_PROTOCOL"));
			errors.Add("-2146697202", GetString("WebBrowser.Errors.INET_E_SECURITY_PROBLEM"));
			errors.Add("-2146697201", GetString("WebBrowser.Errors.INET_E_CANNOT_LOAD_DATA"));
			errors.Add("-2146697200", GetString("WebBrowser.Errors.INET_E_CANNOT_INSTANTIATE_OBJECT"));
			errors.Add("-2146697196", GetString("WebBrowser.Errors.INET_E_REDIRECT_FAILED"));
			errors.Add("-2146697195", GetString("WebBrowser.Errors.INET_E_REDIRECT_TO_DIR"));
			errors.Add("-2146697194", GetString("WebBrowser.Errors.INET_E_CANNOT_LOCK_REQUEST"));
			errors.Add("-2146697193", GetString("WebBrowser.Errors.INET_E_USE_EXTEND_BINDING"));
			errors.Add("-2146697192", GetString("WebBrowser.Errors.INET_E_TERMINATED_BIND"));
			errors.Add("-2146697960", GetString("WebBrowser.Errors.INET_E_CODE_DOWNLOAD_DECLINED"));
			errors.Add("-2146696704", GetString("WebBrowser.Errors.INET_E_RESULT_DISPATCHED"));
			errors.Add("-2146696448", GetString("WebBrowser.Errors.INET_E_CANNOT_REPLACE_SFP_FILE "));
		}

		/// <summary>
		/// Matching is done on text, so the int 404 and the string "404" both find the same entry.
		/// A null errorCode throws NullReferenceException from ToString.
		/// </summary>
		public static string GetErrorDescription(object errorCode)
		{
			if (errors == null)
				LoadErrors();
			string code = errorCode.ToString();
			// An unknown code gives an empty string rather than null or an exception, so callers
			// can show the result directly.
			return errors.ContainsKey(code)?errors[code].ToString():"";
		}
	}
}
