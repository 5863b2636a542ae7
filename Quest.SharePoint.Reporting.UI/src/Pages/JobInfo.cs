/*
 * Wizard page that collects a job's name and description and answers validation questions about
 * them for the surrounding wizard. The host must set Configurator and Job before reading
 * JobNameExist, because a changed name is checked against the store using the job's ID. Setting
 * Name also records that value as the baseline, so a name left unchanged is never reported as a
 * duplicate.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Reporting.UI.Pages{
	public class JobInfo : WizardPageBase, IJobInfo {
		private Label       lblJobName;
		private TextBox     txtJobName;
		private TextBox     txtDescr;
		private Label       lblDescription;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private IReportingConfigurationStore m_Configurator = null;
		private IGatheringJob                m_job          = null;
		/// <summary>
		/// Name last assigned through the Name setter; JobNameExist compares the trimmed box text
		/// with it.
		/// </summary>
		private string                       m_oldName     = null;

		public JobInfo(){
		
			InitializeComponent();
			
			BannerCaption    = GetString( "RPS_WIZ_CAP_JOBINFO"      );
			BannerText       = GetString( "RPS_WIZ_DESCR_JOBINFO"    );
			lblJobName.Text  = GetString( "RPS_WIZ_DESCR_JOBINFO_LBLJOB" );
			lblDescription.Text = GetString( "RPS_WIZ_DESCR_JOBINFO_LBLDESC" );

		}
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(JobInfo));
			this.lblJobName = new System.Windows.Forms.Label();
			this.txtJobName = new System.Windows.Forms.TextBox();
			this.txtDescr = new System.Windows.Forms.TextBox();
			this.lblDescription = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// lblJobName
			// 
			this.lblJobName.AccessibleDescription = ((string)(resources.GetObject("lblJobName.AccessibleDescription")));
			this.lblJobName.AccessibleName = ((string)(resources.GetObject("lblJobName.AccessibleName")));
			this.lblJobName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblJobName.Anchor")));
			this.lblJobName.AutoSize = ((bool)(resources.GetObject("lblJobName.AutoSize")));
			this.lblJobName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblJobName.Dock")));
			this.lblJobName.Enabled = ((bool)(resources.GetObject("lblJobName.Enabled")));
			this.lblJobName.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblJobName.Font = ((System.Drawing.Font)(resources.GetObject("lblJobName.Font")));
			this.lblJobName.Image = ((System.Drawing.Image)(resources.GetObject("lblJobName.Image")));
			this.lblJobName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblJobName.ImageAlign")));
			this.lblJobName.ImageIndex = ((int)(resources.GetObject("lblJobName.ImageIndex")));
			this.lblJobName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblJobName.ImeMode")));
			this.lblJobName.Location = ((System.Drawing.Point)(resources.GetObject("lblJobName.Location")));
			this.lblJobName.Name = "lblJobName";
			this.lblJobName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblJobName.RightToLeft")));
			this.lblJobName.Size = ((System.Drawing.Size)(resources.GetObject("lblJobName.Size")));
			this.lblJobName.TabIndex = ((int)(resources.GetObject("lblJobName.TabIndex")));
			this.lblJobName.Text = resources.GetString("lblJobName.Text");
			this.lblJobName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblJobName.TextAlign")));
			this.lblJobName.Visible = ((bool)(resources.GetObject("lblJobName.Visible")));
			// 
			// txtJobName
			// 
			this.txtJobName.AccessibleDescription = ((string)(resources.GetObject("txtJobName.AccessibleDescription")));
			this.txtJobName.AccessibleName = ((string)(resources.GetObject("txtJobName.AccessibleName")));
			this.txtJobName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtJobName.Anchor")));
			this.txtJobName.AutoSize = ((bool)(resources.GetObject("txtJobName.AutoSize")));
			this.txtJobName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtJobName.BackgroundImage")));
			this.txtJobName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtJobName.Dock")));
			this.txtJobName.Enabled = ((bool)(resources.GetObject("txtJobName.Enabled")));
			this.txtJobName.Font = ((System.Drawing.Font)(resources.GetObject("txtJobName.Font")));
			this.txtJobName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtJobName.ImeMode")));
			this.txtJobName.Location = ((System.Drawing.Point)(resources.GetObject("txtJobName.Location")));
			this.txtJobName.MaxLength = ((int)(resources.GetObject("txtJobName.MaxLength")));
			this.txtJobName.Multiline = ((bool)(resources.GetObject("txtJobName.Multiline")));
			this.txtJobName.Name = "txtJobName";
			this.txtJobName.PasswordChar = ((char)(resources.GetObject("txtJobName.PasswordChar")));
			this.txtJobName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtJobName.RightToLeft")));
			this.txtJobName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtJobName.ScrollBars")));
			this.txtJobName.Size = ((System.Drawing.Size)(resources.GetObject("txtJobName.Size")));
			this.txtJobName.TabIndex = ((int)(resources.GetObject("txtJobName.TabIndex")));
			this.txtJobName.Text = resources.GetString("txtJobName.Text");
			this.txtJobName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtJobName.TextAlign")));
			this.txtJobName.Visible = ((bool)(resources.GetObject("txtJobName.Visible")));
			this.txtJobName.WordWrap = ((bool)(resources.GetObject("txtJobName.WordWrap")));
			// 
			// txtDescr
			// 
			this.txtDescr.AcceptsReturn = true;
			this.txtDescr.AccessibleDescription = ((string)(resources.GetObject("txtDescr.AccessibleDescription")));
			this.txtDescr.AccessibleName = ((string)(resources.GetObject("txtDescr.AccessibleName")));
			this.txtDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtDescr.Anchor")));
			this.txtDescr.AutoSize = ((bool)(resources.GetObject("txtDescr.AutoSize")));
			this.txtDescr.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtDescr.BackgroundImage")));
			this.txtDescr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtDescr.Dock")));
			this.txtDescr.Enabled = ((bool)(resources.GetObject("txtDescr.Enabled")));
			this.txtDescr.Font = ((System.Drawing.Font)(resources.GetObject("txtDescr.Font")));
			this.txtDescr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtDescr.ImeMode")));
			this.txtDescr.Location = ((System.Drawing.Point)(resources.GetObject("txtDescr.Location")));
			this.txtDescr.MaxLength = ((int)(resources.GetObject("txtDescr.MaxLength")));
			this.txtDescr.Multiline = ((bool)(resources.GetObject("txtDescr.Multiline")));
			this.txtDescr.Name = "txtDescr";
			this.txtDescr.PasswordChar = ((char)(resources.GetObject("txtDescr.PasswordChar")));
			this.txtDescr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtDescr.RightToLeft")));
			this.txtDescr.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtDescr.ScrollBars")));
			this.txtDescr.Size = ((System.Drawing.Size)(resources.GetObject("txtDescr.Size")));
			this.txtDescr.TabIndex = ((int)(resources.GetObject("txtDescr.TabIndex")));
			this.txtDescr.Text = resources.GetString("txtDescr.Text");
			this.txtDescr.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtDescr.TextAlign")));
			this.txtDescr.Visible = ((bool)(resources.GetObject("txtDescr.Visible")));
			this.txtDescr.WordWrap = ((bool)(resources.GetObject("txtDescr.WordWrap")));
			// 
			// lblDescription
			// 
			this.lblDescription.AccessibleDescription = ((string)(resources.GetObject("lblDescription.AccessibleDescription")));
			this.lblDescription.AccessibleName = ((string)(resources.GetObject("lblDescription.AccessibleName")));
			this.lblDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblDescription.Anchor")));
			this.lblDescription.AutoSize = ((bool)(resources.GetObject("lblDescription.AutoSize")));
			this.lblDescription.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblDescription.Dock")));
			this.lblDescription.Enabled = ((bool)(resources.GetObject("lblDescription.Enabled")));
			this.lblDescription.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblDescription.Font = ((System.Drawing.Font)(resources.GetObject("lblDescription.Font")));
			this.lblDescription.Image = ((System.Drawing.Image)(resources.GetObject("lblDescription.Image")));
			this.lblDescription.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.ImageAlign")));
			this.lblDescription.ImageIndex = ((int)(resources.GetObject("lblDescription.ImageIndex")));
			this.lblDescription.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblDescription.ImeMode")));
			this.lblDescription.Location = ((System.Drawing.Point)(resources.GetObject("lblDescription.Location")));
			this.lblDescription.Name = "lblDescription";
			this.lblDescription.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblDescription.RightToLeft")));
			this.lblDescription.Size = ((System.Drawing.Size)(resources.GetObject("lblDescription.Size")));
			this.lblDescription.TabIndex = ((int)(resources.GetObject("lblDescription.TabIndex")));
			this.lblDescription.Text = resources.GetString("lblDescription.Text");
			this.lblDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblDescription.TextAlign")));
			this.lblDescription.Visible = ((bool)(resources.GetObject("lblDescription.Visible")));
			// 
			// JobInfo
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.txtDescr);
			this.Controls.Add(this.lblDescription);
			this.Controls.Add(this.txtJobName);
			this.Controls.Add(this.lblJobName);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			base.Name = "JobInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		public bool JobNameExist{
			get{
				bool bRes = false;
				// Trims the box in place, so checks read afterwards also see the trimmed text.
				txtJobName.Text = txtJobName.Text.Trim();
				if (m_oldName != txtJobName.Text){
					// The store is asked about a temporary job that carries the typed name and the
					// edited job's ID.
					IGatheringJob job = new GatheringJob();
					job.Name  = txtJobName.Text;
                    job.ID    = m_job.ID;
					bRes      = m_Configurator.IsJobNameExists(job);
				}
				return bRes;
			}
		}

		public string Name{
			get{
				return txtJobName.Text.Trim();
			}
			set{
				m_oldName          = value;
				this.txtJobName.Text = value;
			}
		}
	
		public string Description{
			get{
				return txtDescr.Text.Trim();
			}
			set{
				this.txtDescr.Text = value;
			}
		}

		public IReportingConfigurationStore Configurator{
			set{
				m_Configurator = value;
			}
		}

		public IGatheringJob Job{
			set{
				m_job = value;
			}
		}

		public bool NotValidJobName{
			get{
				// True when the text holds any character outside word characters, space and the
				// listed punctuation; for example, a slash or a comma makes the name invalid.
				return System.Text.RegularExpressions.Regex.IsMatch(txtJobName.Text,
																	@"[^\w ;.~!@#$%^&\-'`()+={}\[\]]");
			}
		}

        public bool ValidJobNameLenght
        {
            get
            {
                bool bRes = false;
                // Allows at most 200 characters: 200 passes, 201 fails.
                if (txtJobName.Text.Length < 201)
                    bRes = true;
                return bRes;
            }
        }

        public bool ValidDescriptionLenght
        {
            get
            {
                bool bRes = false;
                // The limit applies to the encoded text, so characters that HtmlEncode expands use
                // up more of the 2000 allowed.
                if (XSLTHelper.HtmlEncode(txtDescr.Text).Length < 2001)
                    bRes = true;
                return bRes;
            }
        }

	}// end of class ...
}// end of namespace ...
