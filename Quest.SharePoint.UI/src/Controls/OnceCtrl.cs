/*
 * Lets the user pick the single date of a one-time schedule and turns that date into a Once value
 * and a short banner text. Callers read and write the schedule through Schedule. ValueChanged
 * passes picker changes on to listeners, except while Schedule itself is loading a value, which
 * the m_IsInit flag marks.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.SharePoint.UI.Controls;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls {
	public class OnceCtrl :System.Windows.Forms.UserControl, IScheduleCtrl
	{
		private System.Windows.Forms.GroupBox m_grpOnce;
		private System.Windows.Forms.Label m_lblRun;
		private System.Windows.Forms.DateTimePicker m_dtpRunOn;
		private System.ComponentModel.Container components = null;
		private DateTime m_StartTime;
		/// <summary>
		/// True only while the Schedule setter writes the picker, so that change raises no
		/// ValueChanged.
		/// </summary>
		private bool m_IsInit = false;

		public OnceCtrl() {
			InitializeComponent();
			m_dtpRunOn.ValueChanged += new EventHandler(m_dtpRunOn_ValueChanged);
			m_dtpRunOn.Format = DateTimePickerFormat.Custom;
			// Shows the date in the current UI culture's long date pattern, with no time part.
			m_dtpRunOn.CustomFormat = System.Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern;
		}

		public string GroupBoxName{
			set {
				// Write-only: the caption is the given text followed by the localized suffix for
				// this schedule type.
				m_grpOnce.Text = value + Language.GetString("Scheduling._Once");
			}
		}//of GroupBoxName

		public ValueType Schedule{
			get{
				// Builds a new Once on each read from the picker's full DateTime value.
				return new Once(this.m_dtpRunOn.Value);
			}
			set{
				m_IsInit = true;
				// The cast throws if the value is not a Once.
				this.m_dtpRunOn.Value = ((Once)value).Date;
				m_IsInit = false;
			}
		}//of Schedule

		public DateTime StartTime{
			get{
				return this.m_StartTime;
			}
			set{
				// Only stored and returned; nothing else in this class reads it.
				this.m_StartTime = value;
			}
		}//of StartTime

  		public string Banner {
	        get {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Gives text with a leading space, such as " on " followed by the date in the
				// culture's short date format.
				sb.Append(" on " + m_dtpRunOn.Value.Date.ToString("d"));
				return sb.ToString();
			}//of get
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

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OnceCtrl));
            this.m_grpOnce = new System.Windows.Forms.GroupBox();
            this.m_dtpRunOn = new System.Windows.Forms.DateTimePicker();
            this.m_lblRun = new System.Windows.Forms.Label();
            this.m_grpOnce.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_grpOnce
            // 
            this.m_grpOnce.AccessibleDescription = resources.GetString("m_grpOnce.AccessibleDescription");
            this.m_grpOnce.AccessibleName = resources.GetString("m_grpOnce.AccessibleName");
            this.m_grpOnce.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_grpOnce.Anchor")));
            this.m_grpOnce.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_grpOnce.BackgroundImage")));
            this.m_grpOnce.Controls.Add(this.m_dtpRunOn);
            this.m_grpOnce.Controls.Add(this.m_lblRun);
            this.m_grpOnce.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_grpOnce.Dock")));
            this.m_grpOnce.Enabled = ((bool)(resources.GetObject("m_grpOnce.Enabled")));
            this.m_grpOnce.Font = ((System.Drawing.Font)(resources.GetObject("m_grpOnce.Font")));
            this.m_grpOnce.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_grpOnce.ImeMode")));
            this.m_grpOnce.Location = ((System.Drawing.Point)(resources.GetObject("m_grpOnce.Location")));
            this.m_grpOnce.Name = "m_grpOnce";
            this.m_grpOnce.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_grpOnce.RightToLeft")));
            this.m_grpOnce.Size = ((System.Drawing.Size)(resources.GetObject("m_grpOnce.Size")));
            this.m_grpOnce.TabIndex = ((int)(resources.GetObject("m_grpOnce.TabIndex")));
            this.m_grpOnce.TabStop = false;
            this.m_grpOnce.Text = resources.GetString("m_grpOnce.Text");
            this.m_grpOnce.Visible = ((bool)(resources.GetObject("m_grpOnce.Visible")));
            // 
            // m_dtpRunOn
            // 
            this.m_dtpRunOn.AccessibleDescription = resources.GetString("m_dtpRunOn.AccessibleDescription");
            this.m_dtpRunOn.AccessibleName = resources.GetString("m_dtpRunOn.AccessibleName");
            this.m_dtpRunOn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dtpRunOn.Anchor")));
            this.m_dtpRunOn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_dtpRunOn.BackgroundImage")));
            this.m_dtpRunOn.CalendarFont = ((System.Drawing.Font)(resources.GetObject("m_dtpRunOn.CalendarFont")));
            this.m_dtpRunOn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dtpRunOn.Dock")));
            this.m_dtpRunOn.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_dtpRunOn.DropDownAlign")));
            this.m_dtpRunOn.Enabled = ((bool)(resources.GetObject("m_dtpRunOn.Enabled")));
            this.m_dtpRunOn.Font = ((System.Drawing.Font)(resources.GetObject("m_dtpRunOn.Font")));
            this.m_dtpRunOn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dtpRunOn.ImeMode")));
            this.m_dtpRunOn.Location = ((System.Drawing.Point)(resources.GetObject("m_dtpRunOn.Location")));
            this.m_dtpRunOn.MinDate = new System.DateTime(2004, 1, 1, 0, 0, 0, 0);
            this.m_dtpRunOn.Name = "m_dtpRunOn";
            this.m_dtpRunOn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dtpRunOn.RightToLeft")));
            this.m_dtpRunOn.Size = ((System.Drawing.Size)(resources.GetObject("m_dtpRunOn.Size")));
            this.m_dtpRunOn.TabIndex = ((int)(resources.GetObject("m_dtpRunOn.TabIndex")));
            this.m_dtpRunOn.Visible = ((bool)(resources.GetObject("m_dtpRunOn.Visible")));
            // 
            // m_lblRun
            // 
            this.m_lblRun.AccessibleDescription = resources.GetString("m_lblRun.AccessibleDescription");
            this.m_lblRun.AccessibleName = resources.GetString("m_lblRun.AccessibleName");
            this.m_lblRun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblRun.Anchor")));
            this.m_lblRun.AutoSize = ((bool)(resources.GetObject("m_lblRun.AutoSize")));
            this.m_lblRun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblRun.Dock")));
            this.m_lblRun.Enabled = ((bool)(resources.GetObject("m_lblRun.Enabled")));
            this.m_lblRun.Font = ((System.Drawing.Font)(resources.GetObject("m_lblRun.Font")));
            this.m_lblRun.Image = ((System.Drawing.Image)(resources.GetObject("m_lblRun.Image")));
            this.m_lblRun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRun.ImageAlign")));
            this.m_lblRun.ImageIndex = ((int)(resources.GetObject("m_lblRun.ImageIndex")));
            this.m_lblRun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblRun.ImeMode")));
            this.m_lblRun.Location = ((System.Drawing.Point)(resources.GetObject("m_lblRun.Location")));
            this.m_lblRun.Name = "m_lblRun";
            this.m_lblRun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblRun.RightToLeft")));
            this.m_lblRun.Size = ((System.Drawing.Size)(resources.GetObject("m_lblRun.Size")));
            this.m_lblRun.TabIndex = ((int)(resources.GetObject("m_lblRun.TabIndex")));
            this.m_lblRun.Text = resources.GetString("m_lblRun.Text");
            this.m_lblRun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRun.TextAlign")));
            this.m_lblRun.Visible = ((bool)(resources.GetObject("m_lblRun.Visible")));
            // 
            // OnceCtrl
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.m_grpOnce);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "OnceCtrl";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.m_grpOnce.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Raised for user changes to the picked date, not for Schedule assignments.
		/// </summary>
		public event EventHandler ValueChanged;
		private void m_dtpRunOn_ValueChanged(object sender, EventArgs e) {
			// The null check skips the call when nothing has subscribed.
			if (this.ValueChanged != null && m_IsInit == false) 
				this.ValueChanged(this, e);
		}
	}//of class
}//of namespace
