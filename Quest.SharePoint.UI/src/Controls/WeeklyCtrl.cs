/*
 * Provides a user control for editing a weekly recurrence: a week interval (1 to 9999) plus seven
 * day check boxes. The Schedule getter packs these into a Weekly value and the setter loads one
 * back. While the setter runs, m_IsInit is set so that ValueChanged is not raised. Banner builds a
 * readable summary from the checked boxes' control names, which GetDays turns into day
 * abbreviations.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	public class WeeklyCtrl : UserControl, IScheduleCtrl
	{
		/// <summary>
		/// Ordered Monday to Sunday, so index i maps to DayOfWeek (i + 1) % 7. Schedule and GetDays
		/// both depend on this order.
		/// </summary>
		private CheckBox[] m_DayCheckBoxArray;	// Array of day selectors

		private System.Windows.Forms.Label m_lblEvery;
		private System.Windows.Forms.Label m_lblWeek;
		private NumericUpDownEx m_numUDWeek;
		private System.Windows.Forms.CheckBox m_chkMon;
		private System.Windows.Forms.CheckBox m_chkTue;
		private System.Windows.Forms.CheckBox m_chkWed;
		private System.Windows.Forms.CheckBox m_chkSun;
		private System.Windows.Forms.CheckBox m_chkSat;
		private System.Windows.Forms.CheckBox m_chkThu;
		private System.Windows.Forms.CheckBox m_chkFri;
		private System.Windows.Forms.GroupBox m_grpWeekly;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		DateTime m_StartTime;
		/// <summary>
		/// True only while the Schedule setter is loading values; AnyValueCheckedChanged checks it
		/// to stay silent.
		/// </summary>
		bool m_IsInit;

		public event EventHandler ValueChanged;

		public WeeklyCtrl()
		{
			InitializeComponent();

			// Create day checkbox array
			m_DayCheckBoxArray = new CheckBox[7];
			m_DayCheckBoxArray[0] = this.m_chkMon;
			m_DayCheckBoxArray[1] = this.m_chkTue;
			m_DayCheckBoxArray[2] = this.m_chkWed;
			m_DayCheckBoxArray[3] = this.m_chkThu;
			m_DayCheckBoxArray[4] = this.m_chkFri;
			m_DayCheckBoxArray[5] = this.m_chkSat;
			m_DayCheckBoxArray[6] = this.m_chkSun;

			for (int i = 0; i < 7; i++)
			{
				m_DayCheckBoxArray[i].CheckedChanged += new EventHandler(AnyValueCheckedChanged);
			}
			m_numUDWeek.ValueChanged += new EventHandler(AnyValueCheckedChanged);
            // Makes Monday the default day. This raises CheckedChanged, but no outside handler can
            // be attached yet.
            m_chkMon.Checked = true;
		}

		public string GroupBoxName
		{
			set
			{
				// The caller's text becomes a prefix to the localized weekly caption.
				m_grpWeekly.Text = value + Language.GetString("Scheduling._Weekly");
			}
		}

		#region IScheduleCtrl

		public ValueType Schedule
		{
			get
			{
				Weekly weekly = new Weekly();
				weekly.NumberOfWeek = (int)m_numUDWeek.Value;

				int total = 0;
				for (int i = 0; i < m_DayCheckBoxArray.Length; i++)
				{
					if (m_DayCheckBoxArray[i].Checked) total++;
				}

				weekly.Days = new DayOfWeek[total];
				total = 0;
				for (int i = 0; i < m_DayCheckBoxArray.Length; i++)
				{
					if (m_DayCheckBoxArray[i].Checked)
					{
						// Maps the array index to a DayOfWeek value: i = 0 (Mon) gives 1, and i =
						// 6 (Sun) gives 0, Sunday's value.
						weekly.Days[total++] = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), (Convert.ToInt32(i+1) != 7 ? (Convert.ToInt32(i+1)) : 0).ToString());
					}
				}
				return (ValueType)weekly;
			}
			set
			{
				// Stops the check and numeric changes below from raising ValueChanged one by one.
				m_IsInit = true;
				Weekly weekly = (Weekly)value;
				m_numUDWeek.Value = (decimal)weekly.NumberOfWeek;
				// Clears every box first, so days left out of the incoming value end up unchecked.
				for (int i = 0; i < m_DayCheckBoxArray.Length; i++)
					m_DayCheckBoxArray[i].Checked = false;

				for (int i = 0; i < weekly.Days.Length; i++)
				{
					int k = Convert.ToInt32(weekly.Days[i]);
					// Reverses the getter's mapping: Sunday (0) goes to index 6, and Wednesday (3)
					// goes to index 2.
					m_DayCheckBoxArray[k != 0 ? k-1: 6].Checked = true;
				}
				m_IsInit = false;
			}
		}

		public DateTime StartTime
		{
			get { return m_StartTime; }
			set { m_StartTime = value; }
		}


		public string Banner
		{
			get
			{
				// Collect the days
				string strDays = GetDays();
				// No checked days gives an empty banner.
				if (string.Empty == strDays) return string.Empty;
				System.Text.StringBuilder sbBanner = new StringBuilder();
				sbBanner.AppendFormat("{0}{1}{2}", Language.GetString("Scheduling._every_"), strDays, Language.GetString("Scheduling._of_every_"));
				// Adds the count only for intervals above one. With an interval of 1, the literal
				// "week" is appended.
				if (m_numUDWeek.Value > 1)
					sbBanner.AppendFormat("{0}{1}", m_numUDWeek.Value.ToString(), Language.GetString("Scheduling._weeks"));
				else
					sbBanner.Append("week");
				return sbBanner.ToString();
			}
		}
		#endregion IScheduleCtrl

		/// <summary>
		/// Disposes the child controls and the day boxes, then calls the base Dispose, which in
		/// turn reaches Dispose(bool).
		/// </summary>
		public void Dispose()
		{
			this.m_grpWeekly.Dispose();
			this.m_lblEvery.Dispose();
			this.m_numUDWeek.Dispose();
			this.m_lblWeek.Dispose();
			for (int i = 0; i < this.m_DayCheckBoxArray.Length; i++)
			{
				this.m_DayCheckBoxArray[i].Dispose();
			}
			base.Dispose();		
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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WeeklyCtrl));
			this.m_grpWeekly = new System.Windows.Forms.GroupBox();
			this.m_chkFri = new System.Windows.Forms.CheckBox();
			this.m_chkSun = new System.Windows.Forms.CheckBox();
			this.m_chkSat = new System.Windows.Forms.CheckBox();
			this.m_chkThu = new System.Windows.Forms.CheckBox();
			this.m_chkWed = new System.Windows.Forms.CheckBox();
			this.m_chkTue = new System.Windows.Forms.CheckBox();
			this.m_chkMon = new System.Windows.Forms.CheckBox();
			this.m_lblWeek = new System.Windows.Forms.Label();
			this.m_numUDWeek = new NumericUpDownEx();
			this.m_lblEvery = new System.Windows.Forms.Label();
			this.m_grpWeekly.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDWeek)).BeginInit();
			this.SuspendLayout();
			// 
			// m_grpWeekly
			// 
			this.m_grpWeekly.AccessibleDescription = resources.GetString("m_grpWeekly.AccessibleDescription");
			this.m_grpWeekly.AccessibleName = resources.GetString("m_grpWeekly.AccessibleName");
			this.m_grpWeekly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_grpWeekly.Anchor")));
			this.m_grpWeekly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_grpWeekly.BackgroundImage")));
			this.m_grpWeekly.Controls.Add(this.m_chkFri);
			this.m_grpWeekly.Controls.Add(this.m_chkSun);
			this.m_grpWeekly.Controls.Add(this.m_chkSat);
			this.m_grpWeekly.Controls.Add(this.m_chkThu);
			this.m_grpWeekly.Controls.Add(this.m_chkWed);
			this.m_grpWeekly.Controls.Add(this.m_chkTue);
			this.m_grpWeekly.Controls.Add(this.m_chkMon);
			this.m_grpWeekly.Controls.Add(this.m_lblWeek);
			this.m_grpWeekly.Controls.Add(this.m_numUDWeek);
			this.m_grpWeekly.Controls.Add(this.m_lblEvery);
			this.m_grpWeekly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_grpWeekly.Dock")));
			this.m_grpWeekly.Enabled = ((bool)(resources.GetObject("m_grpWeekly.Enabled")));
			this.m_grpWeekly.Font = ((System.Drawing.Font)(resources.GetObject("m_grpWeekly.Font")));
			this.m_grpWeekly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_grpWeekly.ImeMode")));
			this.m_grpWeekly.Location = ((System.Drawing.Point)(resources.GetObject("m_grpWeekly.Location")));
			this.m_grpWeekly.Name = "m_grpWeekly";
			this.m_grpWeekly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_grpWeekly.RightToLeft")));
			this.m_grpWeekly.Size = ((System.Drawing.Size)(resources.GetObject("m_grpWeekly.Size")));
			this.m_grpWeekly.TabIndex = ((int)(resources.GetObject("m_grpWeekly.TabIndex")));
            this.m_grpWeekly.TabStop = false;
			this.m_grpWeekly.Text = resources.GetString("m_grpWeekly.Text");
			this.m_grpWeekly.Visible = ((bool)(resources.GetObject("m_grpWeekly.Visible")));
			// 
			// m_chkFri
			// 
			this.m_chkFri.AccessibleDescription = resources.GetString("m_chkFri.AccessibleDescription");
			this.m_chkFri.AccessibleName = resources.GetString("m_chkFri.AccessibleName");
			this.m_chkFri.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkFri.Anchor")));
			this.m_chkFri.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkFri.Appearance")));
			this.m_chkFri.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkFri.BackgroundImage")));
			this.m_chkFri.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkFri.CheckAlign")));
			this.m_chkFri.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkFri.Dock")));
			this.m_chkFri.Enabled = ((bool)(resources.GetObject("m_chkFri.Enabled")));
			this.m_chkFri.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkFri.FlatStyle")));
			this.m_chkFri.Font = ((System.Drawing.Font)(resources.GetObject("m_chkFri.Font")));
			this.m_chkFri.Image = ((System.Drawing.Image)(resources.GetObject("m_chkFri.Image")));
			this.m_chkFri.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkFri.ImageAlign")));
			this.m_chkFri.ImageIndex = ((int)(resources.GetObject("m_chkFri.ImageIndex")));
			this.m_chkFri.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkFri.ImeMode")));
			this.m_chkFri.Location = ((System.Drawing.Point)(resources.GetObject("m_chkFri.Location")));
			this.m_chkFri.Name = "m_chkFri";
			this.m_chkFri.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkFri.RightToLeft")));
			this.m_chkFri.Size = ((System.Drawing.Size)(resources.GetObject("m_chkFri.Size")));
			this.m_chkFri.TabIndex = ((int)(resources.GetObject("m_chkFri.TabIndex")));
			this.m_chkFri.Text = resources.GetString("m_chkFri.Text");
			this.m_chkFri.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkFri.TextAlign")));
			this.m_chkFri.Visible = ((bool)(resources.GetObject("m_chkFri.Visible")));
			// 
			// m_chkSun
			// 
			this.m_chkSun.AccessibleDescription = resources.GetString("m_chkSun.AccessibleDescription");
			this.m_chkSun.AccessibleName = resources.GetString("m_chkSun.AccessibleName");
			this.m_chkSun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkSun.Anchor")));
			this.m_chkSun.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkSun.Appearance")));
			this.m_chkSun.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkSun.BackgroundImage")));
			this.m_chkSun.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSun.CheckAlign")));
			this.m_chkSun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkSun.Dock")));
			this.m_chkSun.Enabled = ((bool)(resources.GetObject("m_chkSun.Enabled")));
			this.m_chkSun.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkSun.FlatStyle")));
			this.m_chkSun.Font = ((System.Drawing.Font)(resources.GetObject("m_chkSun.Font")));
			this.m_chkSun.Image = ((System.Drawing.Image)(resources.GetObject("m_chkSun.Image")));
			this.m_chkSun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSun.ImageAlign")));
			this.m_chkSun.ImageIndex = ((int)(resources.GetObject("m_chkSun.ImageIndex")));
			this.m_chkSun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkSun.ImeMode")));
			this.m_chkSun.Location = ((System.Drawing.Point)(resources.GetObject("m_chkSun.Location")));
			this.m_chkSun.Name = "m_chkSun";
			this.m_chkSun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkSun.RightToLeft")));
			this.m_chkSun.Size = ((System.Drawing.Size)(resources.GetObject("m_chkSun.Size")));
			this.m_chkSun.TabIndex = ((int)(resources.GetObject("m_chkSun.TabIndex")));
			this.m_chkSun.Text = resources.GetString("m_chkSun.Text");
			this.m_chkSun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSun.TextAlign")));
			this.m_chkSun.Visible = ((bool)(resources.GetObject("m_chkSun.Visible")));
			// 
			// m_chkSat
			// 
			this.m_chkSat.AccessibleDescription = resources.GetString("m_chkSat.AccessibleDescription");
			this.m_chkSat.AccessibleName = resources.GetString("m_chkSat.AccessibleName");
			this.m_chkSat.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkSat.Anchor")));
			this.m_chkSat.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkSat.Appearance")));
			this.m_chkSat.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkSat.BackgroundImage")));
			this.m_chkSat.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSat.CheckAlign")));
			this.m_chkSat.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkSat.Dock")));
			this.m_chkSat.Enabled = ((bool)(resources.GetObject("m_chkSat.Enabled")));
			this.m_chkSat.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkSat.FlatStyle")));
			this.m_chkSat.Font = ((System.Drawing.Font)(resources.GetObject("m_chkSat.Font")));
			this.m_chkSat.Image = ((System.Drawing.Image)(resources.GetObject("m_chkSat.Image")));
			this.m_chkSat.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSat.ImageAlign")));
			this.m_chkSat.ImageIndex = ((int)(resources.GetObject("m_chkSat.ImageIndex")));
			this.m_chkSat.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkSat.ImeMode")));
			this.m_chkSat.Location = ((System.Drawing.Point)(resources.GetObject("m_chkSat.Location")));
			this.m_chkSat.Name = "m_chkSat";
			this.m_chkSat.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkSat.RightToLeft")));
			this.m_chkSat.Size = ((System.Drawing.Size)(resources.GetObject("m_chkSat.Size")));
			this.m_chkSat.TabIndex = ((int)(resources.GetObject("m_chkSat.TabIndex")));
			this.m_chkSat.Text = resources.GetString("m_chkSat.Text");
			this.m_chkSat.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkSat.TextAlign")));
			this.m_chkSat.Visible = ((bool)(resources.GetObject("m_chkSat.Visible")));
			// 
			// m_chkThu
			// 
			this.m_chkThu.AccessibleDescription = resources.GetString("m_chkThu.AccessibleDescription");
			this.m_chkThu.AccessibleName = resources.GetString("m_chkThu.AccessibleName");
			this.m_chkThu.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkThu.Anchor")));
			this.m_chkThu.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkThu.Appearance")));
			this.m_chkThu.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkThu.BackgroundImage")));
			this.m_chkThu.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkThu.CheckAlign")));
			this.m_chkThu.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkThu.Dock")));
			this.m_chkThu.Enabled = ((bool)(resources.GetObject("m_chkThu.Enabled")));
			this.m_chkThu.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkThu.FlatStyle")));
			this.m_chkThu.Font = ((System.Drawing.Font)(resources.GetObject("m_chkThu.Font")));
			this.m_chkThu.Image = ((System.Drawing.Image)(resources.GetObject("m_chkThu.Image")));
			this.m_chkThu.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkThu.ImageAlign")));
			this.m_chkThu.ImageIndex = ((int)(resources.GetObject("m_chkThu.ImageIndex")));
			this.m_chkThu.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkThu.ImeMode")));
			this.m_chkThu.Location = ((System.Drawing.Point)(resources.GetObject("m_chkThu.Location")));
			this.m_chkThu.Name = "m_chkThu";
			this.m_chkThu.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkThu.RightToLeft")));
			this.m_chkThu.Size = ((System.Drawing.Size)(resources.GetObject("m_chkThu.Size")));
			this.m_chkThu.TabIndex = ((int)(resources.GetObject("m_chkThu.TabIndex")));
			this.m_chkThu.Text = resources.GetString("m_chkThu.Text");
			this.m_chkThu.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkThu.TextAlign")));
			this.m_chkThu.Visible = ((bool)(resources.GetObject("m_chkThu.Visible")));
			// 
			// m_chkWed
			// 
			this.m_chkWed.AccessibleDescription = resources.GetString("m_chkWed.AccessibleDescription");
			this.m_chkWed.AccessibleName = resources.GetString("m_chkWed.AccessibleName");
			this.m_chkWed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkWed.Anchor")));
			this.m_chkWed.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkWed.Appearance")));
			this.m_chkWed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkWed.BackgroundImage")));
			this.m_chkWed.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkWed.CheckAlign")));
			this.m_chkWed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkWed.Dock")));
			this.m_chkWed.Enabled = ((bool)(resources.GetObject("m_chkWed.Enabled")));
			this.m_chkWed.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkWed.FlatStyle")));
			this.m_chkWed.Font = ((System.Drawing.Font)(resources.GetObject("m_chkWed.Font")));
			this.m_chkWed.Image = ((System.Drawing.Image)(resources.GetObject("m_chkWed.Image")));
			this.m_chkWed.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkWed.ImageAlign")));
			this.m_chkWed.ImageIndex = ((int)(resources.GetObject("m_chkWed.ImageIndex")));
			this.m_chkWed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkWed.ImeMode")));
			this.m_chkWed.Location = ((System.Drawing.Point)(resources.GetObject("m_chkWed.Location")));
			this.m_chkWed.Name = "m_chkWed";
			this.m_chkWed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkWed.RightToLeft")));
			this.m_chkWed.Size = ((System.Drawing.Size)(resources.GetObject("m_chkWed.Size")));
			this.m_chkWed.TabIndex = ((int)(resources.GetObject("m_chkWed.TabIndex")));
			this.m_chkWed.Text = resources.GetString("m_chkWed.Text");
			this.m_chkWed.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkWed.TextAlign")));
			this.m_chkWed.Visible = ((bool)(resources.GetObject("m_chkWed.Visible")));
			// 
			// m_chkTue
			// 
			this.m_chkTue.AccessibleDescription = resources.GetString("m_chkTue.AccessibleDescription");
			this.m_chkTue.AccessibleName = resources.GetString("m_chkTue.AccessibleName");
			this.m_chkTue.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkTue.Anchor")));
			this.m_chkTue.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkTue.Appearance")));
			this.m_chkTue.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkTue.BackgroundImage")));
			this.m_chkTue.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkTue.CheckAlign")));
			this.m_chkTue.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkTue.Dock")));
			this.m_chkTue.Enabled = ((bool)(resources.GetObject("m_chkTue.Enabled")));
			this.m_chkTue.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkTue.FlatStyle")));
			this.m_chkTue.Font = ((System.Drawing.Font)(resources.GetObject("m_chkTue.Font")));
			this.m_chkTue.Image = ((System.Drawing.Image)(resources.GetObject("m_chkTue.Image")));
			this.m_chkTue.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkTue.ImageAlign")));
			this.m_chkTue.ImageIndex = ((int)(resources.GetObject("m_chkTue.ImageIndex")));
			this.m_chkTue.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkTue.ImeMode")));
			this.m_chkTue.Location = ((System.Drawing.Point)(resources.GetObject("m_chkTue.Location")));
			this.m_chkTue.Name = "m_chkTue";
			this.m_chkTue.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkTue.RightToLeft")));
			this.m_chkTue.Size = ((System.Drawing.Size)(resources.GetObject("m_chkTue.Size")));
			this.m_chkTue.TabIndex = ((int)(resources.GetObject("m_chkTue.TabIndex")));
			this.m_chkTue.Text = resources.GetString("m_chkTue.Text");
			this.m_chkTue.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkTue.TextAlign")));
			this.m_chkTue.Visible = ((bool)(resources.GetObject("m_chkTue.Visible")));
			// 
			// m_chkMon
			// 
			this.m_chkMon.AccessibleDescription = resources.GetString("m_chkMon.AccessibleDescription");
			this.m_chkMon.AccessibleName = resources.GetString("m_chkMon.AccessibleName");
			this.m_chkMon.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkMon.Anchor")));
			this.m_chkMon.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkMon.Appearance")));
			this.m_chkMon.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkMon.BackgroundImage")));
			this.m_chkMon.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkMon.CheckAlign")));
			this.m_chkMon.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkMon.Dock")));
			this.m_chkMon.Enabled = ((bool)(resources.GetObject("m_chkMon.Enabled")));
			this.m_chkMon.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkMon.FlatStyle")));
			this.m_chkMon.Font = ((System.Drawing.Font)(resources.GetObject("m_chkMon.Font")));
			this.m_chkMon.Image = ((System.Drawing.Image)(resources.GetObject("m_chkMon.Image")));
			this.m_chkMon.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkMon.ImageAlign")));
			this.m_chkMon.ImageIndex = ((int)(resources.GetObject("m_chkMon.ImageIndex")));
			this.m_chkMon.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkMon.ImeMode")));
			this.m_chkMon.Location = ((System.Drawing.Point)(resources.GetObject("m_chkMon.Location")));
			this.m_chkMon.Name = "m_chkMon";
			this.m_chkMon.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkMon.RightToLeft")));
			this.m_chkMon.Size = ((System.Drawing.Size)(resources.GetObject("m_chkMon.Size")));
			this.m_chkMon.TabIndex = ((int)(resources.GetObject("m_chkMon.TabIndex")));
			this.m_chkMon.Text = resources.GetString("m_chkMon.Text");
			this.m_chkMon.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkMon.TextAlign")));
			this.m_chkMon.Visible = ((bool)(resources.GetObject("m_chkMon.Visible")));
			// 
			// m_lblWeek
			// 
			this.m_lblWeek.AccessibleDescription = resources.GetString("m_lblWeek.AccessibleDescription");
			this.m_lblWeek.AccessibleName = resources.GetString("m_lblWeek.AccessibleName");
			this.m_lblWeek.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblWeek.Anchor")));
			this.m_lblWeek.AutoSize = ((bool)(resources.GetObject("m_lblWeek.AutoSize")));
			this.m_lblWeek.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblWeek.Dock")));
			this.m_lblWeek.Enabled = ((bool)(resources.GetObject("m_lblWeek.Enabled")));
			this.m_lblWeek.Font = ((System.Drawing.Font)(resources.GetObject("m_lblWeek.Font")));
			this.m_lblWeek.Image = ((System.Drawing.Image)(resources.GetObject("m_lblWeek.Image")));
			this.m_lblWeek.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblWeek.ImageAlign")));
			this.m_lblWeek.ImageIndex = ((int)(resources.GetObject("m_lblWeek.ImageIndex")));
			this.m_lblWeek.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblWeek.ImeMode")));
			this.m_lblWeek.Location = ((System.Drawing.Point)(resources.GetObject("m_lblWeek.Location")));
			this.m_lblWeek.Name = "m_lblWeek";
			this.m_lblWeek.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblWeek.RightToLeft")));
			this.m_lblWeek.Size = ((System.Drawing.Size)(resources.GetObject("m_lblWeek.Size")));
			this.m_lblWeek.TabIndex = ((int)(resources.GetObject("m_lblWeek.TabIndex")));
			this.m_lblWeek.Text = resources.GetString("m_lblWeek.Text");
			this.m_lblWeek.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblWeek.TextAlign")));
			this.m_lblWeek.Visible = ((bool)(resources.GetObject("m_lblWeek.Visible")));
			// 
			// m_numUDWeek
			// 
			this.m_numUDWeek.AccessibleDescription = resources.GetString("m_numUDWeek.AccessibleDescription");
			this.m_numUDWeek.AccessibleName = resources.GetString("m_numUDWeek.AccessibleName");
			this.m_numUDWeek.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numUDWeek.Anchor")));
			this.m_numUDWeek.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numUDWeek.Dock")));
			this.m_numUDWeek.Enabled = ((bool)(resources.GetObject("m_numUDWeek.Enabled")));
			this.m_numUDWeek.Font = ((System.Drawing.Font)(resources.GetObject("m_numUDWeek.Font")));
			this.m_numUDWeek.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numUDWeek.ImeMode")));
			this.m_numUDWeek.Location = ((System.Drawing.Point)(resources.GetObject("m_numUDWeek.Location")));
			this.m_numUDWeek.Maximum = new decimal(new int[] {
															 9999,
															 0,
															 0,
															 0});
			this.m_numUDWeek.Minimum = new decimal(new int[] {
															 1,
															 0,
															 0,
															 0});
			this.m_numUDWeek.Name = "m_numUDWeek";
			this.m_numUDWeek.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numUDWeek.RightToLeft")));
			this.m_numUDWeek.Size = ((System.Drawing.Size)(resources.GetObject("m_numUDWeek.Size")));
			this.m_numUDWeek.TabIndex = ((int)(resources.GetObject("m_numUDWeek.TabIndex")));
			this.m_numUDWeek.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numUDWeek.TextAlign")));
			this.m_numUDWeek.ThousandsSeparator = ((bool)(resources.GetObject("m_numUDWeek.ThousandsSeparator")));
			this.m_numUDWeek.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numUDWeek.UpDownAlign")));
			this.m_numUDWeek.Value = new decimal(new int[] {
															   1,
															   0,
															   0,
															   0});
			this.m_numUDWeek.Visible = ((bool)(resources.GetObject("m_numUDWeek.Visible")));
			// 
			// m_lblEvery
			// 
			this.m_lblEvery.AccessibleDescription = resources.GetString("m_lblEvery.AccessibleDescription");
			this.m_lblEvery.AccessibleName = resources.GetString("m_lblEvery.AccessibleName");
			this.m_lblEvery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblEvery.Anchor")));
			this.m_lblEvery.AutoSize = ((bool)(resources.GetObject("m_lblEvery.AutoSize")));
			this.m_lblEvery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblEvery.Dock")));
			this.m_lblEvery.Enabled = ((bool)(resources.GetObject("m_lblEvery.Enabled")));
			this.m_lblEvery.Font = ((System.Drawing.Font)(resources.GetObject("m_lblEvery.Font")));
			this.m_lblEvery.Image = ((System.Drawing.Image)(resources.GetObject("m_lblEvery.Image")));
			this.m_lblEvery.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblEvery.ImageAlign")));
			this.m_lblEvery.ImageIndex = ((int)(resources.GetObject("m_lblEvery.ImageIndex")));
			this.m_lblEvery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblEvery.ImeMode")));
			this.m_lblEvery.Location = ((System.Drawing.Point)(resources.GetObject("m_lblEvery.Location")));
			this.m_lblEvery.Name = "m_lblEvery";
			this.m_lblEvery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblEvery.RightToLeft")));
			this.m_lblEvery.Size = ((System.Drawing.Size)(resources.GetObject("m_lblEvery.Size")));
			this.m_lblEvery.TabIndex = ((int)(resources.GetObject("m_lblEvery.TabIndex")));
			this.m_lblEvery.Text = resources.GetString("m_lblEvery.Text");
			this.m_lblEvery.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblEvery.TextAlign")));
			this.m_lblEvery.Visible = ((bool)(resources.GetObject("m_lblEvery.Visible")));
			// 
			// WeeklyCtrl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_grpWeekly);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "WeeklyCtrl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.m_grpWeekly.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_numUDWeek)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion	// Code generated by the Windows Form Designer.
		#region helpers

		string GetDays()
		{
			// Concatenate the day abbreviations
			StringBuilder sbResult = new StringBuilder();

			int i = 0;
			for (int j = 0; j < m_DayCheckBoxArray.Length; j++)
			{
				if (m_DayCheckBoxArray[j].Checked)
				{
					sbResult.Append(m_DayCheckBoxArray[j].Name + ',');
					// Removes the 5-character "m_chk" prefix at the start of the newest entry.
					// Each finished entry, such as "Mon,", is 4 characters long. Example:
					// "m_chkMon," becomes "Mon,"; then "Mon,m_chkTue," loses its prefix at index 4
					// and becomes "Mon,Tue,".
					sbResult.Remove(i * 4, 5);	// Remove the "m_chk" prefix
					i++;
				}
			}

			// remove last ',' if any
			if (string.Empty != sbResult.ToString()) sbResult.Remove(sbResult.Length - 1, 1);

			return sbResult.ToString();
		}

		// Day check box or week count changed event handler
		private void AnyValueCheckedChanged(object sender, EventArgs e)
		{
			// Sends both check box and week count changes on as one ValueChanged event, except
			// during the Schedule setter.
			if (null != ValueChanged && !m_IsInit) ValueChanged(this, e);
		}

		#endregion helpers
	}
}
