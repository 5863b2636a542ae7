/*
 * Base for the wizard pages, adding localized string lookup through PinaColada.Utils.Language.
 */
using System.Windows.Forms;
using Quest.WizardProcess.WizardApplication.Windows.UI;


namespace Quest.SharePoint.Reporting.UI.Pages
{
    public class WizardPageBase : DataEditorBase
    {

        #region Constructors and Destructors

        public WizardPageBase()
        {
        }

        #endregion Constructors and Destructors

        protected string GetString(string val)
        {
            return PinaColada.Utils.Language.GetString(val, null);
        }

        /// <summary>
        /// Looks up the text for formatVal and fills its placeholders from args with string.Format.
        /// </summary>
        protected string GetString(string formatVal, params object[] args)
        {
            return string.Format(PinaColada.Utils.Language.GetString(formatVal, null), args);
        }
    }
}
