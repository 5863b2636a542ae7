/*
 * Implements a modal dialog for editing a statistics database descriptor, mostly its automatic
 * purge schedule. The caller assigns DBInfo, which copies the descriptor into the controls. On OK,
 * the Closing handler writes the maintenance values back into that same object. The browse handler
 * runs an external SQL configuration wizard, stores the chosen server, database and credentials,
 * then runs a setup script against the new database on a worker thread. The worker reports failure
 * through a shared exception field, which the completion callback reads on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Drawing;
using System.Windows.Forms;


namespace Quest.SharePoint.Reporting.UI.Controls
{ 
    public class StatsDBPropsDialog : System.Windows.Forms.Form, Quest.SharePoint.Reporting.UI.Controls.IStatsDBPropsDialog
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabGeneral;
		private System.Windows.Forms.Label lblDB;
		private System.Windows.Forms.Label lblSize;
		private System.Windows.Forms.Label lblServer;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Label lblServerCap;
		private System.Windows.Forms.Label lblDBCap;
		private System.Windows.Forms.Label lblSizeCap;
		private System.Windows.Forms.TabPage tabMaintenance;
		private System.Windows.Forms.NumericUpDown udPeriodValue;
		private System.Windows.Forms.ComboBox cbPeriod;
        /// <summary>
        /// Null until DBInfo is assigned; browsing, building the connection string and closing with
        /// OK all dereference it, so DBInfo must be set before the dialog is shown.
        /// </summary>
        private Quest.SharePoint.Reporting.StatisticDbInfo m_dbInfo;
		/// <summary>
		/// Written by CreateDB on the worker thread and read by CreatingDBStoped once the worker
		/// finishes; it is cleared at the start of each run.
		/// </summary>
		private System.Exception m_Exception;


		private System.Windows.Forms.CheckBox chkAutoPurge;
		private System.Windows.Forms.ComboBox cbCleanup;
		private System.Windows.Forms.NumericUpDown udClenaupValue;
		private System.Windows.Forms.Label lblPurgeStatOlderThan;
		private System.Windows.Forms.Label lblRunCleanupEvery;
		private System.Windows.Forms.Button btnPurge;
 		private System.Windows.Forms.Label lblDecription;
		private System.ComponentModel.Container components = null;

		#region Properties
        /// <summary>
        /// The setter fills the controls from the descriptor and keeps the same object, so later
        /// edits land in the caller's instance. Assigning null installs a fresh descriptor with
        /// defaults: Months and 6 for the purge age, Weeks and 2 for the cleanup interval.
        /// </summary>
        public Quest.SharePoint.Reporting.StatisticDbInfo DBInfo
		{
			get 
			{
				return m_dbInfo; 
			}
			set 
			{
				if ( value == null )
				{
                    m_dbInfo = new StatisticDbInfo();

					//Set period default values
					cbPeriod.SelectedIndex = 4;
					cbCleanup.SelectedIndex = 2;

					udPeriodValue.Value = 6;
					udClenaupValue.Value = 2;
				}
				else 
				{
					m_dbInfo = value;
					this.lblServer.Text  = m_dbInfo.DataHost;
					this.lblDB.Text = m_dbInfo.StoreName;

					//set auto purge check box
					this.chkAutoPurge.Checked = m_dbInfo.EnableAutoPurgingData;

					//set purge period
					decimal tmp = Convert.ToDecimal( m_dbInfo.PurgeDataOlderThanValue );
					// The numeric boxes accept 1 to 9999. A stored -1, which is what a disabled
					// purge saves, falls outside that range and shows 6 instead.
					if( tmp >= this.udPeriodValue.Minimum && tmp <= this.udPeriodValue.Maximum )
					{
						this.udPeriodValue.Value = tmp;
					}
					else
					{
						this.udPeriodValue.Value = 6;
					}
					tmp = Convert.ToDecimal( m_dbInfo.RunCleanupEveryValue );
					if( tmp >= this.udClenaupValue.Minimum && tmp <= this.udClenaupValue.Maximum )
					{
						this.udClenaupValue.Value = tmp;
					}
					else
					{
						this.udClenaupValue.Value = 2;
					}
					// The period combo index equals the enum value directly. A negative value
					// falls back to index 0.
					int sel = (m_dbInfo.PurgeDataOlderThanValueType == TimeInterval.Unknown) ? 4 : (int)m_dbInfo.PurgeDataOlderThanValueType;

					this.cbPeriod.SelectedIndex = sel > -1? sel : 0;
					// The cleanup combo has no Minutes entry, so its index is the enum value minus
					// one. For example, a stored value of 2 selects index 1 (Days), and Unknown is
					// treated as 3, which selects index 2 (Weeks).
					sel = (( m_dbInfo.RunCleanupEveryValueType == TimeInterval.Unknown) ? 3 : (int)m_dbInfo.RunCleanupEveryValueType) - 1;
					this.cbCleanup.SelectedIndex = sel > -1 ? sel : 0;
				}
				//enable(disable) purging options
				chkAutoPurge_CheckedChanged(null,null);
			}
		}

		/// <summary>
		/// Set only after the wizard returns success in btnBrowse_Click.
		/// </summary>
		private bool m_completed = false;
		public bool WizardCompleted
		{
			get{ return m_completed;}
		}

		#endregion

		#region Constructors, destructor 
		/// <summary>
		/// Item order in both combos must stay in step with the index-to-enum mapping used by
		/// DBInfo and the Closing handler.
		/// </summary>
		public StatsDBPropsDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			cbPeriod.Items.Add( GetString("StatsDBPropsDialog.Minutes") );
			cbPeriod.Items.Add( GetString("StatsDBPropsDialog.Hours") );
			cbPeriod.Items.Add( GetString("StatsDBPropsDialog.Days") );
			cbPeriod.Items.Add( GetString("StatsDBPropsDialog.Weeks") );
			cbPeriod.Items.Add( GetString("StatsDBPropsDialog.Months") );

			cbCleanup.Items.Add( GetString("StatsDBPropsDialog.Hours")  );
			cbCleanup.Items.Add( GetString("StatsDBPropsDialog.Days") );
			cbCleanup.Items.Add( GetString("StatsDBPropsDialog.Weeks") );

			//Resources
			this.Text = GetString("DLG_STATSDB_CAPTION");
			lblDBCap.Text = GetString("DLG_STATSDB_LBLDBCAP");
			lblServerCap.Text = GetString("DLG_STATSDB_LBLSERVERCAP");
			lblSizeCap.Text = GetString("DLG_STATSDB_LBLSIZECAP");
			btnBrowse.Text = GetString("DLG_STATSDB_BTNBROWSE");
			lblDecription.Text = GetString("DLG_STATSDB_LBLDESC");
            tabGeneral.Text = GetString("DLG_STATSDB_TABGENERAL");

			chkAutoPurge.Text = GetString("DLG_STATSDB_CHKAUTOPURGE");
			
			lblPurgeStatOlderThan.Text = GetString("DLG_STATSDB_LBLPURGESTATOLDER");
			lblRunCleanupEvery.Text = GetString("DLG_STATSDB_LBLRUNCLEANUP");
			btnPurge.Text = GetString("DLG_STATSDB_BTNPURGE");
			tabMaintenance.Text = GetString("DLG_STATSDB_TABMAINTENANCE");
			
			btnOK.Text = GetString("BTN_OK");
			btnCancel.Text = GetString("BTN_CANCEL");

			// The General page is detached, so only Maintenance is shown. Its labels are still
			// filled by code.
			this.tabControl1.TabPages.Remove( this.tabGeneral );
		}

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

		#endregion

		#region Designer generated code
		/// <summary>
		/// Most layout and text comes from the form's resource set. The two numeric boxes get their
		/// 1 to 9999 range here, which the DBInfo range checks rely on.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StatsDBPropsDialog));
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabGeneral = new System.Windows.Forms.TabPage();
			this.lblDB = new System.Windows.Forms.Label();
			this.lblSize = new System.Windows.Forms.Label();
			this.lblServer = new System.Windows.Forms.Label();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.lblServerCap = new System.Windows.Forms.Label();
			this.lblDBCap = new System.Windows.Forms.Label();
			this.lblSizeCap = new System.Windows.Forms.Label();
			this.tabMaintenance = new System.Windows.Forms.TabPage();
			this.cbCleanup = new System.Windows.Forms.ComboBox();
			this.udClenaupValue = new System.Windows.Forms.NumericUpDown();
			this.lblRunCleanupEvery = new System.Windows.Forms.Label();
			this.btnPurge = new System.Windows.Forms.Button();
			this.cbPeriod = new System.Windows.Forms.ComboBox();
			this.udPeriodValue = new System.Windows.Forms.NumericUpDown();
			this.lblPurgeStatOlderThan = new System.Windows.Forms.Label();
			this.chkAutoPurge = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblDecription = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabGeneral.SuspendLayout();
			this.tabMaintenance.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.udClenaupValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.udPeriodValue)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.AccessibleDescription = resources.GetString("tabControl1.AccessibleDescription");
			this.tabControl1.AccessibleName = resources.GetString("tabControl1.AccessibleName");
			this.tabControl1.Alignment = ((System.Windows.Forms.TabAlignment)(resources.GetObject("tabControl1.Alignment")));
			this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabControl1.Anchor")));
			this.tabControl1.Appearance = ((System.Windows.Forms.TabAppearance)(resources.GetObject("tabControl1.Appearance")));
			this.tabControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabControl1.BackgroundImage")));
			this.tabControl1.Controls.Add(this.tabGeneral);
			this.tabControl1.Controls.Add(this.tabMaintenance);
			this.tabControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabControl1.Dock")));
			this.tabControl1.Enabled = ((bool)(resources.GetObject("tabControl1.Enabled")));
			this.tabControl1.Font = ((System.Drawing.Font)(resources.GetObject("tabControl1.Font")));
			this.tabControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabControl1.ImeMode")));
			this.tabControl1.ItemSize = ((System.Drawing.Size)(resources.GetObject("tabControl1.ItemSize")));
			this.tabControl1.Location = ((System.Drawing.Point)(resources.GetObject("tabControl1.Location")));
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Padding = ((System.Drawing.Point)(resources.GetObject("tabControl1.Padding")));
			this.tabControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabControl1.RightToLeft")));
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.ShowToolTips = ((bool)(resources.GetObject("tabControl1.ShowToolTips")));
			this.tabControl1.Size = ((System.Drawing.Size)(resources.GetObject("tabControl1.Size")));
			this.tabControl1.TabIndex = ((int)(resources.GetObject("tabControl1.TabIndex")));
			this.tabControl1.Text = resources.GetString("tabControl1.Text");
			this.tabControl1.Visible = ((bool)(resources.GetObject("tabControl1.Visible")));
			// 
			// tabGeneral
			// 
			this.tabGeneral.AccessibleDescription = resources.GetString("tabGeneral.AccessibleDescription");
			this.tabGeneral.AccessibleName = resources.GetString("tabGeneral.AccessibleName");
			this.tabGeneral.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabGeneral.Anchor")));
			this.tabGeneral.AutoScroll = ((bool)(resources.GetObject("tabGeneral.AutoScroll")));
			this.tabGeneral.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabGeneral.AutoScrollMargin")));
			this.tabGeneral.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabGeneral.AutoScrollMinSize")));
			this.tabGeneral.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabGeneral.BackgroundImage")));
			this.tabGeneral.Controls.Add(this.lblDecription);
			this.tabGeneral.Controls.Add(this.lblDB);
			this.tabGeneral.Controls.Add(this.lblSize);
			this.tabGeneral.Controls.Add(this.lblServer);
			this.tabGeneral.Controls.Add(this.btnBrowse);
			this.tabGeneral.Controls.Add(this.lblServerCap);
			this.tabGeneral.Controls.Add(this.lblDBCap);
			this.tabGeneral.Controls.Add(this.lblSizeCap);
			this.tabGeneral.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabGeneral.Dock")));
			this.tabGeneral.Enabled = ((bool)(resources.GetObject("tabGeneral.Enabled")));
			this.tabGeneral.Font = ((System.Drawing.Font)(resources.GetObject("tabGeneral.Font")));
			this.tabGeneral.ImageIndex = ((int)(resources.GetObject("tabGeneral.ImageIndex")));
			this.tabGeneral.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabGeneral.ImeMode")));
			this.tabGeneral.Location = ((System.Drawing.Point)(resources.GetObject("tabGeneral.Location")));
			this.tabGeneral.Name = "tabGeneral";
			this.tabGeneral.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabGeneral.RightToLeft")));
			this.tabGeneral.Size = ((System.Drawing.Size)(resources.GetObject("tabGeneral.Size")));
			this.tabGeneral.TabIndex = ((int)(resources.GetObject("tabGeneral.TabIndex")));
			this.tabGeneral.Text = resources.GetString("tabGeneral.Text");
			this.tabGeneral.ToolTipText = resources.GetString("tabGeneral.ToolTipText");
			this.tabGeneral.Visible = ((bool)(resources.GetObject("tabGeneral.Visible")));
			// 
			// lblDB
			// 
			this.lblDB.AccessibleDescription = resources.GetString("lblDB.AccessibleDescription");
			this.lblDB.AccessibleName = resources.GetString("lblDB.AccessibleName");
			this.lblDB.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDB.Anchor")));
			this.lblDB.AutoSize = ((bool)(resources.GetObject("lblDB.AutoSize")));
			this.lblDB.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDB.Dock")));
			this.lblDB.Enabled = ((bool)(resources.GetObject("lblDB.Enabled")));
			this.lblDB.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDB.Font = ((System.Drawing.Font)(resources.GetObject("lblDB.Font")));
			this.lblDB.Image = ((System.Drawing.Image)(resources.GetObject("lblDB.Image")));
			this.lblDB.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDB.ImageAlign")));
			this.lblDB.ImageIndex = ((int)(resources.GetObject("lblDB.ImageIndex")));
			this.lblDB.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDB.ImeMode")));
			this.lblDB.Location = ((System.Drawing.Point)(resources.GetObject("lblDB.Location")));
			this.lblDB.Name = "lblDB";
			this.lblDB.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDB.RightToLeft")));
			this.lblDB.Size = ((System.Drawing.Size)(resources.GetObject("lblDB.Size")));
			this.lblDB.TabIndex = ((int)(resources.GetObject("lblDB.TabIndex")));
			this.lblDB.Text = resources.GetString("lblDB.Text");
			this.lblDB.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDB.TextAlign")));
			this.lblDB.Visible = ((bool)(resources.GetObject("lblDB.Visible")));
			// 
			// lblSize
			// 
			this.lblSize.AccessibleDescription = resources.GetString("lblSize.AccessibleDescription");
			this.lblSize.AccessibleName = resources.GetString("lblSize.AccessibleName");
			this.lblSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSize.Anchor")));
			this.lblSize.AutoSize = ((bool)(resources.GetObject("lblSize.AutoSize")));
			this.lblSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSize.Dock")));
			this.lblSize.Enabled = ((bool)(resources.GetObject("lblSize.Enabled")));
			this.lblSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSize.Font = ((System.Drawing.Font)(resources.GetObject("lblSize.Font")));
			this.lblSize.Image = ((System.Drawing.Image)(resources.GetObject("lblSize.Image")));
			this.lblSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSize.ImageAlign")));
			this.lblSize.ImageIndex = ((int)(resources.GetObject("lblSize.ImageIndex")));
			this.lblSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSize.ImeMode")));
			this.lblSize.Location = ((System.Drawing.Point)(resources.GetObject("lblSize.Location")));
			this.lblSize.Name = "lblSize";
			this.lblSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSize.RightToLeft")));
			this.lblSize.Size = ((System.Drawing.Size)(resources.GetObject("lblSize.Size")));
			this.lblSize.TabIndex = ((int)(resources.GetObject("lblSize.TabIndex")));
			this.lblSize.Text = resources.GetString("lblSize.Text");
			this.lblSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSize.TextAlign")));
			this.lblSize.Visible = ((bool)(resources.GetObject("lblSize.Visible")));
			// 
			// lblServer
			// 
			this.lblServer.AccessibleDescription = resources.GetString("lblServer.AccessibleDescription");
			this.lblServer.AccessibleName = resources.GetString("lblServer.AccessibleName");
			this.lblServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblServer.Anchor")));
			this.lblServer.AutoSize = ((bool)(resources.GetObject("lblServer.AutoSize")));
			this.lblServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblServer.Dock")));
			this.lblServer.Enabled = ((bool)(resources.GetObject("lblServer.Enabled")));
			this.lblServer.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblServer.Font = ((System.Drawing.Font)(resources.GetObject("lblServer.Font")));
			this.lblServer.Image = ((System.Drawing.Image)(resources.GetObject("lblServer.Image")));
			this.lblServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServer.ImageAlign")));
			this.lblServer.ImageIndex = ((int)(resources.GetObject("lblServer.ImageIndex")));
			this.lblServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblServer.ImeMode")));
			this.lblServer.Location = ((System.Drawing.Point)(resources.GetObject("lblServer.Location")));
			this.lblServer.Name = "lblServer";
			this.lblServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblServer.RightToLeft")));
			this.lblServer.Size = ((System.Drawing.Size)(resources.GetObject("lblServer.Size")));
			this.lblServer.TabIndex = ((int)(resources.GetObject("lblServer.TabIndex")));
			this.lblServer.Text = resources.GetString("lblServer.Text");
			this.lblServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServer.TextAlign")));
			this.lblServer.Visible = ((bool)(resources.GetObject("lblServer.Visible")));
			// 
			// btnBrowse
			// 
			this.btnBrowse.AccessibleDescription = resources.GetString("btnBrowse.AccessibleDescription");
			this.btnBrowse.AccessibleName = resources.GetString("btnBrowse.AccessibleName");
			this.btnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnBrowse.Anchor")));
			this.btnBrowse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnBrowse.BackgroundImage")));
			this.btnBrowse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnBrowse.Dock")));
			this.btnBrowse.Enabled = ((bool)(resources.GetObject("btnBrowse.Enabled")));
			this.btnBrowse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnBrowse.FlatStyle")));
			this.btnBrowse.Font = ((System.Drawing.Font)(resources.GetObject("btnBrowse.Font")));
			this.btnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("btnBrowse.Image")));
			this.btnBrowse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowse.ImageAlign")));
			this.btnBrowse.ImageIndex = ((int)(resources.GetObject("btnBrowse.ImageIndex")));
			this.btnBrowse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnBrowse.ImeMode")));
			this.btnBrowse.Location = ((System.Drawing.Point)(resources.GetObject("btnBrowse.Location")));
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnBrowse.RightToLeft")));
			this.btnBrowse.Size = ((System.Drawing.Size)(resources.GetObject("btnBrowse.Size")));
			this.btnBrowse.TabIndex = ((int)(resources.GetObject("btnBrowse.TabIndex")));
			this.btnBrowse.Text = resources.GetString("btnBrowse.Text");
			this.btnBrowse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnBrowse.TextAlign")));
			this.btnBrowse.Visible = ((bool)(resources.GetObject("btnBrowse.Visible")));
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// lblServerCap
			// 
			this.lblServerCap.AccessibleDescription = resources.GetString("lblServerCap.AccessibleDescription");
			this.lblServerCap.AccessibleName = resources.GetString("lblServerCap.AccessibleName");
			this.lblServerCap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblServerCap.Anchor")));
			this.lblServerCap.AutoSize = ((bool)(resources.GetObject("lblServerCap.AutoSize")));
			this.lblServerCap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblServerCap.Dock")));
			this.lblServerCap.Enabled = ((bool)(resources.GetObject("lblServerCap.Enabled")));
			this.lblServerCap.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblServerCap.Font = ((System.Drawing.Font)(resources.GetObject("lblServerCap.Font")));
			this.lblServerCap.Image = ((System.Drawing.Image)(resources.GetObject("lblServerCap.Image")));
			this.lblServerCap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServerCap.ImageAlign")));
			this.lblServerCap.ImageIndex = ((int)(resources.GetObject("lblServerCap.ImageIndex")));
			this.lblServerCap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblServerCap.ImeMode")));
			this.lblServerCap.Location = ((System.Drawing.Point)(resources.GetObject("lblServerCap.Location")));
			this.lblServerCap.Name = "lblServerCap";
			this.lblServerCap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblServerCap.RightToLeft")));
			this.lblServerCap.Size = ((System.Drawing.Size)(resources.GetObject("lblServerCap.Size")));
			this.lblServerCap.TabIndex = ((int)(resources.GetObject("lblServerCap.TabIndex")));
			this.lblServerCap.Text = resources.GetString("lblServerCap.Text");
			this.lblServerCap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblServerCap.TextAlign")));
			this.lblServerCap.Visible = ((bool)(resources.GetObject("lblServerCap.Visible")));
			// 
			// lblDBCap
			// 
			this.lblDBCap.AccessibleDescription = resources.GetString("lblDBCap.AccessibleDescription");
			this.lblDBCap.AccessibleName = resources.GetString("lblDBCap.AccessibleName");
			this.lblDBCap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDBCap.Anchor")));
			this.lblDBCap.AutoSize = ((bool)(resources.GetObject("lblDBCap.AutoSize")));
			this.lblDBCap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDBCap.Dock")));
			this.lblDBCap.Enabled = ((bool)(resources.GetObject("lblDBCap.Enabled")));
			this.lblDBCap.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDBCap.Font = ((System.Drawing.Font)(resources.GetObject("lblDBCap.Font")));
			this.lblDBCap.Image = ((System.Drawing.Image)(resources.GetObject("lblDBCap.Image")));
			this.lblDBCap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDBCap.ImageAlign")));
			this.lblDBCap.ImageIndex = ((int)(resources.GetObject("lblDBCap.ImageIndex")));
			this.lblDBCap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDBCap.ImeMode")));
			this.lblDBCap.Location = ((System.Drawing.Point)(resources.GetObject("lblDBCap.Location")));
			this.lblDBCap.Name = "lblDBCap";
			this.lblDBCap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDBCap.RightToLeft")));
			this.lblDBCap.Size = ((System.Drawing.Size)(resources.GetObject("lblDBCap.Size")));
			this.lblDBCap.TabIndex = ((int)(resources.GetObject("lblDBCap.TabIndex")));
			this.lblDBCap.Text = resources.GetString("lblDBCap.Text");
			this.lblDBCap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDBCap.TextAlign")));
			this.lblDBCap.Visible = ((bool)(resources.GetObject("lblDBCap.Visible")));
			// 
			// lblSizeCap
			// 
			this.lblSizeCap.AccessibleDescription = resources.GetString("lblSizeCap.AccessibleDescription");
			this.lblSizeCap.AccessibleName = resources.GetString("lblSizeCap.AccessibleName");
			this.lblSizeCap.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblSizeCap.Anchor")));
			this.lblSizeCap.AutoSize = ((bool)(resources.GetObject("lblSizeCap.AutoSize")));
			this.lblSizeCap.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblSizeCap.Dock")));
			this.lblSizeCap.Enabled = ((bool)(resources.GetObject("lblSizeCap.Enabled")));
			this.lblSizeCap.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblSizeCap.Font = ((System.Drawing.Font)(resources.GetObject("lblSizeCap.Font")));
			this.lblSizeCap.Image = ((System.Drawing.Image)(resources.GetObject("lblSizeCap.Image")));
			this.lblSizeCap.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSizeCap.ImageAlign")));
			this.lblSizeCap.ImageIndex = ((int)(resources.GetObject("lblSizeCap.ImageIndex")));
			this.lblSizeCap.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblSizeCap.ImeMode")));
			this.lblSizeCap.Location = ((System.Drawing.Point)(resources.GetObject("lblSizeCap.Location")));
			this.lblSizeCap.Name = "lblSizeCap";
			this.lblSizeCap.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblSizeCap.RightToLeft")));
			this.lblSizeCap.Size = ((System.Drawing.Size)(resources.GetObject("lblSizeCap.Size")));
			this.lblSizeCap.TabIndex = ((int)(resources.GetObject("lblSizeCap.TabIndex")));
			this.lblSizeCap.Text = resources.GetString("lblSizeCap.Text");
			this.lblSizeCap.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblSizeCap.TextAlign")));
			this.lblSizeCap.Visible = ((bool)(resources.GetObject("lblSizeCap.Visible")));
			// 
			// tabMaintenance
			// 
			this.tabMaintenance.AccessibleDescription = resources.GetString("tabMaintenance.AccessibleDescription");
			this.tabMaintenance.AccessibleName = resources.GetString("tabMaintenance.AccessibleName");
			this.tabMaintenance.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("tabMaintenance.Anchor")));
			this.tabMaintenance.AutoScroll = ((bool)(resources.GetObject("tabMaintenance.AutoScroll")));
			this.tabMaintenance.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("tabMaintenance.AutoScrollMargin")));
			this.tabMaintenance.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("tabMaintenance.AutoScrollMinSize")));
			this.tabMaintenance.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("tabMaintenance.BackgroundImage")));
			this.tabMaintenance.Controls.Add(this.cbCleanup);
			this.tabMaintenance.Controls.Add(this.udClenaupValue);
			this.tabMaintenance.Controls.Add(this.lblRunCleanupEvery);
			this.tabMaintenance.Controls.Add(this.btnPurge);
			this.tabMaintenance.Controls.Add(this.cbPeriod);
			this.tabMaintenance.Controls.Add(this.udPeriodValue);
			this.tabMaintenance.Controls.Add(this.lblPurgeStatOlderThan);
			this.tabMaintenance.Controls.Add(this.chkAutoPurge);
			this.tabMaintenance.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("tabMaintenance.Dock")));
			this.tabMaintenance.Enabled = ((bool)(resources.GetObject("tabMaintenance.Enabled")));
			this.tabMaintenance.Font = ((System.Drawing.Font)(resources.GetObject("tabMaintenance.Font")));
			this.tabMaintenance.ImageIndex = ((int)(resources.GetObject("tabMaintenance.ImageIndex")));
			this.tabMaintenance.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("tabMaintenance.ImeMode")));
			this.tabMaintenance.Location = ((System.Drawing.Point)(resources.GetObject("tabMaintenance.Location")));
			this.tabMaintenance.Name = "tabMaintenance";
			this.tabMaintenance.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("tabMaintenance.RightToLeft")));
			this.tabMaintenance.Size = ((System.Drawing.Size)(resources.GetObject("tabMaintenance.Size")));
			this.tabMaintenance.TabIndex = ((int)(resources.GetObject("tabMaintenance.TabIndex")));
			this.tabMaintenance.Text = resources.GetString("tabMaintenance.Text");
			this.tabMaintenance.ToolTipText = resources.GetString("tabMaintenance.ToolTipText");
			this.tabMaintenance.Visible = ((bool)(resources.GetObject("tabMaintenance.Visible")));
			// 
			// cbCleanup
			// 
			this.cbCleanup.AccessibleDescription = resources.GetString("cbCleanup.AccessibleDescription");
			this.cbCleanup.AccessibleName = resources.GetString("cbCleanup.AccessibleName");
			this.cbCleanup.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbCleanup.Anchor")));
			this.cbCleanup.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbCleanup.BackgroundImage")));
			this.cbCleanup.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbCleanup.Dock")));
			this.cbCleanup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbCleanup.Enabled = ((bool)(resources.GetObject("cbCleanup.Enabled")));
			this.cbCleanup.Font = ((System.Drawing.Font)(resources.GetObject("cbCleanup.Font")));
			this.cbCleanup.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbCleanup.ImeMode")));
			this.cbCleanup.IntegralHeight = ((bool)(resources.GetObject("cbCleanup.IntegralHeight")));
			this.cbCleanup.ItemHeight = ((int)(resources.GetObject("cbCleanup.ItemHeight")));
			this.cbCleanup.Location = ((System.Drawing.Point)(resources.GetObject("cbCleanup.Location")));
			this.cbCleanup.MaxDropDownItems = ((int)(resources.GetObject("cbCleanup.MaxDropDownItems")));
			this.cbCleanup.MaxLength = ((int)(resources.GetObject("cbCleanup.MaxLength")));
			this.cbCleanup.Name = "cbCleanup";
			this.cbCleanup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbCleanup.RightToLeft")));
			this.cbCleanup.Size = ((System.Drawing.Size)(resources.GetObject("cbCleanup.Size")));
			this.cbCleanup.TabIndex = ((int)(resources.GetObject("cbCleanup.TabIndex")));
			this.cbCleanup.Text = resources.GetString("cbCleanup.Text");
			this.cbCleanup.Visible = ((bool)(resources.GetObject("cbCleanup.Visible")));
			// 
			// udClenaupValue
			// 
			this.udClenaupValue.AccessibleDescription = resources.GetString("udClenaupValue.AccessibleDescription");
			this.udClenaupValue.AccessibleName = resources.GetString("udClenaupValue.AccessibleName");
			this.udClenaupValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udClenaupValue.Anchor")));
			this.udClenaupValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udClenaupValue.Dock")));
			this.udClenaupValue.Enabled = ((bool)(resources.GetObject("udClenaupValue.Enabled")));
			this.udClenaupValue.Font = ((System.Drawing.Font)(resources.GetObject("udClenaupValue.Font")));
			this.udClenaupValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udClenaupValue.ImeMode")));
			this.udClenaupValue.Location = ((System.Drawing.Point)(resources.GetObject("udClenaupValue.Location")));
			this.udClenaupValue.Maximum = new decimal(new int[] {
																	9999,
																	0,
																	0,
																	0});
			this.udClenaupValue.Minimum = new decimal(new int[] {
																	1,
																	0,
																	0,
																	0});
			this.udClenaupValue.Name = "udClenaupValue";
			this.udClenaupValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udClenaupValue.RightToLeft")));
			this.udClenaupValue.Size = ((System.Drawing.Size)(resources.GetObject("udClenaupValue.Size")));
			this.udClenaupValue.TabIndex = ((int)(resources.GetObject("udClenaupValue.TabIndex")));
			this.udClenaupValue.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udClenaupValue.TextAlign")));
			this.udClenaupValue.ThousandsSeparator = ((bool)(resources.GetObject("udClenaupValue.ThousandsSeparator")));
			this.udClenaupValue.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udClenaupValue.UpDownAlign")));
			this.udClenaupValue.Value = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.udClenaupValue.Visible = ((bool)(resources.GetObject("udClenaupValue.Visible")));
			// 
			// lblRunCleanupEvery
			// 
			this.lblRunCleanupEvery.AccessibleDescription = resources.GetString("lblRunCleanupEvery.AccessibleDescription");
			this.lblRunCleanupEvery.AccessibleName = resources.GetString("lblRunCleanupEvery.AccessibleName");
			this.lblRunCleanupEvery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRunCleanupEvery.Anchor")));
			this.lblRunCleanupEvery.AutoSize = ((bool)(resources.GetObject("lblRunCleanupEvery.AutoSize")));
			this.lblRunCleanupEvery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRunCleanupEvery.Dock")));
			this.lblRunCleanupEvery.Enabled = ((bool)(resources.GetObject("lblRunCleanupEvery.Enabled")));
			this.lblRunCleanupEvery.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblRunCleanupEvery.Font = ((System.Drawing.Font)(resources.GetObject("lblRunCleanupEvery.Font")));
			this.lblRunCleanupEvery.Image = ((System.Drawing.Image)(resources.GetObject("lblRunCleanupEvery.Image")));
			this.lblRunCleanupEvery.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRunCleanupEvery.ImageAlign")));
			this.lblRunCleanupEvery.ImageIndex = ((int)(resources.GetObject("lblRunCleanupEvery.ImageIndex")));
			this.lblRunCleanupEvery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRunCleanupEvery.ImeMode")));
			this.lblRunCleanupEvery.Location = ((System.Drawing.Point)(resources.GetObject("lblRunCleanupEvery.Location")));
			this.lblRunCleanupEvery.Name = "lblRunCleanupEvery";
			this.lblRunCleanupEvery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRunCleanupEvery.RightToLeft")));
			this.lblRunCleanupEvery.Size = ((System.Drawing.Size)(resources.GetObject("lblRunCleanupEvery.Size")));
			this.lblRunCleanupEvery.TabIndex = ((int)(resources.GetObject("lblRunCleanupEvery.TabIndex")));
			this.lblRunCleanupEvery.Text = resources.GetString("lblRunCleanupEvery.Text");
			this.lblRunCleanupEvery.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRunCleanupEvery.TextAlign")));
			this.lblRunCleanupEvery.Visible = ((bool)(resources.GetObject("lblRunCleanupEvery.Visible")));
			// 
			// btnPurge
			// 
			this.btnPurge.AccessibleDescription = resources.GetString("btnPurge.AccessibleDescription");
			this.btnPurge.AccessibleName = resources.GetString("btnPurge.AccessibleName");
			this.btnPurge.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnPurge.Anchor")));
			this.btnPurge.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPurge.BackgroundImage")));
			this.btnPurge.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnPurge.Dock")));
			this.btnPurge.Enabled = ((bool)(resources.GetObject("btnPurge.Enabled")));
			this.btnPurge.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnPurge.FlatStyle")));
			this.btnPurge.Font = ((System.Drawing.Font)(resources.GetObject("btnPurge.Font")));
			this.btnPurge.Image = ((System.Drawing.Image)(resources.GetObject("btnPurge.Image")));
			this.btnPurge.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurge.ImageAlign")));
			this.btnPurge.ImageIndex = ((int)(resources.GetObject("btnPurge.ImageIndex")));
			this.btnPurge.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnPurge.ImeMode")));
			this.btnPurge.Location = ((System.Drawing.Point)(resources.GetObject("btnPurge.Location")));
			this.btnPurge.Name = "btnPurge";
			this.btnPurge.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnPurge.RightToLeft")));
			this.btnPurge.Size = ((System.Drawing.Size)(resources.GetObject("btnPurge.Size")));
			this.btnPurge.TabIndex = ((int)(resources.GetObject("btnPurge.TabIndex")));
			this.btnPurge.Text = resources.GetString("btnPurge.Text");
			this.btnPurge.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPurge.TextAlign")));
			this.btnPurge.Visible = ((bool)(resources.GetObject("btnPurge.Visible")));
			// 
			// cbPeriod
			// 
			this.cbPeriod.AccessibleDescription = resources.GetString("cbPeriod.AccessibleDescription");
			this.cbPeriod.AccessibleName = resources.GetString("cbPeriod.AccessibleName");
			this.cbPeriod.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cbPeriod.Anchor")));
			this.cbPeriod.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cbPeriod.BackgroundImage")));
			this.cbPeriod.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cbPeriod.Dock")));
			this.cbPeriod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPeriod.Enabled = ((bool)(resources.GetObject("cbPeriod.Enabled")));
			this.cbPeriod.Font = ((System.Drawing.Font)(resources.GetObject("cbPeriod.Font")));
			this.cbPeriod.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cbPeriod.ImeMode")));
			this.cbPeriod.IntegralHeight = ((bool)(resources.GetObject("cbPeriod.IntegralHeight")));
			this.cbPeriod.ItemHeight = ((int)(resources.GetObject("cbPeriod.ItemHeight")));
			this.cbPeriod.Location = ((System.Drawing.Point)(resources.GetObject("cbPeriod.Location")));
			this.cbPeriod.MaxDropDownItems = ((int)(resources.GetObject("cbPeriod.MaxDropDownItems")));
			this.cbPeriod.MaxLength = ((int)(resources.GetObject("cbPeriod.MaxLength")));
			this.cbPeriod.Name = "cbPeriod";
			this.cbPeriod.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cbPeriod.RightToLeft")));
			this.cbPeriod.Size = ((System.Drawing.Size)(resources.GetObject("cbPeriod.Size")));
			this.cbPeriod.TabIndex = ((int)(resources.GetObject("cbPeriod.TabIndex")));
			this.cbPeriod.Text = resources.GetString("cbPeriod.Text");
			this.cbPeriod.Visible = ((bool)(resources.GetObject("cbPeriod.Visible")));
			// 
			// udPeriodValue
			// 
			this.udPeriodValue.AccessibleDescription = resources.GetString("udPeriodValue.AccessibleDescription");
			this.udPeriodValue.AccessibleName = resources.GetString("udPeriodValue.AccessibleName");
			this.udPeriodValue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("udPeriodValue.Anchor")));
			this.udPeriodValue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("udPeriodValue.Dock")));
			this.udPeriodValue.Enabled = ((bool)(resources.GetObject("udPeriodValue.Enabled")));
			this.udPeriodValue.Font = ((System.Drawing.Font)(resources.GetObject("udPeriodValue.Font")));
			this.udPeriodValue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("udPeriodValue.ImeMode")));
			this.udPeriodValue.Location = ((System.Drawing.Point)(resources.GetObject("udPeriodValue.Location")));
			this.udPeriodValue.Maximum = new decimal(new int[] {
																   9999,
																   0,
																   0,
																   0});
			this.udPeriodValue.Minimum = new decimal(new int[] {
																   1,
																   0,
																   0,
																   0});
			this.udPeriodValue.Name = "udPeriodValue";
			this.udPeriodValue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("udPeriodValue.RightToLeft")));
			this.udPeriodValue.Size = ((System.Drawing.Size)(resources.GetObject("udPeriodValue.Size")));
			this.udPeriodValue.TabIndex = ((int)(resources.GetObject("udPeriodValue.TabIndex")));
			this.udPeriodValue.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("udPeriodValue.TextAlign")));
			this.udPeriodValue.ThousandsSeparator = ((bool)(resources.GetObject("udPeriodValue.ThousandsSeparator")));
			this.udPeriodValue.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("udPeriodValue.UpDownAlign")));
			this.udPeriodValue.Value = new decimal(new int[] {
																 1,
																 0,
																 0,
																 0});
			this.udPeriodValue.Visible = ((bool)(resources.GetObject("udPeriodValue.Visible")));
			// 
			// lblPurgeStatOlderThan
			// 
			this.lblPurgeStatOlderThan.AccessibleDescription = resources.GetString("lblPurgeStatOlderThan.AccessibleDescription");
			this.lblPurgeStatOlderThan.AccessibleName = resources.GetString("lblPurgeStatOlderThan.AccessibleName");
			this.lblPurgeStatOlderThan.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPurgeStatOlderThan.Anchor")));
			this.lblPurgeStatOlderThan.AutoSize = ((bool)(resources.GetObject("lblPurgeStatOlderThan.AutoSize")));
			this.lblPurgeStatOlderThan.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPurgeStatOlderThan.Dock")));
			this.lblPurgeStatOlderThan.Enabled = ((bool)(resources.GetObject("lblPurgeStatOlderThan.Enabled")));
			this.lblPurgeStatOlderThan.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblPurgeStatOlderThan.Font = ((System.Drawing.Font)(resources.GetObject("lblPurgeStatOlderThan.Font")));
			this.lblPurgeStatOlderThan.Image = ((System.Drawing.Image)(resources.GetObject("lblPurgeStatOlderThan.Image")));
			this.lblPurgeStatOlderThan.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPurgeStatOlderThan.ImageAlign")));
			this.lblPurgeStatOlderThan.ImageIndex = ((int)(resources.GetObject("lblPurgeStatOlderThan.ImageIndex")));
			this.lblPurgeStatOlderThan.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPurgeStatOlderThan.ImeMode")));
			this.lblPurgeStatOlderThan.Location = ((System.Drawing.Point)(resources.GetObject("lblPurgeStatOlderThan.Location")));
			this.lblPurgeStatOlderThan.Name = "lblPurgeStatOlderThan";
			this.lblPurgeStatOlderThan.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPurgeStatOlderThan.RightToLeft")));
			this.lblPurgeStatOlderThan.Size = ((System.Drawing.Size)(resources.GetObject("lblPurgeStatOlderThan.Size")));
			this.lblPurgeStatOlderThan.TabIndex = ((int)(resources.GetObject("lblPurgeStatOlderThan.TabIndex")));
			this.lblPurgeStatOlderThan.Text = resources.GetString("lblPurgeStatOlderThan.Text");
			this.lblPurgeStatOlderThan.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPurgeStatOlderThan.TextAlign")));
			this.lblPurgeStatOlderThan.Visible = ((bool)(resources.GetObject("lblPurgeStatOlderThan.Visible")));
			// 
			// chkAutoPurge
			// 
			this.chkAutoPurge.AccessibleDescription = resources.GetString("chkAutoPurge.AccessibleDescription");
			this.chkAutoPurge.AccessibleName = resources.GetString("chkAutoPurge.AccessibleName");
			this.chkAutoPurge.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkAutoPurge.Anchor")));
			this.chkAutoPurge.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkAutoPurge.Appearance")));
			this.chkAutoPurge.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkAutoPurge.BackgroundImage")));
			this.chkAutoPurge.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkAutoPurge.CheckAlign")));
			this.chkAutoPurge.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkAutoPurge.Dock")));
			this.chkAutoPurge.Enabled = ((bool)(resources.GetObject("chkAutoPurge.Enabled")));
			this.chkAutoPurge.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkAutoPurge.FlatStyle")));
			this.chkAutoPurge.Font = ((System.Drawing.Font)(resources.GetObject("chkAutoPurge.Font")));
			this.chkAutoPurge.Image = ((System.Drawing.Image)(resources.GetObject("chkAutoPurge.Image")));
			this.chkAutoPurge.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkAutoPurge.ImageAlign")));
			this.chkAutoPurge.ImageIndex = ((int)(resources.GetObject("chkAutoPurge.ImageIndex")));
			this.chkAutoPurge.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkAutoPurge.ImeMode")));
			this.chkAutoPurge.Location = ((System.Drawing.Point)(resources.GetObject("chkAutoPurge.Location")));
			this.chkAutoPurge.Name = "chkAutoPurge";
			this.chkAutoPurge.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkAutoPurge.RightToLeft")));
			this.chkAutoPurge.Size = ((System.Drawing.Size)(resources.GetObject("chkAutoPurge.Size")));
			this.chkAutoPurge.TabIndex = ((int)(resources.GetObject("chkAutoPurge.TabIndex")));
			this.chkAutoPurge.Text = resources.GetString("chkAutoPurge.Text");
			this.chkAutoPurge.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkAutoPurge.TextAlign")));
			this.chkAutoPurge.Visible = ((bool)(resources.GetObject("chkAutoPurge.Visible")));
			this.chkAutoPurge.CheckedChanged += new System.EventHandler(this.chkAutoPurge_CheckedChanged);
			// 
			// panel1
			// 
			this.panel1.AccessibleDescription = resources.GetString("panel1.AccessibleDescription");
			this.panel1.AccessibleName = resources.GetString("panel1.AccessibleName");
			this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
			this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
			this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
			this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
			this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
			this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
			this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
			this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
			this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
			this.panel1.Name = "panel1";
			this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
			this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
			this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
			this.panel1.Text = resources.GetString("panel1.Text");
			this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			// 
			// btnOK
			// 
			this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
			this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
			this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
			this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
			this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
			this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
			this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
			this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
			this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
			this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
			this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
			this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
			this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
			this.btnOK.Text = resources.GetString("btnOK.Text");
			this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
			this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
			// 
			// lblDecription
			// 
			this.lblDecription.AccessibleDescription = resources.GetString("lblDecription.AccessibleDescription");
			this.lblDecription.AccessibleName = resources.GetString("lblDecription.AccessibleName");
			this.lblDecription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDecription.Anchor")));
			this.lblDecription.AutoSize = ((bool)(resources.GetObject("lblDecription.AutoSize")));
			this.lblDecription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDecription.Dock")));
			this.lblDecription.Enabled = ((bool)(resources.GetObject("lblDecription.Enabled")));
			this.lblDecription.Font = ((System.Drawing.Font)(resources.GetObject("lblDecription.Font")));
			this.lblDecription.Image = ((System.Drawing.Image)(resources.GetObject("lblDecription.Image")));
			this.lblDecription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDecription.ImageAlign")));
			this.lblDecription.ImageIndex = ((int)(resources.GetObject("lblDecription.ImageIndex")));
			this.lblDecription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDecription.ImeMode")));
			this.lblDecription.Location = ((System.Drawing.Point)(resources.GetObject("lblDecription.Location")));
			this.lblDecription.Name = "lblDecription";
			this.lblDecription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDecription.RightToLeft")));
			this.lblDecription.Size = ((System.Drawing.Size)(resources.GetObject("lblDecription.Size")));
			this.lblDecription.TabIndex = ((int)(resources.GetObject("lblDecription.TabIndex")));
			this.lblDecription.Text = resources.GetString("lblDecription.Text");
			this.lblDecription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDecription.TextAlign")));
			this.lblDecription.Visible = ((bool)(resources.GetObject("lblDecription.Visible")));
			// 
			// StatsDBPropsDialog
			// 
			this.AcceptButton = this.btnOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.DockPadding.All = 5;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "StatsDBPropsDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.Closing += new System.ComponentModel.CancelEventHandler(this.StatsDBPropsDialog_Closing);
			this.tabControl1.ResumeLayout(false);
			this.tabGeneral.ResumeLayout(false);
			this.tabMaintenance.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.udClenaupValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.udPeriodValue)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		#region Private methods

		/// <summary>
		/// Builds a SQL Server connection string from the current descriptor.
		/// </summary>
		protected internal string GetConnectionString() 
		{
		// try to construct connection string (with creadentials)
			System.Data.Common.DbConnectionStringBuilder builder = new System.Data.Common.DbConnectionStringBuilder();
			builder["server"] = m_dbInfo.DataHost;
			builder["database"] = m_dbInfo.StoreName;

			// Integrated Windows security is used only when both user name and password are empty.
			// Otherwise the uid and pwd keys are added.
			if( m_dbInfo.DataUserName == string.Empty && m_dbInfo.DataPassword == string.Empty)
			{
				builder["Persist Security Info"] = "False";
				builder["Integrated Security"] = "SSPI";
			}
			else 
			{
				builder["uid"] = m_dbInfo.DataUserName;
				builder["pwd"] = m_dbInfo.DataPassword;
			}
			return builder.ConnectionString;
		}

        /// <summary>
        /// Looks up a localized string by key through the shared language helper.
        /// </summary>
        protected String GetString(String val)
        {
            return Quest.PinaColada.Utils.Language.GetString(val, null);
        }
		#endregion

		#region Event handlers
        /// <summary>
        /// Opens the external SQL configuration wizard, seeded with the current server, database
        /// and credentials.
        /// </summary>
        private void btnBrowse_Click(object sender, System.EventArgs e)
        {
            TorlanixSQLCfg.IWizard objTorlanixSQLCfg = new TorlanixSQLCfg.Wizard();

            objTorlanixSQLCfg.Product = "Sharepoint Manager";
            string strQueryFileName = System.IO.Path.Combine(System.IO.Path.Combine(Quest.PinaColada.Utils.SystemHelper.ConsoleInstallPath, "Packages"), "SetupStatistic.sql");

            objTorlanixSQLCfg.Options = 2;		// FTF_SERVER
            // populate current selection
            objTorlanixSQLCfg.ServerName = m_dbInfo.DataHost;
            objTorlanixSQLCfg.DatabaseName = m_dbInfo.StoreName;

            // populate DB creator
            objTorlanixSQLCfg.DSNName = m_dbInfo.StoreName;	// same name

            // Credentials are passed to the wizard only when a user name is stored.
            if (m_dbInfo.DataUserName != string.Empty)
            {
                objTorlanixSQLCfg.User = m_dbInfo.DataUserName;
                objTorlanixSQLCfg.Pwd = m_dbInfo.DataPassword;
            }

            // show dialog and do dependent actions
            if (objTorlanixSQLCfg.Run(this.Handle.ToInt32(), ""))
            {
                this.m_completed = true;
                // new selection
                m_dbInfo.DataHost = objTorlanixSQLCfg.ServerName;
                m_dbInfo.StoreName = objTorlanixSQLCfg.DatabaseName;
                m_dbInfo.DataUserName = objTorlanixSQLCfg.User;
                m_dbInfo.DataPassword = objTorlanixSQLCfg.Pwd;
                // True exactly when the wizard returned both user name and password empty,
                // matching the branch in GetConnectionString.
                m_dbInfo.UseCurrentCredentials = (objTorlanixSQLCfg.User.Length == 0 && objTorlanixSQLCfg.Pwd.Length == 0) ? true : false;
                
                // Display configuration
                this.lblServer.Text = m_dbInfo.DataHost;
                this.lblDB.Text = m_dbInfo.StoreName;


				// The wait cursor stays until CreatingDBStoped resets it. CreateDB runs on a
				// thread-pool thread through the delegate's BeginInvoke, so the dialog stays
				// responsive while the script file under the install path's Packages folder is
				// executed.
				this.Cursor = Cursors.WaitCursor;
				DBCreatorHandler handler = new DBCreatorHandler(this.CreateDB);
				handler.BeginInvoke(strQueryFileName, this.GetConnectionString(),new AsyncCallback(CreatingDBStoped), null);
            }
            objTorlanixSQLCfg = null;
        }

		/// <summary>
		/// Signature used to run CreateDB asynchronously.
		/// </summary>
		private delegate void DBCreatorHandler(string queryFileName, string connectionString);

		/// <summary>
		/// Creating Sharepoint Automation database asynchronously
		/// </summary>
		/// <param name="queryFileName">file name to execute sql from</param>
		/// <param name="connectionString">connectrion string to access to SQL server</param>
		private void CreateDB(string queryFileName, string connectionString)
		{
			// Reset so that an error from an earlier run is not reported again.
			this.m_Exception = null;
			try 
			{
				Quest.PinaColada.Utils.DBCreator dbCreator = new Quest.PinaColada.Utils.DBCreator(queryFileName, this.GetConnectionString());
	
                dbCreator.Create();
	
			} catch (Exception ex) {
				this.m_Exception = ex;
			}
		}
		
		/// <summary>
		/// Stops display of "WaitCursor"
		/// </summary>
		/// <param name="ar">AsyncResult</param>
		private void CreatingDBStoped(IAsyncResult ar)
		{
			// The async callback arrives on the worker thread, so it re-posts itself to the UI
			// thread before touching the cursor or showing an error.
			if (this.InvokeRequired)
			{
				this.BeginInvoke(new AsyncCallback(CreatingDBStoped), new object[] { ar });
				return;
			}
			if (this.m_Exception != null)
			{
				Quest.PinaColada.Utils.ExceptionHandler.HandleException(new Quest.PinaColada.UIException(Quest.PinaColada.Utils.Language.GetString("ERR_CREATE_DB", null), this.m_Exception));
			}

			this.Cursor = Cursors.Default;
		
		}
		/// <summary>
		/// On OK, a server is required: an empty host cancels the close and shows a warning.
		/// Otherwise the purge settings are copied into the descriptor.
		/// </summary>
		private void StatsDBPropsDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if( DialogResult == DialogResult.OK )
			{
				//check server (required)
				if( m_dbInfo.DataHost == null || m_dbInfo.DataHost.Length == 0 )
				{
					e.Cancel = true;
					MessageBox.Show( this.GetString("err_DB_not_selected"), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning );
				}
				else 
				{
					m_dbInfo.EnableAutoPurgingData = chkAutoPurge.Checked;
					if( chkAutoPurge.Checked )
					{
						m_dbInfo.PurgeDataOlderThanValue = decimal.ToInt32( udPeriodValue.Value );
						m_dbInfo.PurgeDataOlderThanValueType = (TimeInterval)cbPeriod.SelectedIndex;
						m_dbInfo.RunCleanupEveryValue = decimal.ToInt32( udClenaupValue.Value );
						// The inverse of the mapping in the DBInfo setter: cleanup index 1 is
						// stored as enum value 2.
						m_dbInfo.RunCleanupEveryValueType = (TimeInterval)cbCleanup.SelectedIndex + 1;
					}
					else 
					{
						// A disabled purge is stored as -1 with Unknown types. Reopening the
						// dialog therefore shows the defaults 6 Months and 2 Weeks.
						m_dbInfo.PurgeDataOlderThanValue = -1;
						m_dbInfo.PurgeDataOlderThanValueType = TimeInterval.Unknown;
						m_dbInfo.RunCleanupEveryValue = -1;
						m_dbInfo.RunCleanupEveryValueType = TimeInterval.Unknown;
					}
				}
			}
		}

		/// <summary>
		/// Enables the purge inputs only while the box is checked. The DBInfo setter calls it
		/// directly, because assigning an unchanged Checked value raises no event.
		/// </summary>
		private void chkAutoPurge_CheckedChanged(object sender, System.EventArgs e)
		{
			udPeriodValue.Enabled = chkAutoPurge.Checked;
			cbPeriod.Enabled = chkAutoPurge.Checked;
			udClenaupValue.Enabled = chkAutoPurge.Checked;
			cbCleanup.Enabled = chkAutoPurge.Checked;
			lblPurgeStatOlderThan.Enabled = chkAutoPurge.Checked;
			lblRunCleanupEvery.Enabled = chkAutoPurge.Checked;
		}
		#endregion


	}
}
