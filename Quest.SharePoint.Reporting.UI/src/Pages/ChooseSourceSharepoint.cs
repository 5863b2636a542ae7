/*
 * Wizard page where the user either picks SharePoint servers into the target side of a
 * teeter-totter picker or ticks a checkbox to collect from all of them. Ticking the checkbox calls
 * MoveAllTargetToSource on the picker and disables it. IsValid, CollectAll, SharePoints and
 * SelectedServers expose this state through IChooseSourceSharepoint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.SharePoint.Reporting.UI.Pages
{
	public class ChooseSourceSharepoint : WizardPageBase, IChooseSourceSharepoint
	{
		private Quest.SharePoint.Reporting.UI.Controls.TeeterTotterControl teeterTotterControl1;
		private System.Windows.Forms.CheckBox chkCollectAll;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ChooseSourceSharepoint()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// These run after InitializeComponent, so the checkbox text from GetString replaces
			// the text loaded from resources there.
			BannerCaption = GetString("RPS_WIZ_CAP_SP");
			BannerText = GetString("RPS_WIZ_DESCR_SP");
			chkCollectAll.Text = GetString("RPS_WIZ_DESCR_SP_CHKCOLLECTALL");
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ChooseSourceSharepoint));
			this.teeterTotterControl1 = new Quest.SharePoint.Reporting.UI.Controls.TeeterTotterControl();
			this.chkCollectAll = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// teeterTotterControl1
			// 
			this.teeterTotterControl1.AccessibleDescription = resources.GetString("teeterTotterControl1.AccessibleDescription");
			this.teeterTotterControl1.AccessibleName = resources.GetString("teeterTotterControl1.AccessibleName");
			this.teeterTotterControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("teeterTotterControl1.Anchor")));
			this.teeterTotterControl1.AutoScroll = ((bool)(resources.GetObject("teeterTotterControl1.AutoScroll")));
			this.teeterTotterControl1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("teeterTotterControl1.AutoScrollMargin")));
			this.teeterTotterControl1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("teeterTotterControl1.AutoScrollMinSize")));
			this.teeterTotterControl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("teeterTotterControl1.BackgroundImage")));
			this.teeterTotterControl1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("teeterTotterControl1.Dock")));
			this.teeterTotterControl1.Enabled = ((bool)(resources.GetObject("teeterTotterControl1.Enabled")));
			this.teeterTotterControl1.Font = ((System.Drawing.Font)(resources.GetObject("teeterTotterControl1.Font")));
			this.teeterTotterControl1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("teeterTotterControl1.ImeMode")));
			this.teeterTotterControl1.Location = ((System.Drawing.Point)(resources.GetObject("teeterTotterControl1.Location")));
			this.teeterTotterControl1.Name = "teeterTotterControl1";
			this.teeterTotterControl1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("teeterTotterControl1.RightToLeft")));
			this.teeterTotterControl1.Size = ((System.Drawing.Size)(resources.GetObject("teeterTotterControl1.Size")));
			this.teeterTotterControl1.TabIndex = ((int)(resources.GetObject("teeterTotterControl1.TabIndex")));
			this.teeterTotterControl1.Visible = ((bool)(resources.GetObject("teeterTotterControl1.Visible")));
			// 
			// chkCollectAll
			// 
			this.chkCollectAll.AccessibleDescription = resources.GetString("chkCollectAll.AccessibleDescription");
			this.chkCollectAll.AccessibleName = resources.GetString("chkCollectAll.AccessibleName");
			this.chkCollectAll.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkCollectAll.Anchor")));
			this.chkCollectAll.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkCollectAll.Appearance")));
			this.chkCollectAll.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkCollectAll.BackgroundImage")));
			this.chkCollectAll.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCollectAll.CheckAlign")));
			this.chkCollectAll.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkCollectAll.Dock")));
			this.chkCollectAll.Enabled = ((bool)(resources.GetObject("chkCollectAll.Enabled")));
			this.chkCollectAll.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkCollectAll.FlatStyle")));
			this.chkCollectAll.Font = ((System.Drawing.Font)(resources.GetObject("chkCollectAll.Font")));
			this.chkCollectAll.Image = ((System.Drawing.Image)(resources.GetObject("chkCollectAll.Image")));
			this.chkCollectAll.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCollectAll.ImageAlign")));
			this.chkCollectAll.ImageIndex = ((int)(resources.GetObject("chkCollectAll.ImageIndex")));
			this.chkCollectAll.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkCollectAll.ImeMode")));
			this.chkCollectAll.Location = ((System.Drawing.Point)(resources.GetObject("chkCollectAll.Location")));
			this.chkCollectAll.Name = "chkCollectAll";
			this.chkCollectAll.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkCollectAll.RightToLeft")));
			this.chkCollectAll.Size = ((System.Drawing.Size)(resources.GetObject("chkCollectAll.Size")));
			this.chkCollectAll.TabIndex = ((int)(resources.GetObject("chkCollectAll.TabIndex")));
			this.chkCollectAll.Text = resources.GetString("chkCollectAll.Text");
			this.chkCollectAll.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkCollectAll.TextAlign")));
			this.chkCollectAll.Visible = ((bool)(resources.GetObject("chkCollectAll.Visible")));
			this.chkCollectAll.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
			// 
			// ChooseSourceSharepoint
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.teeterTotterControl1);
			this.Controls.Add(this.chkCollectAll);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ChooseSourceSharepoint";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
		{
			if ( chkCollectAll.Checked )
			{
				// Layout is suspended around the bulk move so the picker lays out once rather than
				// per item.
				teeterTotterControl1.SuspendLayout();
				teeterTotterControl1.MoveAllTargetToSource();
				teeterTotterControl1.ResumeLayout();
			}
			// Unticking re-enables the picker, but items moved while it was ticked are not moved
			// back.
			teeterTotterControl1.Enabled = ! chkCollectAll.Checked;
		}

		#region IChooseSourceSharepoint Members

		public bool IsValid
		{
			get	
			{
				// A null Target counts as no selection. The page is valid with at least one target
				// server or with collect-all ticked.
				if ( (teeterTotterControl1.Target != null && teeterTotterControl1.Target.Count > 0 ) || chkCollectAll.Checked )
				{
					return true;
				}

				return false;
			}
		}

		public bool CollectAll 
		{
			get	{ return chkCollectAll.Checked; }
			// Changing Checked raises CheckedChanged, so setting this also moves items and toggles
			// the picker.
			set { chkCollectAll.Checked = value; }
		}

		public Quest.SharePoint.Reporting.UI.Controls.ITeeterTotterControl SharePoints
		{
			get
			{
				return this.teeterTotterControl1;
			}
		}

		public Quest.SharePoint.Servers SelectedServers
		{
			get
			{
				return teeterTotterControl1.Target;
			}
		}

		#endregion
	}
}
