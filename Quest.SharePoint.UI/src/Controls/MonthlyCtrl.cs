/*
 * Edits a monthly schedule as either a fixed day of the month (1 to 31, per the up-down limits) or
 * an ordinal weekday such as "first Monday", applied to a set of months picked in a separate
 * dialog. The Schedule property converts the controls' state to a Monthly value and back, and
 * Banner builds a localized summary from the same controls. The inputs' change events and the
 * dialog's ValueChanged all route to AnyValueChanged, which raises this control's ValueChanged
 * unless m_IsInit marks a programmatic load. The months are held both in m_selectedMonths and in
 * the dialog; they are pushed into the dialog before it opens and read back after OK.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Container class for date-time selection between GUI objects and Schedule Value.
	/// </summary>
	public class MonthlyCtrl : System.Windows.Forms.UserControl, Quest.SharePoint.UI.Controls.IScheduleCtrl
	{
		#region private data filelds.
		private System.Windows.Forms.GroupBox m_grpMonthly;
		private System.Windows.Forms.RadioButton m_optDay;
		private System.Windows.Forms.Label m_lblMonths1;
		private System.Windows.Forms.Label m_lblMonths2;
		private System.Windows.Forms.Button m_btnSelect;
		private System.Windows.Forms.RadioButton m_optThe;
		private System.Windows.Forms.ComboBox m_cmbWeekNumber;
		private System.Windows.Forms.ComboBox m_cmbDay;
		private Quest.SharePoint.UI.Controls.NumericUpDownEx m_numUDDays;
		/// <summary>
		/// Reference to the Form that implements the month selection.
		/// </summary>
		private MonthsSelectionForm m_MonthsSelectionDialog;

		private DateTime m_StartTime;
		
		/// <summary>
		/// True only while the Schedule setter writes the controls, so the change events it
		/// triggers are not forwarded as ValueChanged.
		/// </summary>
		private bool m_IsInit;
		/// <summary>
		/// Array of selected months.
		/// </summary>
		private Months[] m_selectedMonths;
		#endregion
		#region Interface implementation.

		public event EventHandler ValueChanged;

		/// <summary>
		/// Property to set GroupBox name.
		/// </summary>
		public string GroupBoxName
		{
			set
			{
				// The localized monthly suffix is appended to whatever prefix the caller supplies.
				m_grpMonthly.Text = value + Quest.PinaColada.Utils.Language.GetString("Scheduling._Monthly");
			}
		}
		/// <summary>
		/// Property to transform current state of control to schedule value / parse schedule value
		/// and set it to controls.
		/// </summary>
		public System.ValueType Schedule
		{
			get
			{	
				Monthly value = new Monthly();
				value.IsDate = m_optDay.Checked;
				// The combo texts are parsed case-insensitively as enum names, so the resource
				// item strings must match the DayOfWeek and WeekNumber names or Enum.Parse throws.
				value.WeekDay = (DayOfWeek)Enum.Parse(typeof(DayOfWeek),m_cmbDay.Text,true);
				value.weekNumber = (WeekNumber)Enum.Parse(typeof(WeekNumber),m_cmbWeekNumber.Text,true);
				value.Months = m_selectedMonths;
				// The day number and the weekday fields are both filled whatever the mode; IsDate
				// tells the consumer which pair applies.
				value.DayNumber = (int)m_numUDDays.Value;
				return value;
			}
			set
			{
                m_IsInit = true;
				Monthly monthly = (Monthly)value;
				// Changing m_optDay here fires m_optDay_CheckedChanged, so the enabled state of
				// the dependent inputs follows the loaded mode.
				m_optDay.Checked = monthly.IsDate;
				// Unchecking m_optDay alone would leave neither radio checked, so m_optThe is set
				// explicitly.
				m_optThe.Checked = ! m_optDay.Checked;

				m_cmbDay.Text = monthly.WeekDay.ToString();
				m_cmbWeekNumber.Text = monthly.weekNumber.ToString();
				// NumericUpDown throws ArgumentOutOfRangeException for a value outside its 1 to 31
				// range.
				m_numUDDays.Value = monthly.DayNumber;
				m_selectedMonths = monthly.Months;
				// A null or empty month list is stored as is, but the dialog keeps its previous
				// selection.
				if (m_selectedMonths != null && m_selectedMonths.Length > 0)
					m_MonthsSelectionDialog.SelectedMonths = m_selectedMonths;
                m_IsInit = false;
			}
		}
		/// <summary>
		/// DateTime value, for calculation of Start Time paramerter.
		/// </summary>
		public DateTime StartTime
		{
			get{return m_StartTime;}
			set{m_StartTime = value;}
		}
		/// <summary>
		/// Property allows to get Scheduling GroupBox banner.
		/// </summary>
		public string Banner
		{
			get
			{
				StringBuilder value=new StringBuilder();
				value.Append (Quest.PinaColada.Utils.Language.GetString("Scheduling._on_"));
				if (m_optDay.Checked)
				{
					// For example, day 15 yields the "on" text, the "day" text and then "15".
					value.Append (Quest.PinaColada.Utils.Language.GetString("Scheduling.day_") + m_numUDDays.Value.ToString());
				}
				else
				{
					value.Append (Quest.PinaColada.Utils.Language.GetString("Scheduling.the_") + m_cmbWeekNumber.Text + ' ');
					// Only the first three characters of the weekday text are inserted, so
					// "Monday" becomes "Mon".
					value.Insert (value.Length,m_cmbDay.Text.ToCharArray(),0,3);
				}
				// The month list text comes from the dialog's Banner, not from m_selectedMonths.
				value.Append (Quest.PinaColada.Utils.Language.GetString("Scheduling._of_") + m_MonthsSelectionDialog.Banner);
				return value.ToString();
			}
		}
		/// <summary>
		/// Error message if no "Months" are selected.
		/// </summary>
		public string SetMonthsSelectionErrorString
		{
			set{m_MonthsSelectionDialog.SetMonthsSelectionErrorString = value;}
		}

		#endregion
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Class constructor. Initializes IScheduleCtrl.
		/// </summary>
		public MonthlyCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Initialize and subscribe internal component.
			m_MonthsSelectionDialog = new MonthsSelectionForm();

			// Set default values.
			m_cmbWeekNumber.SelectedIndex = 0;
			m_cmbDay.SelectedIndex = 0;
			// Defaults are the first item of each combo and all twelve months.
			m_selectedMonths = new Months[]{Months.January,Months.February,Months.March,Months.April,
											 Months.May,Months.June,Months.July,Months.August,Months.September,
											 Months.October,Months.November,Months.December};
			// Handlers are attached after the defaults are set, so those initial selections raise
			// no ValueChanged.
			m_cmbDay.SelectedIndexChanged += new System.EventHandler(this.AnyValueChanged);
			m_cmbWeekNumber.SelectedIndexChanged += new System.EventHandler(this.AnyValueChanged);
			m_optDay.CheckedChanged += new System.EventHandler(this.AnyValueChanged);
			m_MonthsSelectionDialog.ValueChanged += new System.EventHandler(this.AnyValueChanged);
			m_numUDDays.ValueChanged += new System.EventHandler(this.AnyValueChanged);
			// m_optDay carries two handlers: one for change notification and one for toggling the
			// dependent inputs.
			m_optDay.CheckedChanged += new System.EventHandler(this.m_optDay_CheckedChanged);
			m_btnSelect.Click += new System.EventHandler(this.m_btnSelect_Click);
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MonthlyCtrl));
			this.m_grpMonthly = new System.Windows.Forms.GroupBox();
			this.m_btnSelect = new System.Windows.Forms.Button();
			this.m_lblMonths2 = new System.Windows.Forms.Label();
			this.m_cmbDay = new System.Windows.Forms.ComboBox();
			this.m_cmbWeekNumber = new System.Windows.Forms.ComboBox();
			this.m_lblMonths1 = new System.Windows.Forms.Label();
			this.m_numUDDays = new Quest.SharePoint.UI.Controls.NumericUpDownEx();
			this.m_optThe = new System.Windows.Forms.RadioButton();
			this.m_optDay = new System.Windows.Forms.RadioButton();
			this.m_grpMonthly.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDDays)).BeginInit();
			this.SuspendLayout();
			// 
			// m_grpMonthly
			// 
			this.m_grpMonthly.AccessibleDescription = resources.GetString("m_grpMonthly.AccessibleDescription");
			this.m_grpMonthly.AccessibleName = resources.GetString("m_grpMonthly.AccessibleName");
			this.m_grpMonthly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_grpMonthly.Anchor")));
			this.m_grpMonthly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_grpMonthly.BackgroundImage")));
			this.m_grpMonthly.Controls.Add(this.m_btnSelect);
			this.m_grpMonthly.Controls.Add(this.m_lblMonths2);
			this.m_grpMonthly.Controls.Add(this.m_cmbDay);
			this.m_grpMonthly.Controls.Add(this.m_cmbWeekNumber);
			this.m_grpMonthly.Controls.Add(this.m_lblMonths1);
			this.m_grpMonthly.Controls.Add(this.m_numUDDays);
			this.m_grpMonthly.Controls.Add(this.m_optThe);
			this.m_grpMonthly.Controls.Add(this.m_optDay);
			this.m_grpMonthly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_grpMonthly.Dock")));
			this.m_grpMonthly.Enabled = ((bool)(resources.GetObject("m_grpMonthly.Enabled")));
			this.m_grpMonthly.Font = ((System.Drawing.Font)(resources.GetObject("m_grpMonthly.Font")));
			this.m_grpMonthly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_grpMonthly.ImeMode")));
			this.m_grpMonthly.Location = ((System.Drawing.Point)(resources.GetObject("m_grpMonthly.Location")));
			this.m_grpMonthly.Name = "m_grpMonthly";
			this.m_grpMonthly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_grpMonthly.RightToLeft")));
			this.m_grpMonthly.Size = ((System.Drawing.Size)(resources.GetObject("m_grpMonthly.Size")));
			this.m_grpMonthly.TabIndex = ((int)(resources.GetObject("m_grpMonthly.TabIndex")));
			this.m_grpMonthly.TabStop = false;
			this.m_grpMonthly.Text = resources.GetString("m_grpMonthly.Text");
			this.m_grpMonthly.Visible = ((bool)(resources.GetObject("m_grpMonthly.Visible")));
			// 
			// m_btnSelect
			// 
			this.m_btnSelect.AccessibleDescription = resources.GetString("m_btnSelect.AccessibleDescription");
			this.m_btnSelect.AccessibleName = resources.GetString("m_btnSelect.AccessibleName");
			this.m_btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnSelect.Anchor")));
			this.m_btnSelect.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnSelect.BackgroundImage")));
			this.m_btnSelect.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnSelect.Dock")));
			this.m_btnSelect.Enabled = ((bool)(resources.GetObject("m_btnSelect.Enabled")));
			this.m_btnSelect.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnSelect.FlatStyle")));
			this.m_btnSelect.Font = ((System.Drawing.Font)(resources.GetObject("m_btnSelect.Font")));
			this.m_btnSelect.Image = ((System.Drawing.Image)(resources.GetObject("m_btnSelect.Image")));
			this.m_btnSelect.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnSelect.ImageAlign")));
			this.m_btnSelect.ImageIndex = ((int)(resources.GetObject("m_btnSelect.ImageIndex")));
			this.m_btnSelect.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnSelect.ImeMode")));
			this.m_btnSelect.Location = ((System.Drawing.Point)(resources.GetObject("m_btnSelect.Location")));
			this.m_btnSelect.Name = "m_btnSelect";
			this.m_btnSelect.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnSelect.RightToLeft")));
			this.m_btnSelect.Size = ((System.Drawing.Size)(resources.GetObject("m_btnSelect.Size")));
			this.m_btnSelect.TabIndex = ((int)(resources.GetObject("m_btnSelect.TabIndex")));
			this.m_btnSelect.Text = resources.GetString("m_btnSelect.Text");
			this.m_btnSelect.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnSelect.TextAlign")));
			this.m_btnSelect.Visible = ((bool)(resources.GetObject("m_btnSelect.Visible")));
			// 
			// m_lblMonths2
			// 
			this.m_lblMonths2.AccessibleDescription = resources.GetString("m_lblMonths2.AccessibleDescription");
			this.m_lblMonths2.AccessibleName = resources.GetString("m_lblMonths2.AccessibleName");
			this.m_lblMonths2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblMonths2.Anchor")));
			this.m_lblMonths2.AutoSize = ((bool)(resources.GetObject("m_lblMonths2.AutoSize")));
			this.m_lblMonths2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblMonths2.Dock")));
			this.m_lblMonths2.Enabled = ((bool)(resources.GetObject("m_lblMonths2.Enabled")));
			this.m_lblMonths2.Font = ((System.Drawing.Font)(resources.GetObject("m_lblMonths2.Font")));
			this.m_lblMonths2.Image = ((System.Drawing.Image)(resources.GetObject("m_lblMonths2.Image")));
			this.m_lblMonths2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMonths2.ImageAlign")));
			this.m_lblMonths2.ImageIndex = ((int)(resources.GetObject("m_lblMonths2.ImageIndex")));
			this.m_lblMonths2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblMonths2.ImeMode")));
			this.m_lblMonths2.Location = ((System.Drawing.Point)(resources.GetObject("m_lblMonths2.Location")));
			this.m_lblMonths2.Name = "m_lblMonths2";
			this.m_lblMonths2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblMonths2.RightToLeft")));
			this.m_lblMonths2.Size = ((System.Drawing.Size)(resources.GetObject("m_lblMonths2.Size")));
			this.m_lblMonths2.TabIndex = ((int)(resources.GetObject("m_lblMonths2.TabIndex")));
			this.m_lblMonths2.Text = resources.GetString("m_lblMonths2.Text");
			this.m_lblMonths2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMonths2.TextAlign")));
			this.m_lblMonths2.Visible = ((bool)(resources.GetObject("m_lblMonths2.Visible")));
			// 
			// m_cmbDay
			// 
			this.m_cmbDay.AccessibleDescription = resources.GetString("m_cmbDay.AccessibleDescription");
			this.m_cmbDay.AccessibleName = resources.GetString("m_cmbDay.AccessibleName");
			this.m_cmbDay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cmbDay.Anchor")));
			this.m_cmbDay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cmbDay.BackgroundImage")));
			this.m_cmbDay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cmbDay.Dock")));
			this.m_cmbDay.DropDownStyle = ((System.Windows.Forms.ComboBoxStyle)(resources.GetObject("m_cmbDay.DropDownStyle")));
			this.m_cmbDay.Enabled = ((bool)(resources.GetObject("m_cmbDay.Enabled")));
			this.m_cmbDay.Font = ((System.Drawing.Font)(resources.GetObject("m_cmbDay.Font")));
			this.m_cmbDay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cmbDay.ImeMode")));
			this.m_cmbDay.IntegralHeight = ((bool)(resources.GetObject("m_cmbDay.IntegralHeight")));
			this.m_cmbDay.ItemHeight = ((int)(resources.GetObject("m_cmbDay.ItemHeight")));
			this.m_cmbDay.Items.AddRange(new object[] {
														  resources.GetString("m_cmbDay.Items"),
														  resources.GetString("m_cmbDay.Items1"),
														  resources.GetString("m_cmbDay.Items2"),
														  resources.GetString("m_cmbDay.Items3"),
														  resources.GetString("m_cmbDay.Items4"),
														  resources.GetString("m_cmbDay.Items5"),
														  resources.GetString("m_cmbDay.Items6")});
			this.m_cmbDay.Location = ((System.Drawing.Point)(resources.GetObject("m_cmbDay.Location")));
			this.m_cmbDay.MaxDropDownItems = ((int)(resources.GetObject("m_cmbDay.MaxDropDownItems")));
			this.m_cmbDay.MaxLength = ((int)(resources.GetObject("m_cmbDay.MaxLength")));
			this.m_cmbDay.Name = "m_cmbDay";
			this.m_cmbDay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cmbDay.RightToLeft")));
			this.m_cmbDay.Size = ((System.Drawing.Size)(resources.GetObject("m_cmbDay.Size")));
			this.m_cmbDay.TabIndex = ((int)(resources.GetObject("m_cmbDay.TabIndex")));
			this.m_cmbDay.Text = resources.GetString("m_cmbDay.Text");
			this.m_cmbDay.Visible = ((bool)(resources.GetObject("m_cmbDay.Visible")));
			// 
			// m_cmbWeekNumber
			// 
			this.m_cmbWeekNumber.AccessibleDescription = resources.GetString("m_cmbWeekNumber.AccessibleDescription");
			this.m_cmbWeekNumber.AccessibleName = resources.GetString("m_cmbWeekNumber.AccessibleName");
			this.m_cmbWeekNumber.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_cmbWeekNumber.Anchor")));
			this.m_cmbWeekNumber.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_cmbWeekNumber.BackgroundImage")));
			this.m_cmbWeekNumber.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_cmbWeekNumber.Dock")));
			this.m_cmbWeekNumber.DropDownStyle = ((System.Windows.Forms.ComboBoxStyle)(resources.GetObject("m_cmbWeekNumber.DropDownStyle")));
			this.m_cmbWeekNumber.Enabled = ((bool)(resources.GetObject("m_cmbWeekNumber.Enabled")));
			this.m_cmbWeekNumber.Font = ((System.Drawing.Font)(resources.GetObject("m_cmbWeekNumber.Font")));
			this.m_cmbWeekNumber.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_cmbWeekNumber.ImeMode")));
			this.m_cmbWeekNumber.IntegralHeight = ((bool)(resources.GetObject("m_cmbWeekNumber.IntegralHeight")));
			this.m_cmbWeekNumber.ItemHeight = ((int)(resources.GetObject("m_cmbWeekNumber.ItemHeight")));
			this.m_cmbWeekNumber.Items.AddRange(new object[] {
																 resources.GetString("m_cmbWeekNumber.Items"),
																 resources.GetString("m_cmbWeekNumber.Items1"),
																 resources.GetString("m_cmbWeekNumber.Items2"),
																 resources.GetString("m_cmbWeekNumber.Items3"),
																 resources.GetString("m_cmbWeekNumber.Items4")});
			this.m_cmbWeekNumber.Location = ((System.Drawing.Point)(resources.GetObject("m_cmbWeekNumber.Location")));
			this.m_cmbWeekNumber.MaxDropDownItems = ((int)(resources.GetObject("m_cmbWeekNumber.MaxDropDownItems")));
			this.m_cmbWeekNumber.MaxLength = ((int)(resources.GetObject("m_cmbWeekNumber.MaxLength")));
			this.m_cmbWeekNumber.Name = "m_cmbWeekNumber";
			this.m_cmbWeekNumber.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_cmbWeekNumber.RightToLeft")));
			this.m_cmbWeekNumber.Size = ((System.Drawing.Size)(resources.GetObject("m_cmbWeekNumber.Size")));
			this.m_cmbWeekNumber.TabIndex = ((int)(resources.GetObject("m_cmbWeekNumber.TabIndex")));
			this.m_cmbWeekNumber.Text = resources.GetString("m_cmbWeekNumber.Text");
			this.m_cmbWeekNumber.Visible = ((bool)(resources.GetObject("m_cmbWeekNumber.Visible")));
			// 
			// m_lblMonths1
			// 
			this.m_lblMonths1.AccessibleDescription = resources.GetString("m_lblMonths1.AccessibleDescription");
			this.m_lblMonths1.AccessibleName = resources.GetString("m_lblMonths1.AccessibleName");
			this.m_lblMonths1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblMonths1.Anchor")));
			this.m_lblMonths1.AutoSize = ((bool)(resources.GetObject("m_lblMonths1.AutoSize")));
			this.m_lblMonths1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblMonths1.Dock")));
			this.m_lblMonths1.Enabled = ((bool)(resources.GetObject("m_lblMonths1.Enabled")));
			this.m_lblMonths1.Font = ((System.Drawing.Font)(resources.GetObject("m_lblMonths1.Font")));
			this.m_lblMonths1.Image = ((System.Drawing.Image)(resources.GetObject("m_lblMonths1.Image")));
			this.m_lblMonths1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMonths1.ImageAlign")));
			this.m_lblMonths1.ImageIndex = ((int)(resources.GetObject("m_lblMonths1.ImageIndex")));
			this.m_lblMonths1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblMonths1.ImeMode")));
			this.m_lblMonths1.Location = ((System.Drawing.Point)(resources.GetObject("m_lblMonths1.Location")));
			this.m_lblMonths1.Name = "m_lblMonths1";
			this.m_lblMonths1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblMonths1.RightToLeft")));
			this.m_lblMonths1.Size = ((System.Drawing.Size)(resources.GetObject("m_lblMonths1.Size")));
			this.m_lblMonths1.TabIndex = ((int)(resources.GetObject("m_lblMonths1.TabIndex")));
			this.m_lblMonths1.Text = resources.GetString("m_lblMonths1.Text");
			this.m_lblMonths1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMonths1.TextAlign")));
			this.m_lblMonths1.Visible = ((bool)(resources.GetObject("m_lblMonths1.Visible")));
			// 
			// m_numUDDays
			// 
			this.m_numUDDays.AccessibleDescription = resources.GetString("m_numUDDays.AccessibleDescription");
			this.m_numUDDays.AccessibleName = resources.GetString("m_numUDDays.AccessibleName");
			this.m_numUDDays.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numUDDays.Anchor")));
			this.m_numUDDays.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numUDDays.Dock")));
			this.m_numUDDays.Enabled = ((bool)(resources.GetObject("m_numUDDays.Enabled")));
			this.m_numUDDays.Font = ((System.Drawing.Font)(resources.GetObject("m_numUDDays.Font")));
			this.m_numUDDays.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numUDDays.ImeMode")));
			this.m_numUDDays.Location = ((System.Drawing.Point)(resources.GetObject("m_numUDDays.Location")));
			this.m_numUDDays.Maximum = new System.Decimal(new int[] {
																		31,
																		0,
																		0,
																		0});
			this.m_numUDDays.Minimum = new System.Decimal(new int[] {
																		1,
																		0,
																		0,
																		0});
			this.m_numUDDays.Name = "m_numUDDays";
			this.m_numUDDays.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numUDDays.RightToLeft")));
			this.m_numUDDays.Size = ((System.Drawing.Size)(resources.GetObject("m_numUDDays.Size")));
			this.m_numUDDays.TabIndex = ((int)(resources.GetObject("m_numUDDays.TabIndex")));
			this.m_numUDDays.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numUDDays.TextAlign")));
			this.m_numUDDays.ThousandsSeparator = ((bool)(resources.GetObject("m_numUDDays.ThousandsSeparator")));
			this.m_numUDDays.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numUDDays.UpDownAlign")));
			this.m_numUDDays.Value = new System.Decimal(new int[] {
																	  1,
																	  0,
																	  0,
																	  0});
			this.m_numUDDays.Visible = ((bool)(resources.GetObject("m_numUDDays.Visible")));
			// 
			// m_optThe
			// 
			this.m_optThe.AccessibleDescription = resources.GetString("m_optThe.AccessibleDescription");
			this.m_optThe.AccessibleName = resources.GetString("m_optThe.AccessibleName");
			this.m_optThe.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optThe.Anchor")));
			this.m_optThe.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_optThe.Appearance")));
			this.m_optThe.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optThe.BackgroundImage")));
			this.m_optThe.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optThe.CheckAlign")));
			this.m_optThe.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optThe.Dock")));
			this.m_optThe.Enabled = ((bool)(resources.GetObject("m_optThe.Enabled")));
			this.m_optThe.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_optThe.FlatStyle")));
			this.m_optThe.Font = ((System.Drawing.Font)(resources.GetObject("m_optThe.Font")));
			this.m_optThe.Image = ((System.Drawing.Image)(resources.GetObject("m_optThe.Image")));
			this.m_optThe.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optThe.ImageAlign")));
			this.m_optThe.ImageIndex = ((int)(resources.GetObject("m_optThe.ImageIndex")));
			this.m_optThe.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optThe.ImeMode")));
			this.m_optThe.Location = ((System.Drawing.Point)(resources.GetObject("m_optThe.Location")));
			this.m_optThe.Name = "m_optThe";
			this.m_optThe.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optThe.RightToLeft")));
			this.m_optThe.Size = ((System.Drawing.Size)(resources.GetObject("m_optThe.Size")));
			this.m_optThe.TabIndex = ((int)(resources.GetObject("m_optThe.TabIndex")));
			this.m_optThe.Text = resources.GetString("m_optThe.Text");
			this.m_optThe.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optThe.TextAlign")));
			this.m_optThe.Visible = ((bool)(resources.GetObject("m_optThe.Visible")));
			// 
			// m_optDay
			// 
			this.m_optDay.AccessibleDescription = resources.GetString("m_optDay.AccessibleDescription");
			this.m_optDay.AccessibleName = resources.GetString("m_optDay.AccessibleName");
			this.m_optDay.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optDay.Anchor")));
			this.m_optDay.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_optDay.Appearance")));
			this.m_optDay.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optDay.BackgroundImage")));
			this.m_optDay.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDay.CheckAlign")));
			this.m_optDay.Checked = true;
			this.m_optDay.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optDay.Dock")));
			this.m_optDay.Enabled = ((bool)(resources.GetObject("m_optDay.Enabled")));
			this.m_optDay.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_optDay.FlatStyle")));
			this.m_optDay.Font = ((System.Drawing.Font)(resources.GetObject("m_optDay.Font")));
			this.m_optDay.Image = ((System.Drawing.Image)(resources.GetObject("m_optDay.Image")));
			this.m_optDay.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDay.ImageAlign")));
			this.m_optDay.ImageIndex = ((int)(resources.GetObject("m_optDay.ImageIndex")));
			this.m_optDay.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optDay.ImeMode")));
			this.m_optDay.Location = ((System.Drawing.Point)(resources.GetObject("m_optDay.Location")));
			this.m_optDay.Name = "m_optDay";
			this.m_optDay.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optDay.RightToLeft")));
			this.m_optDay.Size = ((System.Drawing.Size)(resources.GetObject("m_optDay.Size")));
			this.m_optDay.TabIndex = ((int)(resources.GetObject("m_optDay.TabIndex")));
			this.m_optDay.TabStop = true;
			this.m_optDay.Text = resources.GetString("m_optDay.Text");
			this.m_optDay.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDay.TextAlign")));
			this.m_optDay.Visible = ((bool)(resources.GetObject("m_optDay.Visible")));
			// 
			// MonthlyCtrl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_grpMonthly);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "MonthlyCtrl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.m_grpMonthly.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_numUDDays)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
		#region private methods.

		/// <summary>
		/// Dependency, according to selected radio button.
		/// </summary>
		private void m_optDay_CheckedChanged(object sender, System.EventArgs e)
		{
			// XOR with true flips each control's Enabled on every CheckedChanged of m_optDay, so
			// the states stay correct only while they start opposite to m_optDay's checked state.
			Boolean invertEnables = true;
			m_numUDDays.Enabled = m_numUDDays.Enabled ^ invertEnables;
			m_lblMonths1.Enabled = m_lblMonths1.Enabled ^ invertEnables;
			m_cmbWeekNumber.Enabled = m_cmbWeekNumber.Enabled ^ invertEnables;
			m_cmbDay.Enabled = m_cmbDay.Enabled ^ invertEnables;
			m_lblMonths2.Enabled = m_lblMonths2.Enabled ^ invertEnables;
		}

		/// <summary>
		/// Invokes the Months form.
		/// </summary>
		private void m_btnSelect_Click(object sender, System.EventArgs e)
		{
			// The current months are pushed in so the dialog opens showing them.
			if (m_selectedMonths.Length > 0)
				m_MonthsSelectionDialog.SelectedMonths = m_selectedMonths;
			// The hosting form is passed as owner so the dialog is modal to it.
			if	(m_MonthsSelectionDialog.ShowDialog(this.FindForm()) == System.Windows.Forms.DialogResult.OK)
			{
				// On cancel, m_selectedMonths keeps its previous value.
				m_selectedMonths = m_MonthsSelectionDialog.SelectedMonths;
                AnyValueChanged(null, null);
			}
		}

		/// <summary>
		/// Called whenever any control value is changed to raise event to
		/// the user control.
		/// </summary>
		private void AnyValueChanged(object sender, System.EventArgs e)
		{
			// Nothing is raised when there are no subscribers or during a Schedule load.
			if (ValueChanged != null && !m_IsInit)
				ValueChanged(this,e);
		}
		#endregion
	}
}
