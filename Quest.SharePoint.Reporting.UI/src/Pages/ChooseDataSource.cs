/*
 * This is a wizard page where the user picks which kinds of data to collect, and each data-source
 * checkbox sets or clears one bit of an integer mask. Writing the mask through IChooseDataSource
 * ticks the boxes, and their CheckedChanged handlers then recompute the same bits. Ticking the
 * user or server box may also tick the pre-configure box. That depends on CheckForConstraint and
 * on a flag that latches when the page is entered. Entering the page refreshes the Next button and
 * picks a radio button. Collect-all ticks the user, server and storage boxes and locks them.
 */
using System;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;
using Quest.SharePoint.Reporting.UI.Controls;


namespace Quest.SharePoint.Reporting.UI.Pages
{
	public class ChooseDataSource : WizardPageBase, IChooseDataSource
	{
		System.Windows.Forms.CheckBox chkUser;
		System.Windows.Forms.CheckBox chkServer;
		System.Windows.Forms.CheckBox chkStorage;
		/// <summary>
		/// Starts at 0 and is changed only by the checkbox handlers and the WhatToCollectMask
		/// setter.
		/// </summary>
		private int m_mask;
		/// <summary>
		/// The byte is promoted to int in the mask expressions, so m_mask &amp; ~USER clears only
		/// USER's bits and keeps every other bit.
		/// </summary>
		byte USER = Convert.ToByte(Quest.SharePoint.Reporting.GatheringJobCollectMaskFlags.UserActivity);
		byte SERVER = Convert.ToByte(Quest.SharePoint.Reporting.GatheringJobCollectMaskFlags.ServerPerformance);
		byte STORAGE = Convert.ToByte(Quest.SharePoint.Reporting.GatheringJobCollectMaskFlags.ContentStorage);
		byte CONFIG = Convert.ToByte(Quest.SharePoint.Reporting.GatheringJobCollectMaskFlags.ConfigSetApplication);
		private System.Windows.Forms.CheckBox chkConfig;
		private System.Windows.Forms.CheckBox chkPreConfigure;
		private System.Windows.Forms.RadioButton rbCollectAll;
		private System.Windows.Forms.RadioButton rbCollectSelected;
		/// <summary>
		/// When false, ticking user or server never ticks pre-configure automatically.
		/// </summary>
		bool m_check = true;
        /// <summary>
        /// Latched to true in the Enter handler, and nothing in this class resets it. Once true,
        /// the user and server handlers stop ticking pre-configure.
        /// </summary>
        bool m_preconfiAalreadyChecked = false;
        /// <summary>
        /// Ensures a new job gets the collect-all default only on its first entry, so a later
        /// return keeps the user's radio choice.
        /// </summary>
        bool m_firstRun;
        bool m_isEditJob = false;
        /// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChooseDataSource()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This must run after InitializeComponent, which creates the controls. These localized
			// texts replace the texts loaded from resources.
			this.BannerCaption = this.GetString("RPS_WIZ_CAP_DATASOURCE");
			this.BannerText = this.GetString("RPS_WIZ_DESCR_DATASOURCE");
			this.chkUser.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_CHKUSER");
			this.chkServer.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_CHKSERVER");
			this.chkStorage.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_CHKSTORAGE");
            this.chkPreConfigure.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_CHKPRECONFIGURE");
			this.chkConfig.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_CHKCONFIG");
            this.rbCollectAll.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_RBCOLLECTALL");
            this.rbCollectSelected.Text = GetString("RPS_WIZ_DESCR_DATASOURCE_RBCOLLECTSELECTED");
            m_firstRun = true;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChooseDataSource));
            this.chkUser = new System.Windows.Forms.CheckBox();
            this.chkServer = new System.Windows.Forms.CheckBox();
            this.chkStorage = new System.Windows.Forms.CheckBox();
            this.chkConfig = new System.Windows.Forms.CheckBox();
            this.chkPreConfigure = new System.Windows.Forms.CheckBox();
            this.rbCollectAll = new System.Windows.Forms.RadioButton();
            this.rbCollectSelected = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // chkUser
            // 
            this.chkUser.AccessibleDescription = resources.GetString("chkUser.AccessibleDescription");
            this.chkUser.AccessibleName = resources.GetString("chkUser.AccessibleName");
            this.chkUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkUser.Anchor")));
            this.chkUser.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkUser.Appearance")));
            this.chkUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkUser.BackgroundImage")));
            this.chkUser.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUser.CheckAlign")));
            this.chkUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkUser.Dock")));
            this.chkUser.Enabled = ((bool)(resources.GetObject("chkUser.Enabled")));
            this.chkUser.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkUser.FlatStyle")));
            this.chkUser.Font = ((System.Drawing.Font)(resources.GetObject("chkUser.Font")));
            this.chkUser.Image = ((System.Drawing.Image)(resources.GetObject("chkUser.Image")));
            this.chkUser.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUser.ImageAlign")));
            this.chkUser.ImageIndex = ((int)(resources.GetObject("chkUser.ImageIndex")));
            this.chkUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkUser.ImeMode")));
            this.chkUser.Location = ((System.Drawing.Point)(resources.GetObject("chkUser.Location")));
            this.chkUser.Name = "chkUser";
            this.chkUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkUser.RightToLeft")));
            this.chkUser.Size = ((System.Drawing.Size)(resources.GetObject("chkUser.Size")));
            this.chkUser.TabIndex = ((int)(resources.GetObject("chkUser.TabIndex")));
            this.chkUser.Text = resources.GetString("chkUser.Text");
            this.chkUser.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkUser.TextAlign")));
            this.chkUser.Visible = ((bool)(resources.GetObject("chkUser.Visible")));
            this.chkUser.CheckedChanged += new System.EventHandler(this.chkUser_CheckedChanged);
            // 
            // chkServer
            // 
            this.chkServer.AccessibleDescription = resources.GetString("chkServer.AccessibleDescription");
            this.chkServer.AccessibleName = resources.GetString("chkServer.AccessibleName");
            this.chkServer.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkServer.Anchor")));
            this.chkServer.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkServer.Appearance")));
            this.chkServer.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkServer.BackgroundImage")));
            this.chkServer.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkServer.CheckAlign")));
            this.chkServer.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkServer.Dock")));
            this.chkServer.Enabled = ((bool)(resources.GetObject("chkServer.Enabled")));
            this.chkServer.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkServer.FlatStyle")));
            this.chkServer.Font = ((System.Drawing.Font)(resources.GetObject("chkServer.Font")));
            this.chkServer.Image = ((System.Drawing.Image)(resources.GetObject("chkServer.Image")));
            this.chkServer.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkServer.ImageAlign")));
            this.chkServer.ImageIndex = ((int)(resources.GetObject("chkServer.ImageIndex")));
            this.chkServer.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkServer.ImeMode")));
            this.chkServer.Location = ((System.Drawing.Point)(resources.GetObject("chkServer.Location")));
            this.chkServer.Name = "chkServer";
            this.chkServer.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkServer.RightToLeft")));
            this.chkServer.Size = ((System.Drawing.Size)(resources.GetObject("chkServer.Size")));
            this.chkServer.TabIndex = ((int)(resources.GetObject("chkServer.TabIndex")));
            this.chkServer.Text = resources.GetString("chkServer.Text");
            this.chkServer.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkServer.TextAlign")));
            this.chkServer.Visible = ((bool)(resources.GetObject("chkServer.Visible")));
            this.chkServer.CheckedChanged += new System.EventHandler(this.chkServer_CheckedChanged);
            // 
            // chkStorage
            // 
            this.chkStorage.AccessibleDescription = resources.GetString("chkStorage.AccessibleDescription");
            this.chkStorage.AccessibleName = resources.GetString("chkStorage.AccessibleName");
            this.chkStorage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkStorage.Anchor")));
            this.chkStorage.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkStorage.Appearance")));
            this.chkStorage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkStorage.BackgroundImage")));
            this.chkStorage.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStorage.CheckAlign")));
            this.chkStorage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkStorage.Dock")));
            this.chkStorage.Enabled = ((bool)(resources.GetObject("chkStorage.Enabled")));
            this.chkStorage.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkStorage.FlatStyle")));
            this.chkStorage.Font = ((System.Drawing.Font)(resources.GetObject("chkStorage.Font")));
            this.chkStorage.Image = ((System.Drawing.Image)(resources.GetObject("chkStorage.Image")));
            this.chkStorage.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStorage.ImageAlign")));
            this.chkStorage.ImageIndex = ((int)(resources.GetObject("chkStorage.ImageIndex")));
            this.chkStorage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkStorage.ImeMode")));
            this.chkStorage.Location = ((System.Drawing.Point)(resources.GetObject("chkStorage.Location")));
            this.chkStorage.Name = "chkStorage";
            this.chkStorage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkStorage.RightToLeft")));
            this.chkStorage.Size = ((System.Drawing.Size)(resources.GetObject("chkStorage.Size")));
            this.chkStorage.TabIndex = ((int)(resources.GetObject("chkStorage.TabIndex")));
            this.chkStorage.Text = resources.GetString("chkStorage.Text");
            this.chkStorage.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkStorage.TextAlign")));
            this.chkStorage.Visible = ((bool)(resources.GetObject("chkStorage.Visible")));
            this.chkStorage.CheckedChanged += new System.EventHandler(this.chkStorage_CheckedChanged);
            // 
            // chkConfig
            // 
            this.chkConfig.AccessibleDescription = resources.GetString("chkConfig.AccessibleDescription");
            this.chkConfig.AccessibleName = resources.GetString("chkConfig.AccessibleName");
            this.chkConfig.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkConfig.Anchor")));
            this.chkConfig.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkConfig.Appearance")));
            this.chkConfig.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkConfig.BackgroundImage")));
            this.chkConfig.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConfig.CheckAlign")));
            this.chkConfig.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkConfig.Dock")));
            this.chkConfig.Enabled = ((bool)(resources.GetObject("chkConfig.Enabled")));
            this.chkConfig.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkConfig.FlatStyle")));
            this.chkConfig.Font = ((System.Drawing.Font)(resources.GetObject("chkConfig.Font")));
            this.chkConfig.Image = ((System.Drawing.Image)(resources.GetObject("chkConfig.Image")));
            this.chkConfig.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConfig.ImageAlign")));
            this.chkConfig.ImageIndex = ((int)(resources.GetObject("chkConfig.ImageIndex")));
            this.chkConfig.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkConfig.ImeMode")));
            this.chkConfig.Location = ((System.Drawing.Point)(resources.GetObject("chkConfig.Location")));
            this.chkConfig.Name = "chkConfig";
            this.chkConfig.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkConfig.RightToLeft")));
            this.chkConfig.Size = ((System.Drawing.Size)(resources.GetObject("chkConfig.Size")));
            this.chkConfig.TabIndex = ((int)(resources.GetObject("chkConfig.TabIndex")));
            this.chkConfig.Text = resources.GetString("chkConfig.Text");
            this.chkConfig.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkConfig.TextAlign")));
            this.chkConfig.Visible = ((bool)(resources.GetObject("chkConfig.Visible")));
            this.chkConfig.CheckedChanged += new System.EventHandler(this.chkConfig_CheckedChanged);
            // 
            // chkPreConfigure
            // 
            this.chkPreConfigure.AccessibleDescription = resources.GetString("chkPreConfigure.AccessibleDescription");
            this.chkPreConfigure.AccessibleName = resources.GetString("chkPreConfigure.AccessibleName");
            this.chkPreConfigure.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkPreConfigure.Anchor")));
            this.chkPreConfigure.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkPreConfigure.Appearance")));
            this.chkPreConfigure.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkPreConfigure.BackgroundImage")));
            this.chkPreConfigure.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPreConfigure.CheckAlign")));
            this.chkPreConfigure.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkPreConfigure.Dock")));
            this.chkPreConfigure.Enabled = ((bool)(resources.GetObject("chkPreConfigure.Enabled")));
            this.chkPreConfigure.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkPreConfigure.FlatStyle")));
            this.chkPreConfigure.Font = ((System.Drawing.Font)(resources.GetObject("chkPreConfigure.Font")));
            this.chkPreConfigure.Image = ((System.Drawing.Image)(resources.GetObject("chkPreConfigure.Image")));
            this.chkPreConfigure.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPreConfigure.ImageAlign")));
            this.chkPreConfigure.ImageIndex = ((int)(resources.GetObject("chkPreConfigure.ImageIndex")));
            this.chkPreConfigure.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkPreConfigure.ImeMode")));
            this.chkPreConfigure.Location = ((System.Drawing.Point)(resources.GetObject("chkPreConfigure.Location")));
            this.chkPreConfigure.Name = "chkPreConfigure";
            this.chkPreConfigure.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkPreConfigure.RightToLeft")));
            this.chkPreConfigure.Size = ((System.Drawing.Size)(resources.GetObject("chkPreConfigure.Size")));
            this.chkPreConfigure.TabIndex = ((int)(resources.GetObject("chkPreConfigure.TabIndex")));
            this.chkPreConfigure.Text = resources.GetString("chkPreConfigure.Text");
            this.chkPreConfigure.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkPreConfigure.TextAlign")));
            this.chkPreConfigure.Visible = ((bool)(resources.GetObject("chkPreConfigure.Visible")));
            // 
            // rbCollectAll
            // 
            this.rbCollectAll.AccessibleDescription = resources.GetString("rbCollectAll.AccessibleDescription");
            this.rbCollectAll.AccessibleName = resources.GetString("rbCollectAll.AccessibleName");
            this.rbCollectAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbCollectAll.Anchor")));
            this.rbCollectAll.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbCollectAll.Appearance")));
            this.rbCollectAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbCollectAll.BackgroundImage")));
            this.rbCollectAll.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectAll.CheckAlign")));
            this.rbCollectAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbCollectAll.Dock")));
            this.rbCollectAll.Enabled = ((bool)(resources.GetObject("rbCollectAll.Enabled")));
            this.rbCollectAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbCollectAll.FlatStyle")));
            this.rbCollectAll.Font = ((System.Drawing.Font)(resources.GetObject("rbCollectAll.Font")));
            this.rbCollectAll.Image = ((System.Drawing.Image)(resources.GetObject("rbCollectAll.Image")));
            this.rbCollectAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectAll.ImageAlign")));
            this.rbCollectAll.ImageIndex = ((int)(resources.GetObject("rbCollectAll.ImageIndex")));
            this.rbCollectAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbCollectAll.ImeMode")));
            this.rbCollectAll.Location = ((System.Drawing.Point)(resources.GetObject("rbCollectAll.Location")));
            this.rbCollectAll.Name = "rbCollectAll";
            this.rbCollectAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbCollectAll.RightToLeft")));
            this.rbCollectAll.Size = ((System.Drawing.Size)(resources.GetObject("rbCollectAll.Size")));
            this.rbCollectAll.TabIndex = ((int)(resources.GetObject("rbCollectAll.TabIndex")));
            this.rbCollectAll.Text = resources.GetString("rbCollectAll.Text");
            this.rbCollectAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectAll.TextAlign")));
            this.rbCollectAll.Visible = ((bool)(resources.GetObject("rbCollectAll.Visible")));
            this.rbCollectAll.CheckedChanged += new System.EventHandler(this.rbCollectAll_CheckedChanged);
            // 
            // rbCollectSelected
            // 
            this.rbCollectSelected.AccessibleDescription = resources.GetString("rbCollectSelected.AccessibleDescription");
            this.rbCollectSelected.AccessibleName = resources.GetString("rbCollectSelected.AccessibleName");
            this.rbCollectSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbCollectSelected.Anchor")));
            this.rbCollectSelected.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbCollectSelected.Appearance")));
            this.rbCollectSelected.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbCollectSelected.BackgroundImage")));
            this.rbCollectSelected.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectSelected.CheckAlign")));
            this.rbCollectSelected.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbCollectSelected.Dock")));
            this.rbCollectSelected.Enabled = ((bool)(resources.GetObject("rbCollectSelected.Enabled")));
            this.rbCollectSelected.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbCollectSelected.FlatStyle")));
            this.rbCollectSelected.Font = ((System.Drawing.Font)(resources.GetObject("rbCollectSelected.Font")));
            this.rbCollectSelected.Image = ((System.Drawing.Image)(resources.GetObject("rbCollectSelected.Image")));
            this.rbCollectSelected.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectSelected.ImageAlign")));
            this.rbCollectSelected.ImageIndex = ((int)(resources.GetObject("rbCollectSelected.ImageIndex")));
            this.rbCollectSelected.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbCollectSelected.ImeMode")));
            this.rbCollectSelected.Location = ((System.Drawing.Point)(resources.GetObject("rbCollectSelected.Location")));
            this.rbCollectSelected.Name = "rbCollectSelected";
            this.rbCollectSelected.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbCollectSelected.RightToLeft")));
            this.rbCollectSelected.Size = ((System.Drawing.Size)(resources.GetObject("rbCollectSelected.Size")));
            this.rbCollectSelected.TabIndex = ((int)(resources.GetObject("rbCollectSelected.TabIndex")));
            this.rbCollectSelected.Text = resources.GetString("rbCollectSelected.Text");
            this.rbCollectSelected.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbCollectSelected.TextAlign")));
            this.rbCollectSelected.Visible = ((bool)(resources.GetObject("rbCollectSelected.Visible")));
            // 
            // ChooseDataSource
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.rbCollectSelected);
            this.Controls.Add(this.rbCollectAll);
            this.Controls.Add(this.chkPreConfigure);
            this.Controls.Add(this.chkConfig);
            this.Controls.Add(this.chkStorage);
            this.Controls.Add(this.chkServer);
            this.Controls.Add(this.chkUser);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ChooseDataSource";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.Enter += new System.EventHandler(this.ChooseDataSource_Enter);
            this.ResumeLayout(false);

        }
		#endregion


		private void chkUser_CheckedChanged(object sender, System.EventArgs e)
		{
			bool chkUser = ((System.Windows.Forms.CheckBox)sender).Checked;
			if(chkUser)
				m_mask = m_mask | USER;
			else
				m_mask = m_mask & ~USER;

			// Pre-configure is ticked only when this box becomes the first of user and server to
			// be ticked. When both end up unticked, pre-configure is cleared. If server was
			// already ticked, pre-configure is left alone.
			if(!this.chkServer.Checked && chkUser == true && this.m_check)
			{
                if (!m_preconfiAalreadyChecked)
                {
                    this.chkPreConfigure.Checked = true;
                }
			}
            else if(!chkUser && !this.chkServer.Checked)
			{
				this.chkPreConfigure.Checked = false;
			}

			nextWizardButtonOperate();

		}

		/// <summary>
		/// This mirrors the user handler with the two boxes swapped.
		/// </summary>
		private void chkServer_CheckedChanged(object sender, System.EventArgs e)
		{
			bool chkServer = ((System.Windows.Forms.CheckBox)sender).Checked;
			if(chkServer)
				m_mask = m_mask | SERVER;
			else
				m_mask = m_mask & ~SERVER;

			if(!this.chkUser.Checked && chkServer == true && this.m_check)
			{
                if (!m_preconfiAalreadyChecked)
                {
                    this.chkPreConfigure.Checked = true;
                }
			}
            else if(!chkServer && !this.chkUser.Checked)
			{
				this.chkPreConfigure.Checked = false;
			}
			nextWizardButtonOperate();
		}

		private void chkStorage_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((System.Windows.Forms.CheckBox)sender).Checked)
				m_mask = m_mask | STORAGE;
			else
				m_mask = m_mask & ~STORAGE;

			nextWizardButtonOperate();
		}

		/// <summary>
		/// Next is not refreshed here because the config bit alone never enables it.
		/// </summary>
		private void chkConfig_CheckedChanged(object sender, System.EventArgs e)
		{
			if(((System.Windows.Forms.CheckBox)sender).Checked)
				m_mask = m_mask | CONFIG;
			else
				m_mask = m_mask & ~CONFIG; 
		}

		private void nextWizardButtonOperate()
		{
			// Config and pre-configure do not count toward enabling Next.
			bool b = this.chkUser.Checked || this.chkServer.Checked || this.chkStorage.Checked;
			this.WizardForm.SetButtonEnabled(Quest.WizardProcess.Wizard.WizardButtonType.Next, b);			
		}

        int Quest.SharePoint.Reporting.UI.Pages.IChooseDataSource.WhatToCollectMask
        {
            get { return m_mask; }
            // The mask is stored first, and then each box is set from its bit. A box whose state
            // changes fires its handler, which rewrites the same bit and may tick pre-configure.
            // For example, USER|STORAGE ticks user and storage and clears server and config.
            set
            {
                m_mask = value;
                chkUser.Checked = (m_mask & USER) == USER;
                chkServer.Checked = (m_mask & SERVER) == SERVER;
                chkStorage.Checked = (m_mask & STORAGE) == STORAGE;
                chkConfig.Checked = (m_mask & CONFIG) == CONFIG;
            }
        }

        public bool CheckForConstraint 
        {
            get { return m_check; }
            set { m_check = value; }
        }

        public bool PreConfigureSPServers
        {
            get { return chkPreConfigure.Checked; }
            // No handler is attached to this box, so setting it changes nothing else.
            set { chkPreConfigure.Checked = value; }
        }

        public bool AlreadyPreConfigureSPServers
        {
            get { return this.m_preconfiAalreadyChecked; }
        }

        private void ChooseDataSource_Enter(object sender, System.EventArgs e)
        {
            nextWizardButtonOperate();

            if (!m_preconfiAalreadyChecked)
            {
                // This latches when user or server is ticked and either pre-configure is unticked
                // or an existing job is being edited.
                m_preconfiAalreadyChecked = (chkUser.Checked || chkServer.Checked) &&
                                            (!chkPreConfigure.Checked || m_isEditJob);
            }
            if (!m_isEditJob)
            {
                if (m_firstRun)
                {
                    this.rbCollectAll.Checked = true;
                    m_firstRun = false;
                }
            }
            else
	            this.rbCollectAll.Checked = chkUser.Checked && chkServer.Checked && chkStorage.Checked;
            // Keeps the two radios opposite. If collect-all becomes unchecked, its handler unticks
            // and re-enables the three boxes.
            this.rbCollectSelected.Checked = !this.rbCollectAll.Checked;

        }

        /// <summary>
        /// Unchecking collect-all clears the user, server and storage boxes as well as enabling
        /// them. Their handlers then clear their bits, clear pre-configure and disable Next.
        /// </summary>
        private void rbCollectAll_CheckedChanged(object sender, System.EventArgs e)
        {
            this.chkServer.Checked = rbCollectAll.Checked; 
            this.chkStorage.Checked = rbCollectAll.Checked; 
            this.chkUser.Checked = rbCollectAll.Checked; 

            this.chkServer.Enabled = !rbCollectAll.Checked; 
            this.chkStorage.Enabled = !rbCollectAll.Checked; 
            this.chkUser.Enabled = !rbCollectAll.Checked; 
        }

        /// <summary>
        /// This is write-only and affects only later Enter events.
        /// </summary>
        public bool IsEditJob
        {
            set { m_isEditJob = value;  }
        }
	}
}
