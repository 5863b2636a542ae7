/*
 * Defines the values a credentials dialog exposes: a flag named Ignore, whether to use the current
 * account, and the user name, password, confirmation and host name.
 */
namespace Quest.SharePoint.UI.Controls
{
	public interface ICredentialsDialog
	{
        bool Ignore 
        {
            get; 
            set; 
        }
		bool UseCurrentCredentials 
		{
			get; 
			set; 
		}
		string UserName 
		{
			get; 
			set; 
		}
        string Password
        {
            get;
            set;
        }
        string PasswordConfirm
        {
            get;
            set;
        }

        string AccessHostName 
		{
			get; 
			set; 
		}
	}
}
