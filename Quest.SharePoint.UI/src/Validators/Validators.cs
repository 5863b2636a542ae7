/*
 * Two wizard rules, each returning a ValidationMessage for the first problem found. Each returns
 * null when the page passes or does not implement the interface the rule checks.
 */
using System;
using Quest.PinaColada.Utils;
using Quest.SharePoint.UI.Pages;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI.Validators
{
	/// <summary>
	/// The search needs a scope and at least one port, each a port number.
	/// </summary>
	public class DiscoveryOptionsValidator : ValidationRuleBase
	{
		public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
		{
			IDiscoveryOptions options = ctl as IDiscoveryOptions;
			if (options == null)
			{
				return null;
			}
			string caption = Language.GetString("DSC_BANNER_CAP_OPTIONS");
			// Commas are removed before trimming, so a scope of ' , ,' counts as empty.
			if (options.DiscoveryScope == null || options.DiscoveryScope.Replace(",", string.Empty).Trim().Length == 0)
			{
				return new ValidationMessage(caption, Language.GetString("ERR_EMPTY_SCOPE"));
			}
			if (options.Ports == null || options.Ports.Count == 0)
			{
				return new ValidationMessage(caption, Language.GetString("ERR_NO_PORTS"));
			}
			// Ports are read as strings. The first one that is not a number, or is outside 1 to
			// 65535, stops the loop.
			foreach (string port in options.Ports)
			{
				int number;
				if (!int.TryParse(port, out number) || number < 1 || number > 65535)
				{
					return new ValidationMessage(caption, Language.GetString("ERR_INVALID_PORT"));
				}
			}
			return null;
		}
	}

	/// <summary>
	/// A given account needs its password confirmed.
	/// </summary>
	public class PasswordConfirmValidator : ValidationRuleBase
	{
		public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
		{
			IDiscoverySecurity security = ctl as IDiscoverySecurity;
			// Using the current account needs no password, so only a given account is checked.
			if (security == null || security.UseCurrentCredentilas || security.PasswordConfirmed)
			{
				return null;
			}
			return new ValidationMessage(Language.GetString("DSC_BANNER_CAP_SECURITY"), Language.GetString("COMMON_INCORRECT_PASSWORD"));
		}
	}
}
