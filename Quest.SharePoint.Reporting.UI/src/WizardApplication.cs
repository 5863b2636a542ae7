/*
 * WizardApplication is the application object that UIManager.RunGatheringJobWizard creates for the
 * job wizard. That method calls ConstructWizard with a WizardFactory and the caller's params
 * object, then calls ShowWizard with the parent window handle, so construction must happen before
 * showing. Everything is delegated to ApplicationBase.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting.UI.Pages;
using Quest.SharePoint.Reporting.UI.Validators;
using Quest.WizardProcess.WizardApplication;
using Quest.WizardProcess.WizardApplication.Windows.UI;
using Button=Quest.WizardProcess.WizardApplication.Windows.UI.Button;
using ListView=Quest.WizardProcess.WizardApplication.Windows.UI.ListView;
using TextBox=Quest.WizardProcess.WizardApplication.Windows.UI.TextBox;
using List=Quest.WizardProcess.WizardApplication.Windows.UI.List;
using RadioButton=Quest.WizardProcess.WizardApplication.Windows.UI.RadioButton;

namespace Quest.SharePoint.Reporting.UI
{
    /// <summary>
    /// Reports Application class
    /// </summary>
    public class WizardApplication : ApplicationBase
    {
        /// <summary>
        /// Creates an instance of the application
        /// </summary>
        public WizardApplication()
        {}
        
        /// <summary>
        /// Construct wizard
        /// </summary>
        /// <param name="f">object factory</param>
        /// <param name="data">Additional data</param>
        public override void ConstructWizard(FactoryBase f, object data)
        {
            // The factory and data go to the base unchanged.
            base.ConstructWizard(f, data);
        }
    }
}
