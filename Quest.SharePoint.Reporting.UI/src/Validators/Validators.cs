/*
 * Defines four wizard page validation rules, each overriding GetValidationMessage from
 * ValidationRuleBase. Each rule casts the editor control to the page interface it expects and
 * returns null when the control is some other kind, so it can be attached to any page without
 * harm. Checks run in a fixed order and return at the first failure, so a call yields at most one
 * ValidationMessage. Every message uses the RPS_WIZ_CAP_DATACOLLECTOR caption with a localized
 * text key, and null means the page passed.
 */
using System.Windows.Forms;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting.UI.Pages;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.Reporting.UI.Validators
{
    /// <summary>
    /// Checks the collector page in this order: a collector is selected, it can be connected to,
    /// and, when the default account is not used, a user name and domain are filled in.
    /// </summary>
    class DataCollectorValidator : ValidationRuleBase
    {
        public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
        {
            ValidationMessage valMsg = null;

            IDataCollector collector = ctl as IDataCollector;
            if (collector == null)
                return null;

            if (collector.SelectedCollector == null)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.SelectCollector", null));
                return valMsg;
            }

            // The wait cursor stays on while the Connect property is read, because reading it
            // tries to reach the selected collector.
            Cursor.Current = Cursors.WaitCursor;
            if (!collector.Connect)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.CannotConnectToCollector", null));
                return valMsg;
            }
            Cursor.Current = Cursors.Default;

            // Explicit credentials are checked only when the default account is off; an empty user
            // name or an empty domain alone is enough to fail.
            if (!collector.UseDefaultAccount)
            {
                if (collector.UserName.Length == 0 || collector.Domain.Length == 0)
                {
                    valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.CredsNotDefined", null));
                    return valMsg;
                }
            }

            return null;
        }
    }
    /// <summary>
    /// Checks the job page in this order: empty name, duplicate name, invalid characters, name
    /// length, then description length. Only the first failure is reported, so an empty name with
    /// an overlong description gives JobNameEmpty.
    /// </summary>
    class JobNameValidator : ValidationRuleBase
    {
        public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
        {
            ValidationMessage valMsg = null;

            IJobInfo job = ctl as IJobInfo;
            if (job == null)
                return null;

            if (job.Name.Length == 0)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.JobNameEmpty", null));
                return valMsg;
            }

            if (job.JobNameExist)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.JobNameExist", null));
                return valMsg;
            }

            if (job.NotValidJobName)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.JobNameWrong", null));
                return valMsg;
            }

            if (!job.ValidJobNameLenght)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.JobNameLenghtWrong", null));
                return valMsg;
            }

            if (!job.ValidDescriptionLenght)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.JobDescriptionLenghtWrong", null));
                return valMsg;
            }

            return null;
        }
    }
    /// <summary>
    /// Checks only the password confirmation, and only when the default account is not used.
    /// </summary>
    class PasswordConfirmValidator : ValidationRuleBase
    {
        public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
        {
            ValidationMessage valMsg = null;

            IDataCollector collector = ctl as IDataCollector;
            if (collector == null)
                return null;

            if (!collector.UseDefaultAccount)
            {
                if (!collector.PasswordConfirmed)
                {
                    valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.WrongPassword", null));
                    return valMsg;
                }
            }

            return null;
        }

    }
    /// <summary>
    /// Leaves the whole decision to the page's IsValid, and reports ChooseServers when it is false.
    /// </summary>
    class SharePointsValidator : ValidationRuleBase
    {
        public override ValidationMessage GetValidationMessage(DataEditorBase ctl)
        {
            ValidationMessage valMsg = null;

            IChooseSourceSharepoint sources = ctl as IChooseSourceSharepoint;
            if (sources == null)
                return null;

            if (!sources.IsValid)
            {
                valMsg = new ValidationMessage(Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR", null), Language.GetString("Wizard.GJ.ChooseServers", null));
                return valMsg;
            }

            return null;
        }

    }
}
