/*
 * A wizard page where the user picks a data collector and chooses its account: either the default
 * data account of the collector's server, or a user picked from the directory plus a password and
 * its confirmation. The host fills the drop-down through Collectors. It may set SelectedCollector
 * to lock the page to a single collector, which is then shown as read-only text. IsEditJob must be
 * set before Password, so that loading a stored password is not counted as a change. Both radio
 * buttons share one handler that enables the credential panel and falls back to a specified
 * account when no default account is available.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.DirectoryServices;
using System.Windows.Forms;

using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting;
using Quest.SharePoint.Reporting.UI.Controls;

namespace Quest.SharePoint.Reporting.UI.Pages
{
	public class DataCollector : Quest.WizardProcess.WizardApplication.Windows.UI.DataEditorBase, Quest.SharePoint.Reporting.UI.Pages.IDataCollector
	{
		private System.Windows.Forms.TextBox txtUserName;
		private System.Windows.Forms.TextBox txtDomain;
		private System.Windows.Forms.TextBox txtConfirm;
		private System.Windows.Forms.TextBox txtPassword;
		private System.Windows.Forms.RadioButton rbDefault;
		private System.Windows.Forms.RadioButton rbSpecified;
		private System.Windows.Forms.Panel pnlCreds;
		private System.Windows.Forms.ComboBox cbCollectors;
		private System.Windows.Forms.Label lblDataCollector;
		private System.Windows.Forms.Label lblUser;
		private System.Windows.Forms.Label lblPassword;
		private System.Windows.Forms.Label lblConfirm;
		private System.Windows.Forms.Label lblDomain;
		private Button btnBrowse;
		private TextBox txtCollector;

		
		/// <summary>
		/// Set by the browse button, and by the Password setter outside edit mode; read through
		/// Changed.
		/// </summary>
		private bool m_bChanged = false;
		/// <summary>
		/// When true, assigning Password leaves m_bChanged untouched.
		/// </summary>
		private bool m_isEditJob = false;
		/// <summary>
		/// Holds the collector server's data account name, read when the default option is checked.
		/// </summary>
		private string m_usr = null;
		private string m_pwd = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public DataCollector()
			: base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			BannerCaption = Language.GetString("RPS_WIZ_CAP_DATACOLLECTOR_FREE");
			BannerText = Language.GetString("RPS_WIZ_DESCR_DATACOLLECTOR_FREE");
			this.lblDataCollector.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLDC");
			this.rbDefault.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLDEFAULT");
			this.rbSpecified.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLSELECTED");
			this.lblUser.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLUSER");
			this.lblPassword.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLPASSWORD");
			this.lblConfirm.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLCONFIRM");
			this.lblDomain.Text = Language.GetString("RPS_WIZ_DESCR_DC_LBLDOMAIN");
			// InitializeComponent checks rbDefault, so the credential panel starts disabled.
			this.pnlCreds.Enabled = this.rbSpecified.Checked;

			// The domain is hidden but still filled by the browse button and returned by Domain.
			this.lblDomain.Visible = false;
			this.txtDomain.Visible = false;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quest.SharePoint.Reporting.UI.Pages.DataCollector));
			this.lblDataCollector = new System.Windows.Forms.Label();
			this.txtUserName = new System.Windows.Forms.TextBox();
			this.cbCollectors = new System.Windows.Forms.ComboBox();
			this.rbDefault = new System.Windows.Forms.RadioButton();
			this.rbSpecified = new System.Windows.Forms.RadioButton();
			this.txtDomain = new System.Windows.Forms.TextBox();
			this.txtConfirm = new System.Windows.Forms.TextBox();
			this.txtPassword = new System.Windows.Forms.TextBox();
			this.lblUser = new System.Windows.Forms.Label();
			this.lblDomain = new System.Windows.Forms.Label();
			this.lblPassword = new System.Windows.Forms.Label();
			this.lblConfirm = new System.Windows.Forms.Label();
			this.pnlCreds = new System.Windows.Forms.Panel();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.txtCollector = new System.Windows.Forms.TextBox();
			this.pnlCreds.SuspendLayout();
			this.SuspendLayout();

			resources.ApplyResources(lblDataCollector, "lblDataCollector");
			lblDataCollector.FlatStyle = FlatStyle.System;
			lblDataCollector.Name = "lblDataCollector";

			resources.ApplyResources(txtUserName, "txtUserName");
			txtUserName.Name = "txtUserName";
			txtUserName.ReadOnly = true;

			resources.ApplyResources(cbCollectors, "cbCollectors");
			cbCollectors.DropDownStyle = ComboBoxStyle.DropDownList;
			cbCollectors.Name = "cbCollectors";

			resources.ApplyResources(rbDefault, "rbDefault");
			rbDefault.Checked = true;
			rbDefault.Name = "rbDefault";
			rbDefault.TabStop = true;
			rbDefault.CheckedChanged += new System.EventHandler(this.rbDefault_CheckedChanged);

			resources.ApplyResources(rbSpecified, "rbSpecified");
			rbSpecified.Name = "rbSpecified";
			rbSpecified.CheckedChanged +=new EventHandler(this.rbDefault_CheckedChanged);

			resources.ApplyResources(txtDomain, "txtDomain");
			txtDomain.Name = "txtDomain";
			txtDomain.ReadOnly = true;

			resources.ApplyResources(txtConfirm, "txtConfirm");
			txtConfirm.Name = "txtConfirm";

			resources.ApplyResources(txtPassword, "txtPassword");
			txtPassword.Name = "txtPassword";

			resources.ApplyResources(lblUser, "lblUser");
			lblUser.FlatStyle = FlatStyle.System;
			lblUser.Name = "lblUser";

			resources.ApplyResources(lblDomain, "lblDomain");
			lblDomain.FlatStyle = FlatStyle.System;
			lblDomain.Name = "lblDomain";

			resources.ApplyResources(lblPassword, "lblPassword");
			lblPassword.FlatStyle = FlatStyle.System;
			lblPassword.Name = "lblPassword";

			resources.ApplyResources(lblConfirm, "lblConfirm");
			lblConfirm.FlatStyle = FlatStyle.System;
			lblConfirm.Name = "lblConfirm";

			resources.ApplyResources(pnlCreds, "pnlCreds");
			pnlCreds.Controls.Add(this.btnBrowse);
			pnlCreds.Controls.Add(this.lblUser);
			pnlCreds.Controls.Add(this.lblDomain);
			pnlCreds.Controls.Add(this.txtUserName);
			pnlCreds.Controls.Add(this.lblPassword);
			pnlCreds.Controls.Add(this.txtDomain);
			pnlCreds.Controls.Add(this.txtPassword);
			pnlCreds.Controls.Add(this.txtConfirm);
			pnlCreds.Controls.Add(this.lblConfirm);
			pnlCreds.Name = "pnlCreds";

			resources.ApplyResources(this.btnBrowse, "btnBrowse");
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);

			resources.ApplyResources(txtCollector, "txtCollector");
			txtCollector.Name = "txtCollector";
			txtCollector.ReadOnly = true;

			resources.ApplyResources(this, "$this");

			this.Controls.Add(this.pnlCreds);
			this.Controls.Add(this.rbSpecified);
			this.Controls.Add(this.rbDefault);
			this.Controls.Add(this.lblDataCollector);
			this.Controls.Add(this.cbCollectors);
			this.Controls.Add(this.txtCollector);
			this.Name = "DataCollector";
			this.pnlCreds.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Both radio buttons use this handler, so one switch raises it twice. Checks run only when
		/// the default option ends up checked. If no collector is selected, or its server has no
		/// data account, a warning is shown and the specified option is checked, which raises the
		/// handler again with the default unchecked.
		/// </summary>
		private void rbDefault_CheckedChanged(object sender, EventArgs e)
		{            
			this.pnlCreds.Enabled = rbSpecified.Checked;
			if (rbDefault.Checked)
			{
				if (SelectedCollector != null)
				{
					// The default account is the data account of the collector's server, as in
					// UseDefaultAccount.
					this.m_usr = SelectedCollector.Server.DataServerUserName;
				}
				if (SelectedCollector == null)
				{
					MessageBox.Show(Language.GetString("err_Invalid_collector_account"), this.BannerCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					rbSpecified.Checked = true;
				}
				else if ((this.m_usr == null) || (this.m_usr.Length == 0))
				{
					MessageBox.Show(Language.GetString("err_Empty_collector_account"), this.BannerCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					rbSpecified.Checked = true;
				}
			}
		}

		/// <summary>
		/// Asking for the default with a selected collector whose server has an empty data account
		/// checks the specified option silently. With no collector selected it checks the default,
		/// so the handler warns and switches back.
		/// </summary>
		public bool UseDefaultAccount
		{
			get { return this.rbDefault.Checked; }
			set
			{
				if (value)
				{
					if ((SelectedCollector != null) && (SelectedCollector.Server.DataServerUserName == null || SelectedCollector.Server.DataServerUserName.Length == 0))
					{
						rbSpecified.Checked = true;
					}
					else
					{
						rbDefault.Checked = true;
					}
				}
				else
				{
					rbSpecified.Checked = true;
				}
			}
		}

		public string UserName
		{
			// The user name and domain are trimmed, but the password is returned as typed.
			get	{ return this.txtUserName.Text.Trim(); }
			set	{ this.txtUserName.Text = value; }
		}

		public string Password
		{
			get	{ return this.txtPassword.Text; }
			set 
			{
				if ( ! m_isEditJob )
				{
					this.m_bChanged = true;
				}
				// Writing both boxes keeps PasswordConfirmed true after a programmatic set.
				this.txtPassword.Text = value;
				this.txtConfirm.Text = value;
			}
		}
		
		public string Domain
		{
			get	{ return this.txtDomain.Text.Trim(); }
			set	{ this.txtDomain.Text = value; }
		}

		public bool PasswordConfirmed
		{
			get	{ return this.txtPassword.Text == this.txtConfirm.Text; }
		}

		/// <summary>
		/// Items are ListBoxItem objects carrying the collector in Tag, as added by the Collectors
		/// setter; returns null when nothing is selected.
		/// </summary>
		public ICollector SelectedCollector
		{
			get
			{
				ICollector collector = null;
				if (cbCollectors.SelectedItem != null)
					collector = (ICollector)((ListBoxItem)cbCollectors.SelectedItem).Tag;

				return collector;
			}

			// Items are matched by ID. A null value is ignored. Any other value hides the
			// drop-down and shows its name as read-only text, even if no item matched.
			set
			{
				if (value != null)
				{
					foreach (ListBoxItem itemColl in cbCollectors.Items)
					{
						if (((ICollector)itemColl.Tag).ID == value.ID)
						{
							this.cbCollectors.SelectedItem = itemColl;
							this.cbCollectors.Enabled = false;
							break;
						}
					}
					cbCollectors.Visible = false;
					txtCollector.Visible = true;
					txtCollector.Text = value.Name;
				}
			}
		}

		public bool Connect
		{
			// Builds a UNC-style name, so server "srv01" becomes "\\srv01".
			get { return SchedulingTaskHelper.Connect(@"\\" + SelectedCollector.Server.ServerName); }
		}

		/// <summary>
		/// Write-only. It appends to any existing items rather than replacing them, and selects the
		/// first item when there is at least one.
		/// </summary>
		public Collectors Collectors
		{
			set 
			{
				if (value != null)
				{
					ListBoxItem item = null;
					foreach (Collector col in value)
					{
						item = new ListBoxItem(col.Name);
						item.Tag = col;
						cbCollectors.Items.Add(item);
					}

					if (cbCollectors.Items.Count > 0)
						cbCollectors.SelectedIndex = 0;
				}
			}
		}

		public bool Changed
		{
			get { return m_bChanged; }
		}

		public bool IsEditJob
		{
			set { m_isEditJob = value; }
		}

		private void btnBrowse_Click(object sender, EventArgs e)
		{
			// Set before the dialog opens, so a cancelled browse still marks the page changed.
			this.m_bChanged = true;
			using( DsObjectPicker picker = new DsObjectPicker() )
			{
				bool result = false;

				try
				{
					picker.UplevelFilter = UplevelFilter.User;
					picker.Options = Options.NONE;
					// Adds the global catalog to whatever scope the picker already has.
					picker.ScopeType |= ScopeType.GLOBAL_CATALOG;
					picker.ReturnFormat = ReturnFormat.DIRECT_BIND_FAST_ATTRIBUTE;

					result = picker.InvodeDialog( this.Handle );
				}
				catch( Exception exc )
				{
					throw new Exception(Language.GetString("ERR_RUN_DS_OBJECT_PICKER_DIALOG"), exc);
				}

				if( result )
				{
					try
					{
						Cursor.Current = Cursors.WaitCursor;
						// Cleared first, so a failed lookup leaves both fields empty.
						this.txtUserName.Text = string.Empty;
						this.txtDomain.Text = string.Empty;
						//only one object has been selected - pick the first
						if( picker.ReturnValues != null && picker.ReturnValues.Length > 0 )
						{
							// Only the first returned object is used.
							using( DirectoryEntry de = new DirectoryEntry( picker.ReturnValues[0] ) )
							{
                                string upn = string.Empty;
                                try
                                {
                                    // If the attribute has no value, ToString throws and the name
                                    // is built from cn and distinguishedName instead.
                                    upn = de.Properties["userPrincipalName"].Value.ToString();
                                }
                                catch
                                { 
                                    upn = ADHelper.GetPrincipalName(de.Properties["cn"].Value.ToString(), de.Properties["distinguishedName"].Value.ToString());
                                }

                                string acc = string.Empty;
                                acc = AccountHelper.GetAccount(upn);
								this.txtUserName.Text = acc.Split('\\')[1];
                                this.txtDomain.Text = acc.Split('\\')[0];
							}
						}
					}
					catch( Exception ex )
					{
						throw new Exception(Language.GetString("ERR_RESOLVE_ACCOUNT"), ex);
					}
					finally
					{
						// The cursor is restored whether the lookup succeeded or threw.
						Cursor.Current = Cursors.Default;
					}
				}
			}
		}
	}
}
