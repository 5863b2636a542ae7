/*
 * Wizard page that collects discovery settings: a scope, either an Active Directory container or a
 * list of computers, and a list of ports. On first selection it sets the ports to 80, 8080 and
 * 443. It also tries to fill the container box with the local machine's domain root. Radio, text
 * and port changes all end in SetButtonsState, which enables the inputs for the chosen mode and
 * enables Finish only when that mode's scope text is non-empty and the port list has entries. The
 * wizard reads the outcome through Ports, ScanDomain and DiscoveryScope.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

using Quest.PinaColada.Utils;
using Quest.PinaColada.Utils.NativeAPI;

using Quest.WizardProcess.Wizard;
using Quest.WizardProcess.Wizard.UI;

using Quest.SharePoint.UI.Controls;

namespace Quest.SharePoint.UI.Pages
{
	public class DiscoveryOptions : WizardPageBase, IDiscoveryOptions
	{
		private Button btnDefinePorts;
		/// <summary>
		/// Port strings; null until OnFirstSelect or the Ports setter runs, and SetButtonsState
		/// reads its Count, so one of them must come first.
		/// </summary>
		private ICollection m_ports;
		/// <summary>
		/// Overwritten from rbScanADC by the ScanDomain getter, so the values the browse handlers
		/// store here never reach callers.
		/// </summary>
		private bool m_ScanDomain = false;
        private Button btnSelectComputer;
		private Button btnSelectContainer;
        private RadioButton rbScanADC;
        private RadioButton rbScanComps;
        private Label lblScanADC;
        private Label lblScanComps;
        private TextBox txtDiscoveryScopeADC;
        private TextBox txtDiscoveryScopeComps;
        private bool m_UserScope;
		protected ILogger m_Logger;
		private System.ComponentModel.Container components = null;

		#region Constructors
		public DiscoveryOptions()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //
            // Initialize controls based on language
            //
			BannerCaption = GetString( "DSC_BANNER_CAP_OPTIONS" );
			BannerText    = GetString( "DSC_BANNER_TXT_OPTIONS" );

			btnDefinePorts.Text = GetString( "BTN_DEFINE_PORTS" );
			this.btnSelectComputer.Text = GetString( "DSC_BTN_BROWSE" );
			this.btnSelectContainer.Text = GetString("DSC_BTN_BROWSE");

            this.rbScanADC.Text        = GetString( "LBL_SCAN_ADC" );
            this.lblScanADC.Text = GetString("LBL_SCAN_ADC_DESC");
            this.rbScanComps.Text = GetString ("LBL_SCAN_COMPS");
            this.lblScanComps.Text = GetString ("LBL_SCAN_COMPS_DESC");

			this.m_Logger = Quest.PinaColada.Utils.Logger.Instances( "Quest.SharePoint.UI" );
		}
		#endregion

		#region Dispose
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiscoveryOptions));
            this.btnDefinePorts = new System.Windows.Forms.Button();
            this.txtDiscoveryScopeADC = new System.Windows.Forms.TextBox();
            this.btnSelectComputer = new System.Windows.Forms.Button();
            this.btnSelectContainer = new System.Windows.Forms.Button();
            this.rbScanADC = new System.Windows.Forms.RadioButton();
            this.rbScanComps = new System.Windows.Forms.RadioButton();
            this.lblScanADC = new System.Windows.Forms.Label();
            this.lblScanComps = new System.Windows.Forms.Label();
            this.txtDiscoveryScopeComps = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnDefinePorts
            // 
            this.btnDefinePorts.AccessibleDescription = resources.GetString("btnDefinePorts.AccessibleDescription");
            this.btnDefinePorts.AccessibleName = resources.GetString("btnDefinePorts.AccessibleName");
            this.btnDefinePorts.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDefinePorts.Anchor")));
            this.btnDefinePorts.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDefinePorts.BackgroundImage")));
            this.btnDefinePorts.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDefinePorts.Dock")));
            this.btnDefinePorts.Enabled = ((bool)(resources.GetObject("btnDefinePorts.Enabled")));
            this.btnDefinePorts.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDefinePorts.FlatStyle")));
            this.btnDefinePorts.Font = ((System.Drawing.Font)(resources.GetObject("btnDefinePorts.Font")));
            this.btnDefinePorts.Image = ((System.Drawing.Image)(resources.GetObject("btnDefinePorts.Image")));
            this.btnDefinePorts.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDefinePorts.ImageAlign")));
            this.btnDefinePorts.ImageIndex = ((int)(resources.GetObject("btnDefinePorts.ImageIndex")));
            this.btnDefinePorts.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDefinePorts.ImeMode")));
            this.btnDefinePorts.Location = ((System.Drawing.Point)(resources.GetObject("btnDefinePorts.Location")));
            this.btnDefinePorts.Name = "btnDefinePorts";
            this.btnDefinePorts.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDefinePorts.RightToLeft")));
            this.btnDefinePorts.Size = ((System.Drawing.Size)(resources.GetObject("btnDefinePorts.Size")));
            this.btnDefinePorts.TabIndex = ((int)(resources.GetObject("btnDefinePorts.TabIndex")));
            this.btnDefinePorts.Text = resources.GetString("btnDefinePorts.Text");
            this.btnDefinePorts.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDefinePorts.TextAlign")));
            this.btnDefinePorts.Visible = ((bool)(resources.GetObject("btnDefinePorts.Visible")));
            this.btnDefinePorts.Click += new System.EventHandler(this.btnDefinePorts_Click);
            // 
            // txtDiscoveryScopeADC
            // 
            this.txtDiscoveryScopeADC.AccessibleDescription = resources.GetString("txtDiscoveryScopeADC.AccessibleDescription");
            this.txtDiscoveryScopeADC.AccessibleName = resources.GetString("txtDiscoveryScopeADC.AccessibleName");
            this.txtDiscoveryScopeADC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtDiscoveryScopeADC.Anchor")));
            this.txtDiscoveryScopeADC.AutoSize = ((bool)(resources.GetObject("txtDiscoveryScopeADC.AutoSize")));
            this.txtDiscoveryScopeADC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtDiscoveryScopeADC.BackgroundImage")));
            this.txtDiscoveryScopeADC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtDiscoveryScopeADC.Dock")));
            this.txtDiscoveryScopeADC.Enabled = ((bool)(resources.GetObject("txtDiscoveryScopeADC.Enabled")));
            this.txtDiscoveryScopeADC.Font = ((System.Drawing.Font)(resources.GetObject("txtDiscoveryScopeADC.Font")));
            this.txtDiscoveryScopeADC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtDiscoveryScopeADC.ImeMode")));
            this.txtDiscoveryScopeADC.Location = ((System.Drawing.Point)(resources.GetObject("txtDiscoveryScopeADC.Location")));
            this.txtDiscoveryScopeADC.MaxLength = ((int)(resources.GetObject("txtDiscoveryScopeADC.MaxLength")));
            this.txtDiscoveryScopeADC.Multiline = ((bool)(resources.GetObject("txtDiscoveryScopeADC.Multiline")));
            this.txtDiscoveryScopeADC.Name = "txtDiscoveryScopeADC";
            this.txtDiscoveryScopeADC.PasswordChar = ((char)(resources.GetObject("txtDiscoveryScopeADC.PasswordChar")));
            this.txtDiscoveryScopeADC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtDiscoveryScopeADC.RightToLeft")));
            this.txtDiscoveryScopeADC.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtDiscoveryScopeADC.ScrollBars")));
            this.txtDiscoveryScopeADC.Size = ((System.Drawing.Size)(resources.GetObject("txtDiscoveryScopeADC.Size")));
            this.txtDiscoveryScopeADC.TabIndex = ((int)(resources.GetObject("txtDiscoveryScopeADC.TabIndex")));
            this.txtDiscoveryScopeADC.Text = resources.GetString("txtDiscoveryScopeADC.Text");
            this.txtDiscoveryScopeADC.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtDiscoveryScopeADC.TextAlign")));
            this.txtDiscoveryScopeADC.Visible = ((bool)(resources.GetObject("txtDiscoveryScopeADC.Visible")));
            this.txtDiscoveryScopeADC.WordWrap = ((bool)(resources.GetObject("txtDiscoveryScopeADC.WordWrap")));
            this.txtDiscoveryScopeADC.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtDiscoveryScope_KeyDown);
            this.txtDiscoveryScopeADC.TextChanged += new System.EventHandler(this.txtDiscoveryScope_TextChanged);
            // 
            // btnSelectComputer
            // 
            this.btnSelectComputer.AccessibleDescription = resources.GetString("btnSelectComputer.AccessibleDescription");
            this.btnSelectComputer.AccessibleName = resources.GetString("btnSelectComputer.AccessibleName");
            this.btnSelectComputer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelectComputer.Anchor")));
            this.btnSelectComputer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectComputer.BackgroundImage")));
            this.btnSelectComputer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelectComputer.Dock")));
            this.btnSelectComputer.Enabled = ((bool)(resources.GetObject("btnSelectComputer.Enabled")));
            this.btnSelectComputer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelectComputer.FlatStyle")));
            this.btnSelectComputer.Font = ((System.Drawing.Font)(resources.GetObject("btnSelectComputer.Font")));
            this.btnSelectComputer.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectComputer.Image")));
            this.btnSelectComputer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectComputer.ImageAlign")));
            this.btnSelectComputer.ImageIndex = ((int)(resources.GetObject("btnSelectComputer.ImageIndex")));
            this.btnSelectComputer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelectComputer.ImeMode")));
            this.btnSelectComputer.Location = ((System.Drawing.Point)(resources.GetObject("btnSelectComputer.Location")));
            this.btnSelectComputer.Name = "btnSelectComputer";
            this.btnSelectComputer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelectComputer.RightToLeft")));
            this.btnSelectComputer.Size = ((System.Drawing.Size)(resources.GetObject("btnSelectComputer.Size")));
            this.btnSelectComputer.TabIndex = ((int)(resources.GetObject("btnSelectComputer.TabIndex")));
            this.btnSelectComputer.Text = resources.GetString("btnSelectComputer.Text");
            this.btnSelectComputer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectComputer.TextAlign")));
            this.btnSelectComputer.Visible = ((bool)(resources.GetObject("btnSelectComputer.Visible")));
            this.btnSelectComputer.Click += new System.EventHandler(this.btnSelectComputer_Click);
            // 
            // btnSelectContainer
            // 
            this.btnSelectContainer.AccessibleDescription = resources.GetString("btnSelectContainer.AccessibleDescription");
            this.btnSelectContainer.AccessibleName = resources.GetString("btnSelectContainer.AccessibleName");
            this.btnSelectContainer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnSelectContainer.Anchor")));
            this.btnSelectContainer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnSelectContainer.BackgroundImage")));
            this.btnSelectContainer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnSelectContainer.Dock")));
            this.btnSelectContainer.Enabled = ((bool)(resources.GetObject("btnSelectContainer.Enabled")));
            this.btnSelectContainer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnSelectContainer.FlatStyle")));
            this.btnSelectContainer.Font = ((System.Drawing.Font)(resources.GetObject("btnSelectContainer.Font")));
            this.btnSelectContainer.Image = ((System.Drawing.Image)(resources.GetObject("btnSelectContainer.Image")));
            this.btnSelectContainer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectContainer.ImageAlign")));
            this.btnSelectContainer.ImageIndex = ((int)(resources.GetObject("btnSelectContainer.ImageIndex")));
            this.btnSelectContainer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnSelectContainer.ImeMode")));
            this.btnSelectContainer.Location = ((System.Drawing.Point)(resources.GetObject("btnSelectContainer.Location")));
            this.btnSelectContainer.Name = "btnSelectContainer";
            this.btnSelectContainer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnSelectContainer.RightToLeft")));
            this.btnSelectContainer.Size = ((System.Drawing.Size)(resources.GetObject("btnSelectContainer.Size")));
            this.btnSelectContainer.TabIndex = ((int)(resources.GetObject("btnSelectContainer.TabIndex")));
            this.btnSelectContainer.Text = resources.GetString("btnSelectContainer.Text");
            this.btnSelectContainer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnSelectContainer.TextAlign")));
            this.btnSelectContainer.Visible = ((bool)(resources.GetObject("btnSelectContainer.Visible")));
            this.btnSelectContainer.Click += new System.EventHandler(this.btnSelectContainer_Click);
            // 
            // rbScanADC
            // 
            this.rbScanADC.AccessibleDescription = resources.GetString("rbScanADC.AccessibleDescription");
            this.rbScanADC.AccessibleName = resources.GetString("rbScanADC.AccessibleName");
            this.rbScanADC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbScanADC.Anchor")));
            this.rbScanADC.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbScanADC.Appearance")));
            this.rbScanADC.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbScanADC.BackgroundImage")));
            this.rbScanADC.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanADC.CheckAlign")));
            this.rbScanADC.Checked = true;
            this.rbScanADC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbScanADC.Dock")));
            this.rbScanADC.Enabled = ((bool)(resources.GetObject("rbScanADC.Enabled")));
            this.rbScanADC.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbScanADC.FlatStyle")));
            this.rbScanADC.Font = ((System.Drawing.Font)(resources.GetObject("rbScanADC.Font")));
            this.rbScanADC.Image = ((System.Drawing.Image)(resources.GetObject("rbScanADC.Image")));
            this.rbScanADC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanADC.ImageAlign")));
            this.rbScanADC.ImageIndex = ((int)(resources.GetObject("rbScanADC.ImageIndex")));
            this.rbScanADC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbScanADC.ImeMode")));
            this.rbScanADC.Location = ((System.Drawing.Point)(resources.GetObject("rbScanADC.Location")));
            this.rbScanADC.Name = "rbScanADC";
            this.rbScanADC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbScanADC.RightToLeft")));
            this.rbScanADC.Size = ((System.Drawing.Size)(resources.GetObject("rbScanADC.Size")));
            this.rbScanADC.TabIndex = ((int)(resources.GetObject("rbScanADC.TabIndex")));
            this.rbScanADC.TabStop = true;
            this.rbScanADC.Text = resources.GetString("rbScanADC.Text");
            this.rbScanADC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanADC.TextAlign")));
            this.rbScanADC.Visible = ((bool)(resources.GetObject("rbScanADC.Visible")));
            this.rbScanADC.CheckedChanged += new System.EventHandler(this.rbScanADC_CheckedChanged);
            // 
            // rbScanComps
            // 
            this.rbScanComps.AccessibleDescription = resources.GetString("rbScanComps.AccessibleDescription");
            this.rbScanComps.AccessibleName = resources.GetString("rbScanComps.AccessibleName");
            this.rbScanComps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbScanComps.Anchor")));
            this.rbScanComps.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbScanComps.Appearance")));
            this.rbScanComps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbScanComps.BackgroundImage")));
            this.rbScanComps.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanComps.CheckAlign")));
            this.rbScanComps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbScanComps.Dock")));
            this.rbScanComps.Enabled = ((bool)(resources.GetObject("rbScanComps.Enabled")));
            this.rbScanComps.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbScanComps.FlatStyle")));
            this.rbScanComps.Font = ((System.Drawing.Font)(resources.GetObject("rbScanComps.Font")));
            this.rbScanComps.Image = ((System.Drawing.Image)(resources.GetObject("rbScanComps.Image")));
            this.rbScanComps.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanComps.ImageAlign")));
            this.rbScanComps.ImageIndex = ((int)(resources.GetObject("rbScanComps.ImageIndex")));
            this.rbScanComps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbScanComps.ImeMode")));
            this.rbScanComps.Location = ((System.Drawing.Point)(resources.GetObject("rbScanComps.Location")));
            this.rbScanComps.Name = "rbScanComps";
            this.rbScanComps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbScanComps.RightToLeft")));
            this.rbScanComps.Size = ((System.Drawing.Size)(resources.GetObject("rbScanComps.Size")));
            this.rbScanComps.TabIndex = ((int)(resources.GetObject("rbScanComps.TabIndex")));
            this.rbScanComps.Text = resources.GetString("rbScanComps.Text");
            this.rbScanComps.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbScanComps.TextAlign")));
            this.rbScanComps.Visible = ((bool)(resources.GetObject("rbScanComps.Visible")));
            this.rbScanComps.CheckedChanged += new System.EventHandler(this.rbScanComps_CheckedChanged);
            // 
            // lblScanADC
            // 
            this.lblScanADC.AccessibleDescription = resources.GetString("lblScanADC.AccessibleDescription");
            this.lblScanADC.AccessibleName = resources.GetString("lblScanADC.AccessibleName");
            this.lblScanADC.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblScanADC.Anchor")));
            this.lblScanADC.AutoSize = ((bool)(resources.GetObject("lblScanADC.AutoSize")));
            this.lblScanADC.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblScanADC.Dock")));
            this.lblScanADC.Enabled = ((bool)(resources.GetObject("lblScanADC.Enabled")));
            this.lblScanADC.Font = ((System.Drawing.Font)(resources.GetObject("lblScanADC.Font")));
            this.lblScanADC.Image = ((System.Drawing.Image)(resources.GetObject("lblScanADC.Image")));
            this.lblScanADC.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScanADC.ImageAlign")));
            this.lblScanADC.ImageIndex = ((int)(resources.GetObject("lblScanADC.ImageIndex")));
            this.lblScanADC.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblScanADC.ImeMode")));
            this.lblScanADC.Location = ((System.Drawing.Point)(resources.GetObject("lblScanADC.Location")));
            this.lblScanADC.Name = "lblScanADC";
            this.lblScanADC.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblScanADC.RightToLeft")));
            this.lblScanADC.Size = ((System.Drawing.Size)(resources.GetObject("lblScanADC.Size")));
            this.lblScanADC.TabIndex = ((int)(resources.GetObject("lblScanADC.TabIndex")));
            this.lblScanADC.Text = resources.GetString("lblScanADC.Text");
            this.lblScanADC.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScanADC.TextAlign")));
            this.lblScanADC.Visible = ((bool)(resources.GetObject("lblScanADC.Visible")));
            // 
            // lblScanComps
            // 
            this.lblScanComps.AccessibleDescription = resources.GetString("lblScanComps.AccessibleDescription");
            this.lblScanComps.AccessibleName = resources.GetString("lblScanComps.AccessibleName");
            this.lblScanComps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblScanComps.Anchor")));
            this.lblScanComps.AutoSize = ((bool)(resources.GetObject("lblScanComps.AutoSize")));
            this.lblScanComps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblScanComps.Dock")));
            this.lblScanComps.Enabled = ((bool)(resources.GetObject("lblScanComps.Enabled")));
            this.lblScanComps.Font = ((System.Drawing.Font)(resources.GetObject("lblScanComps.Font")));
            this.lblScanComps.Image = ((System.Drawing.Image)(resources.GetObject("lblScanComps.Image")));
            this.lblScanComps.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScanComps.ImageAlign")));
            this.lblScanComps.ImageIndex = ((int)(resources.GetObject("lblScanComps.ImageIndex")));
            this.lblScanComps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblScanComps.ImeMode")));
            this.lblScanComps.Location = ((System.Drawing.Point)(resources.GetObject("lblScanComps.Location")));
            this.lblScanComps.Name = "lblScanComps";
            this.lblScanComps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblScanComps.RightToLeft")));
            this.lblScanComps.Size = ((System.Drawing.Size)(resources.GetObject("lblScanComps.Size")));
            this.lblScanComps.TabIndex = ((int)(resources.GetObject("lblScanComps.TabIndex")));
            this.lblScanComps.Text = resources.GetString("lblScanComps.Text");
            this.lblScanComps.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblScanComps.TextAlign")));
            this.lblScanComps.Visible = ((bool)(resources.GetObject("lblScanComps.Visible")));
            // 
            // txtDiscoveryScopeComps
            // 
            this.txtDiscoveryScopeComps.AccessibleDescription = resources.GetString("txtDiscoveryScopeComps.AccessibleDescription");
            this.txtDiscoveryScopeComps.AccessibleName = resources.GetString("txtDiscoveryScopeComps.AccessibleName");
            this.txtDiscoveryScopeComps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtDiscoveryScopeComps.Anchor")));
            this.txtDiscoveryScopeComps.AutoSize = ((bool)(resources.GetObject("txtDiscoveryScopeComps.AutoSize")));
            this.txtDiscoveryScopeComps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtDiscoveryScopeComps.BackgroundImage")));
            this.txtDiscoveryScopeComps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtDiscoveryScopeComps.Dock")));
            this.txtDiscoveryScopeComps.Enabled = ((bool)(resources.GetObject("txtDiscoveryScopeComps.Enabled")));
            this.txtDiscoveryScopeComps.Font = ((System.Drawing.Font)(resources.GetObject("txtDiscoveryScopeComps.Font")));
            this.txtDiscoveryScopeComps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtDiscoveryScopeComps.ImeMode")));
            this.txtDiscoveryScopeComps.Location = ((System.Drawing.Point)(resources.GetObject("txtDiscoveryScopeComps.Location")));
            this.txtDiscoveryScopeComps.MaxLength = ((int)(resources.GetObject("txtDiscoveryScopeComps.MaxLength")));
            this.txtDiscoveryScopeComps.Multiline = ((bool)(resources.GetObject("txtDiscoveryScopeComps.Multiline")));
            this.txtDiscoveryScopeComps.Name = "txtDiscoveryScopeComps";
            this.txtDiscoveryScopeComps.PasswordChar = ((char)(resources.GetObject("txtDiscoveryScopeComps.PasswordChar")));
            this.txtDiscoveryScopeComps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtDiscoveryScopeComps.RightToLeft")));
            this.txtDiscoveryScopeComps.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtDiscoveryScopeComps.ScrollBars")));
            this.txtDiscoveryScopeComps.Size = ((System.Drawing.Size)(resources.GetObject("txtDiscoveryScopeComps.Size")));
            this.txtDiscoveryScopeComps.TabIndex = ((int)(resources.GetObject("txtDiscoveryScopeComps.TabIndex")));
            this.txtDiscoveryScopeComps.Text = resources.GetString("txtDiscoveryScopeComps.Text");
            this.txtDiscoveryScopeComps.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtDiscoveryScopeComps.TextAlign")));
            this.txtDiscoveryScopeComps.Visible = ((bool)(resources.GetObject("txtDiscoveryScopeComps.Visible")));
            this.txtDiscoveryScopeComps.WordWrap = ((bool)(resources.GetObject("txtDiscoveryScopeComps.WordWrap")));
            this.txtDiscoveryScopeComps.TextChanged += new System.EventHandler(this.txtDiscoveryScopeComps_TextChanged);
            // 
            // DiscoveryOptions
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.txtDiscoveryScopeComps);
            this.Controls.Add(this.lblScanComps);
            this.Controls.Add(this.lblScanADC);
            this.Controls.Add(this.rbScanComps);
            this.Controls.Add(this.rbScanADC);
            this.Controls.Add(this.btnSelectContainer);
            this.Controls.Add(this.btnSelectComputer);
            this.Controls.Add(this.txtDiscoveryScopeADC);
            this.Controls.Add(this.btnDefinePorts);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "DiscoveryOptions";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Load += new System.EventHandler(this.DiscoveryOptions_Load);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Asks NetWkstaGetInfo at level 100 about the local machine (null server name) and returns
        /// its langroup field, the domain or workgroup name.
        /// </summary>
        private string GetDomain()
        {
            string domainname = string.Empty;

            IntPtr info;
            NetApi32.NetWkstaGetInfo(null, 100, out info);
            // The structure is copied out with PtrToStructure before the buffer is freed, because
            // info is invalid after NetApiBufferFree.
            NetApi32.WKSTA_INFO_100 sbi =
                (NetApi32.WKSTA_INFO_100)Marshal.PtrToStructure(
                info,
                typeof(NetApi32.WKSTA_INFO_100));
            NetApi32.NetApiBufferFree(info);

            domainname = sbi.langroup;

            info = IntPtr.Zero;
            return domainname;
        }

		#region Public methods
		public override void OnFirstSelect()
		{
			base.OnFirstSelect();

			this.m_ports = new string[] { "80", "8080", "443" };

            try
            {
                // Binds to the domain root, whose distinguishedName is, for example,
                // "DC=corp,DC=com"; the box then reads "corp.com/DC=corp,DC=com". Any failure here
                // is swallowed and leaves the box text as loaded from resources.
                using (DirectoryEntry deRoot = new DirectoryEntry(string.Format("LDAP://{0}", GetDomain())))
                {
                    string defaultNamingContext = deRoot.Properties["distinguishedName"].Value.ToString();

                    // The scope is stored as "<dns name>/<distinguished name>", the same shape
                    // btnSelectContainer_Click produces.
                    this.txtDiscoveryScopeADC.Text = string.Format("{0}/{1}", GetFQDN(defaultNamingContext), defaultNamingContext);
                }
            }
            catch { }
		}

		public override void OnSelecting( Quest.WizardProcess.Wizard.UI.WizardControlEventArgs e )
		{
			base.OnSelecting( e );
            // Re-evaluated on every entry so Finish reflects the current scope and ports.
            SetButtonsState();
		}
		#endregion

        private void SetButtonsState()
        {
            // Only the scope of the selected mode counts; text left in the other box is ignored.
            string scope = rbScanADC.Checked ? txtDiscoveryScopeADC.Text : txtDiscoveryScopeComps.Text;

            bool res = ((scope != string.Empty ) && 
                        (m_ports.Count != 0));

            txtDiscoveryScopeADC.Enabled = rbScanADC.Checked;            
            btnSelectContainer.Enabled = rbScanADC.Checked;

            txtDiscoveryScopeComps.Enabled = !rbScanADC.Checked;
            btnSelectComputer.Enabled = !rbScanADC.Checked;

            // Finish is the only wizard button this page drives.
            WizardForm.SetButtonEnabled(WizardButtonType.Finish, res);
        }

		#region Event handlers

        private void btnDefinePorts_Click( object sender, EventArgs e )
		{
            PortsDialog frm = new PortsDialog();
            // Seeds the dialog with the current list; on Cancel m_ports is left untouched.
            if (m_ports != null)
            {
                frm.Items = m_ports;
            }

            if (frm.ShowDialog() == DialogResult.OK)
            {
                m_ports = frm.Items;
            }

            // Needed even without typing, since the dialog may return an empty list that must
            // disable Finish.
            SetButtonsState();
		}

		private void btnSelectComputer_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (DsObjectPicker opPicker = new DsObjectPicker())
				{
					// Names come back in NT form; two picks become "A, B" in the computers box.
					opPicker.ReturnFormat = ReturnFormat.NtFormat;
					if (opPicker.InvodeDialog(ParentForm.Handle))
					{
                        // Cleared first so a new pick replaces, rather than appends to, the
                        // previous list; each change fires TextChanged and so SetButtonsState.
                        txtDiscoveryScopeComps.Text = string.Empty;
                        for (int objIndex = 0; objIndex < opPicker.ReturnValues.Length; objIndex++)
                        {
                            m_ScanDomain = false;
                            txtDiscoveryScopeComps.Text += (objIndex == 0) ? string.Format("{0}", opPicker.ReturnValues[objIndex].ToString()) :
                                                               string.Format(", {0}", opPicker.ReturnValues[objIndex].ToString());

                            m_UserScope = false;
                        }

					}
				}
			}
			catch(Exception x)
			{
				m_Logger.LogError(x, SeverityEnum.Error, true);
			}
		}


		private void btnSelectContainer_Click(object sender, System.EventArgs e)
		{
            DsBrowseForContainer opPicker = new DsBrowseForContainer();
            opPicker.Caption = GetString("CAP_CONTAINER_PICKER");
            opPicker.Title = GetString("TITLE_CONTAINER_PICKER");
            string adPath = string.Empty;
            // adPath receives a distinguished name; empty or null results leave the box unchanged.
            if (opPicker.BrowseForPrincipal(ParentForm.Handle, ref adPath))
            {
                if ((null != adPath) && (adPath != string.Empty))
                {
                    m_ScanDomain = true;

                    // Same "<dns name>/<distinguished name>" shape as OnFirstSelect builds.
                    txtDiscoveryScopeADC.Text = string.Format("{0}/{1}", GetFQDN(adPath), adPath);
                    m_UserScope = false;
                }
            }
		}

        /// <summary>
        /// The greedy match runs from the first "dc=" to the end. Then ",dc=" becomes "." and the
        /// leading "dc=" is dropped. "OU=Sales,DC=corp,DC=com" becomes "DC=corp,DC=com", then
        /// "DC=corp.com", then "corp.com". Input with no "dc=" yields an empty string.
        /// </summary>
        private string GetFQDN(string ou)
        {
            string res = string.Empty;
            Regex r = new Regex(@"dc=(.)+", RegexOptions.Compiled | RegexOptions.IgnoreCase);
            Match m = r.Match(ou);

            res = Regex.Replace(m.Value, ",dc=", ".", RegexOptions.IgnoreCase);
            res = Regex.Replace(res, "dc=", string.Empty, RegexOptions.IgnoreCase);

            return res;
        }

		private void txtDiscoveryScope_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
		}
		#endregion

        private void DiscoveryOptions_Load(object sender, EventArgs e)
        {

        }

        private void txtDiscoveryScope_TextChanged(object sender, EventArgs e)
        {
            m_UserScope = true;
            SetButtonsState();
        }

        private void rbScanADC_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonsState();
        }

        private void rbScanComps_CheckedChanged(object sender, EventArgs e)
        {
            SetButtonsState();
        }

        private void txtDiscoveryScopeComps_TextChanged(object sender, EventArgs e)
        {
            m_UserScope = true;
            SetButtonsState();
        }

		#region IDiscoveryOptions Members

		public ICollection Ports
		{
			set
			{
				this.m_ports = value;
			}
			get
			{
				return this.m_ports;
			}
		}

		/// <summary>
		/// Derived from the radio button at read time, true for container mode.
		/// </summary>
		public bool ScanDomain
		{
			get
			{
				m_ScanDomain = rbScanADC.Checked;
				return m_ScanDomain;
			}
		}

		public string DiscoveryScope
		{
			get
			{
				// Returns the raw text of the active box, including any edits typed after
				// browsing.
				return rbScanADC.Checked ? txtDiscoveryScopeADC.Text : txtDiscoveryScopeComps.Text;
			}
		}


		#endregion
	}
}
