/*
 * Wraps one SPSearchResult with flat properties for the server name, the failure description and
 * the credential text, reading the wrapped result on each call rather than copying it; setting
 * Ignore writes straight back to it.
 */
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI
{
	internal class SPSearchResultFailureAdapter
	{
		#region Private Members

		SPSearchResult	m_SPSearchResult;

		#endregion

		#region Contructor

		public SPSearchResultFailureAdapter(SPSearchResult spSearchResult)
		{
			m_SPSearchResult = spSearchResult;
		}

		#endregion

		#region Properties

		public SPSearchResult SPSearchResult
		{
			get
			{
				return m_SPSearchResult;
			}
		}

		public string Server
		{
			get
			{
				return((Server)m_SPSearchResult.SPServerInfo).ServerName;
			}
		}

		public string FailureReson
		{
			get
			{
				return m_SPSearchResult.ResultDescription;
			}
		}

		public string Credentials
		{
			get
			{
				// Returns the localized current-credentials message when the server uses current
				// credentials, otherwise the stored user name.
				return 
					((Server)m_SPSearchResult.SPServerInfo).DataServerUseCurrentCredentials ?
						Quest.PinaColada.Utils.Language.GetString("MSG_CURRENT_CREDS") :
						((Server)m_SPSearchResult.SPServerInfo).DataServerUserName;

			}
		}

		public bool Ignore
		{
			get
			{
				return m_SPSearchResult.Ignore;
			}
			set
			{
				m_SPSearchResult.Ignore = value;
			}
		}

		#endregion
	}
}
