/*
 * Wizard page that shows the job's schedules as lines of text and offers a run-now option; the
 * schedules are edited in a dialog that the page creates and owns. Clicking Change opens that
 * dialog. On OK the page enables Finish only when a task is scheduled, marks itself changed and
 * redraws the list. Entering the page redraws the list from the dialog, replacing whatever
 * SchedulesStrings last set.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.SharePoint.UI.Controls;
using Quest.PinaColada.ConfigurationStorage;
using Quest.WizardProcess;

namespace Quest.SharePoint.Reporting.UI.Pages{
	public class Scheduling : WizardPageBase, IScheduling {
		private CheckBox        chkRunNow;
        private ISchedulingDialog m_schedDlg;
		private Button          btnChange;
		private TextBox         txtSchedules;
		private Label           lblRunNowDescr;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Set only after the dialog closes with OK; nothing on this page resets it.
		/// </summary>
		private bool                            m_changed = false;

		public Scheduling(){   
			InitializeComponent();

            m_schedDlg = new SchedulingDialog();
            m_schedDlg.IsMultiply = true;

			BannerCaption             = GetString( "RPS_WIZ_CAP_SCHED"             );
			BannerText                = GetString( "RPS_WIZ_DESCR_SCHED"           );
			chkRunNow.Text            = GetString( "RPS_WIZ_CAP_SCHED_CHKRUNNOW"   );
			btnChange.Text            = GetString( "RPS_WIZ_CAP_SCHED_BTNCHANGE"   );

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
		private void LoadCollection(ICollection coll){
			// Clearing first keeps repeated loads from stacking up; each item is then written with
			// a newline after it, so two schedules give two lines and an empty collection leaves
			// the box blank.
			this.txtSchedules.Text = "";
			foreach( object s in coll )   {
				this.txtSchedules.Text += s.ToString();
                this.txtSchedules.Text += System.Environment.NewLine;
			}
		}
		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Scheduling));
			this.chkRunNow = new System.Windows.Forms.CheckBox();
			this.btnChange = new System.Windows.Forms.Button();
			this.txtSchedules = new System.Windows.Forms.TextBox();
			this.lblRunNowDescr = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// chkRunNow
			// 
			this.chkRunNow.AccessibleDescription = ((string)(resources.GetObject("chkRunNow.AccessibleDescription")));
			this.chkRunNow.AccessibleName = ((string)(resources.GetObject("chkRunNow.AccessibleName")));
			this.chkRunNow.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkRunNow.Anchor")));
			this.chkRunNow.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkRunNow.Appearance")));
			this.chkRunNow.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkRunNow.BackgroundImage")));
			this.chkRunNow.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkRunNow.CheckAlign")));
			this.chkRunNow.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkRunNow.Dock")));
			this.chkRunNow.Enabled = ((bool)(resources.GetObject("chkRunNow.Enabled")));
			this.chkRunNow.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkRunNow.FlatStyle")));
			this.chkRunNow.Font = ((System.Drawing.Font)(resources.GetObject("chkRunNow.Font")));
			this.chkRunNow.Image = ((System.Drawing.Image)(resources.GetObject("chkRunNow.Image")));
			this.chkRunNow.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkRunNow.ImageAlign")));
			this.chkRunNow.ImageIndex = ((int)(resources.GetObject("chkRunNow.ImageIndex")));
			this.chkRunNow.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkRunNow.ImeMode")));
			this.chkRunNow.Location = ((System.Drawing.Point)(resources.GetObject("chkRunNow.Location")));
			this.chkRunNow.Name = "chkRunNow";
			this.chkRunNow.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkRunNow.RightToLeft")));
			this.chkRunNow.Size = ((System.Drawing.Size)(resources.GetObject("chkRunNow.Size")));
			this.chkRunNow.TabIndex = ((int)(resources.GetObject("chkRunNow.TabIndex")));
			this.chkRunNow.Text = resources.GetString("chkRunNow.Text");
			this.chkRunNow.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkRunNow.TextAlign")));
			this.chkRunNow.Visible = ((bool)(resources.GetObject("chkRunNow.Visible")));
			// 
			// btnChange
			// 
			this.btnChange.AccessibleDescription = ((string)(resources.GetObject("btnChange.AccessibleDescription")));
			this.btnChange.AccessibleName = ((string)(resources.GetObject("btnChange.AccessibleName")));
			this.btnChange.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnChange.Anchor")));
			this.btnChange.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnChange.BackgroundImage")));
			this.btnChange.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnChange.Dock")));
			this.btnChange.Enabled = ((bool)(resources.GetObject("btnChange.Enabled")));
			this.btnChange.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnChange.FlatStyle")));
			this.btnChange.Font = ((System.Drawing.Font)(resources.GetObject("btnChange.Font")));
			this.btnChange.Image = ((System.Drawing.Image)(resources.GetObject("btnChange.Image")));
			this.btnChange.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnChange.ImageAlign")));
			this.btnChange.ImageIndex = ((int)(resources.GetObject("btnChange.ImageIndex")));
			this.btnChange.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnChange.ImeMode")));
			this.btnChange.Location = ((System.Drawing.Point)(resources.GetObject("btnChange.Location")));
			this.btnChange.Name = "btnChange";
			this.btnChange.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnChange.RightToLeft")));
			this.btnChange.Size = ((System.Drawing.Size)(resources.GetObject("btnChange.Size")));
			this.btnChange.TabIndex = ((int)(resources.GetObject("btnChange.TabIndex")));
			this.btnChange.Text = resources.GetString("btnChange.Text");
			this.btnChange.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnChange.TextAlign")));
			this.btnChange.Visible = ((bool)(resources.GetObject("btnChange.Visible")));
			this.btnChange.Click += new System.EventHandler(this.bntChange_Click);
			// 
			// txtSchedules
			// 
			this.txtSchedules.AccessibleDescription = ((string)(resources.GetObject("txtSchedules.AccessibleDescription")));
			this.txtSchedules.AccessibleName = ((string)(resources.GetObject("txtSchedules.AccessibleName")));
			this.txtSchedules.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtSchedules.Anchor")));
			this.txtSchedules.AutoSize = ((bool)(resources.GetObject("txtSchedules.AutoSize")));
			this.txtSchedules.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtSchedules.BackgroundImage")));
			this.txtSchedules.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtSchedules.Dock")));
			this.txtSchedules.Enabled = ((bool)(resources.GetObject("txtSchedules.Enabled")));
			this.txtSchedules.Font = ((System.Drawing.Font)(resources.GetObject("txtSchedules.Font")));
			this.txtSchedules.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtSchedules.ImeMode")));
			this.txtSchedules.Location = ((System.Drawing.Point)(resources.GetObject("txtSchedules.Location")));
			this.txtSchedules.MaxLength = ((int)(resources.GetObject("txtSchedules.MaxLength")));
			this.txtSchedules.Multiline = ((bool)(resources.GetObject("txtSchedules.Multiline")));
			this.txtSchedules.Name = "txtSchedules";
			this.txtSchedules.PasswordChar = ((char)(resources.GetObject("txtSchedules.PasswordChar")));
			this.txtSchedules.ReadOnly = true;
			this.txtSchedules.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtSchedules.RightToLeft")));
			this.txtSchedules.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtSchedules.ScrollBars")));
			this.txtSchedules.Size = ((System.Drawing.Size)(resources.GetObject("txtSchedules.Size")));
			this.txtSchedules.TabIndex = ((int)(resources.GetObject("txtSchedules.TabIndex")));
			this.txtSchedules.Text = resources.GetString("txtSchedules.Text");
			this.txtSchedules.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtSchedules.TextAlign")));
			this.txtSchedules.Visible = ((bool)(resources.GetObject("txtSchedules.Visible")));
			this.txtSchedules.WordWrap = ((bool)(resources.GetObject("txtSchedules.WordWrap")));
			// 
			// lblRunNowDescr
			// 
			this.lblRunNowDescr.AccessibleDescription = ((string)(resources.GetObject("lblRunNowDescr.AccessibleDescription")));
			this.lblRunNowDescr.AccessibleName = ((string)(resources.GetObject("lblRunNowDescr.AccessibleName")));
			this.lblRunNowDescr.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblRunNowDescr.Anchor")));
			this.lblRunNowDescr.AutoSize = ((bool)(resources.GetObject("lblRunNowDescr.AutoSize")));
			this.lblRunNowDescr.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblRunNowDescr.Dock")));
			this.lblRunNowDescr.Enabled = ((bool)(resources.GetObject("lblRunNowDescr.Enabled")));
			this.lblRunNowDescr.Font = ((System.Drawing.Font)(resources.GetObject("lblRunNowDescr.Font")));
			this.lblRunNowDescr.Image = ((System.Drawing.Image)(resources.GetObject("lblRunNowDescr.Image")));
			this.lblRunNowDescr.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRunNowDescr.ImageAlign")));
			this.lblRunNowDescr.ImageIndex = ((int)(resources.GetObject("lblRunNowDescr.ImageIndex")));
			this.lblRunNowDescr.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblRunNowDescr.ImeMode")));
			this.lblRunNowDescr.Location = ((System.Drawing.Point)(resources.GetObject("lblRunNowDescr.Location")));
			this.lblRunNowDescr.Name = "lblRunNowDescr";
			this.lblRunNowDescr.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblRunNowDescr.RightToLeft")));
			this.lblRunNowDescr.Size = ((System.Drawing.Size)(resources.GetObject("lblRunNowDescr.Size")));
			this.lblRunNowDescr.TabIndex = ((int)(resources.GetObject("lblRunNowDescr.TabIndex")));
			this.lblRunNowDescr.Text = resources.GetString("lblRunNowDescr.Text");
			this.lblRunNowDescr.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblRunNowDescr.TextAlign")));
			this.lblRunNowDescr.Visible = ((bool)(resources.GetObject("lblRunNowDescr.Visible")));
			// 
			// Scheduling
			// 
			this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
			this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.lblRunNowDescr);
			this.Controls.Add(this.txtSchedules);
			this.Controls.Add(this.btnChange);
			this.Controls.Add(this.chkRunNow);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "Scheduling";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Enter += new System.EventHandler(this.Scheduling_Enter);
			this.ResumeLayout(false);

		}
		#endregion

		private void bntChange_Click(object sender, System.EventArgs e){
            if (m_schedDlg.ShowDialog() == DialogResult.OK)
            {
                WizardForm.SetButtonEnabled(Quest.WizardProcess.Wizard.WizardButtonType.Finish,
                    !m_schedDlg.IsTaskNotScheduled);
				m_changed = true;
				LoadCollection(m_schedDlg.SchedulesStrings);
			}
		}

		private void Scheduling_Enter(object sender, System.EventArgs e){
			LoadCollection(m_schedDlg.SchedulesStrings);
		}

		/// <summary>
		/// Fills the box directly; the next time the page is entered, the dialog's own list
		/// replaces it.
		/// </summary>
		public ICollection SchedulesStrings{
			set{
				LoadCollection(value);
			}
		}

		public bool RunNow{
			get{return chkRunNow.Checked;}
			set{chkRunNow.Checked = value;}
		}

        public ISchedulingDialog Scheduler
        {
            get 
            {
                return m_schedDlg;
            }
        }

		public bool Changed{
			get{return m_changed;}
		}
	}// ende of class ...
}// end of namespace ...
