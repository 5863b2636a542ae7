using System;
using System.Collections;
using System.Windows.Forms;
using Quest.PinaColada;
using Quest.PinaColada.Utils;
using Quest.SharePoint.UI.Controls;
using Quest.WizardProcess.WizardApplication;
using Quest.SharePoint.Core;
using Quest.PinaColada.ConfigurationStorage;

namespace Quest.SharePoint.UI
{
    /// <summary>
    /// Provides the methods to access and control the UI
    /// </summary>
    /// <threadsafety static="false" instance="false" />
    public class UIManager
    {
        #region Private Members

        private ILogger m_Logger = Logger.Instances("Quest.SharePoint.Reporting.UI");

        #endregion

        #region Contructors

        /// <overloads>Initializes a new instance of the <see cref="UIManager" /> class.</overloads>
        /// <summary>
        /// Constructs this object.
        /// </summary>
        public UIManager()
        {
            // Nothing to do. 
            // But creating a constructor using the default logger would cause explicit
            // dependancies to a particular logger.
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Opens a dialog with multiple-select lists.
        /// </summary>
        /// <param name="dlgCaption">A <see cref="System.String" /> representing the dialog caption.</param>
        /// <param name="txtCaption">A <see cref="System.String" /> representing the list caption.</param>
        /// <param name="dataSource">A data source for the list box.</param>
        /// <returns>A <see cref="System.Collections.ArrayList" /> representing the sending results.</returns>
        public ArrayList RunMultiSelectListDialog(String dlgCaption, String txtCaption, object dataSource)
        {
            // The dlgCaption and txtCaption parameters are not applied to the dialog.
            MultiSelectListDialog datasourceDialog = new MultiSelectListDialog();
            datasourceDialog.DataSource = dataSource;
            datasourceDialog.ShowDialog();
            return datasourceDialog.SelectedCFIDs;
        }

        /// <summary>
        /// Both arguments are written back only when the user presses OK. On an exception the error
        /// is reported and logged, and false is returned with the arguments unchanged.
        /// </summary>
        public bool GetUserCredentials(ref StorageConnectionInfo info, ref bool useForAgent)
        {
            bool res = false;
            try
            {
                UserCreds dialog = new UserCreds();
                dialog.ConnectionInfo = info;
                dialog.UseForAgent = useForAgent;

                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    info = dialog.ConnectionInfo;
                    useForAgent = dialog.UseForAgent;
                    res = true;
                }
            }
            catch (Exception e)
            {
                UIException uiException = new UIException(
                    Language.GetString("ERR_RUN_USER_CREDS"),
                    e);

                ExceptionHandler.HandleException(uiException);
                m_Logger.LogError(uiException, SeverityEnum.ERROR, true);
            }

            return res;
        }

        /// <summary>
        /// spsi must actually be a Server, because every access casts it. Returns true only on OK,
        /// after the changes are copied back.
        /// </summary>
        public bool ShowVirtualServerPropertiesDialog(SPServerInfo spsi)
        {
            bool res = false;

            VSProperties dialog = new VSProperties();
            dialog.Caption = ((Server)spsi).Alias + Language.GetString("ESPSnap.VSProperties.Caption");
            dialog.UseCurrentCredentilas = ((Server)spsi).DataServerUseCurrentCredentials;
            dialog.Port = ((Server)spsi).Port.ToString();
            dialog.UseSSL = ((Server)spsi).NeedEncryption;

            // Stored name and password are preloaded only when current credentials are off, so the
            // dialog opens with empty fields otherwise.
            if (!((Server)spsi).DataServerUseCurrentCredentials)
            {
                dialog.UserName = ((Server)spsi).DataServerUserName;
                dialog.Password = ((Server)spsi).DataServerUserPsw;
            }

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                res = true;
                ((Server)spsi).DataServerUseCurrentCredentials = dialog.UseCurrentCredentilas;
                ((Server)spsi).Port = int.Parse(dialog.Port);
                ((Server)spsi).NeedEncryption = dialog.UseSSL;

                // When current credentials are chosen, the stored user name and password are left
                // as they were, not cleared.
                if (!dialog.UseCurrentCredentilas)
                {
                    ((Server)spsi).DataServerUserName = dialog.UserName;
                    ((Server)spsi).DataServerUserPsw = dialog.Password;
                }
            }

            return res;
        }

        /// <summary>
        /// Opens the dialog with a Textbox to input single text.
        /// </summary>
        /// <param name="dlgCaption">A <see cref="System.String" /> representing the dialog caption.</param>
        /// <param name="txtCaption">A <see cref="System.String" /> representing the Textbox caption.</param>
        /// <param name="userText">A <see cref="System.String" /> representing the input as text.</param>
        /// <param name="validator">A <see cref="ISingleStringValidator"/> that is used to validate userText.</param>
        /// <returns>true if the dialog end with DialogResult.OK.</returns>
        public bool RunSingleStringDialog(String dlgCaption, String txtCaption, ref String userText, ISingleStringValidator validator)
        {
            bool result = false;
            SingleStringDialog dlg = new SingleStringDialog();
            
            dlg.Text =  dlgCaption;
            dlg.TextboxName = txtCaption;
            dlg.UserText = userText;
            dlg.Validator = validator;

            // userText is overwritten only on OK, so cancelling keeps the caller's original value.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                userText = dlg.UserText;
                result = true;
            }

            return result;
        }


        /// <summary>
        /// Runs the Servers Discovery Wizard.
        /// </summary>
        /// <param name="HWND">Descriptor of window for dialog parent</param>
        /// <param name="data">The initial data bound to the wizard.</param>
        /// <returns>True if the wizard completes successfully.</returns>
        public bool RunServersDiscoveryWizard(int HWND, object data)
        {
            // Any failure while building or showing the wizard is reported and logged, and the
            // method returns false rather than throwing.
            bool res = false;

            try
            {
                FactoryBase wFactory = new WizardFactory();
                WizardApplication wizard = new WizardApplication();
                wizard.ConstructWizard(wFactory, data);
                res = wizard.ShowWizard(HWND);
            }
            catch (Exception e)
            {
                UIException uiException = new UIException(
                    Language.GetString("ERR_RUN_DISCOVERY_WIZARD"),
                    e);

                ExceptionHandler.HandleException(uiException);
                m_Logger.LogError(uiException, SeverityEnum.ERROR, true);
            }

            return res;
        }
        #endregion
    }

    /// <summary>
    /// A WizardApplication extends the ApplicationBase class.
    /// </summary>
    public class WizardApplication : ApplicationBase
    {

        /// <summary>
        /// constructor. Constructs the WizardApplication
        /// </summary>
        public WizardApplication()
        {
        }

        /// <summary>
        /// This method constructs the wizard.  It is recommended to create the necessary FactoryBase,
        /// and DataBase objects in caller methods and then passing them onto this method.  
        /// </summary>
        public override void ConstructWizard(FactoryBase f, object data)
        {
            base.ConstructWizard(f, data);
        }

    }

    public class WizardApplicationData : DataBase
    {
        public WizardApplicationData() : base()
        {

        }

        public WizardApplicationData(object data) : base(data)
        {

        }
    }


}
