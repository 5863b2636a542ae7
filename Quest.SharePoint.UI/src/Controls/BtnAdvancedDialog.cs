/*
 * Edits a task schedule in a modal dialog: a start date, an optional end date and, when repeating,
 * an interval in minutes or hours plus a run length given either as hours and minutes or as an end
 * time of day. The Settings setter loads an AdvancedSettings into the controls with m_IsInit set,
 * so ValueChanged stays quiet while loading, and the getter reads the controls back with the run
 * length as total minutes. Control events feed AnyValueChanged, which raises ValueChanged so a
 * caller can re-read BeginBanner and EndBanner, the localized summary texts. The hours/minutes
 * pair and the end-time picker are kept in step by Duration_ValueChanged and ConvertTime2Duration,
 * guarded by m_IsLock. On OK an end-time choice is turned into a duration, IsValid checks the
 * input, and the dialog either stays open or hides.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls 
{
    /// <summary>
    /// Summary description for BtnAdvancedDialog.
    /// </summary>
    public class BtnAdvancedDialog : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Label m_lblStartDate;
        private DateTimePicker m_dtpStartDate;
        private CheckBox m_chkEndDate;
        private DateTimePickerEx m_dtpEndDate;
        private GroupBox mgrp;
        private CheckBox m_chkRepeatTask;
        private Label m_lblEvery;
        private Label m_lblUntil;
        private RadioButton m_optTime;
        private RadioButton m_optDuration;
        private Label m_lblHours;
        private Label m_lblMinutes;
        private CheckBox m_chkStopIfRunning;
        private Button m_btnCancel;
        private Button m_btnOK;
        
        private NumericUpDownEx m_numUDEvery;
        private NumericUpDownEx m_numUDHours;
        private NumericUpDownEx m_numUDMinutes;
        private DateTimePickerEx m_dtpTime;
        private bool m_isOKPressed = false;
        /// <summary>
        /// Unit for the repeat interval: index 0 is minutes and index 1 is hours, as Settings and
        /// IsValid read it.
        /// </summary>
        private ComboBox m_domUDTime;
  
        /// <summary>
        /// Raised by AnyValueChanged when a control that affects the banners changes, but not while
        /// the Settings setter is loading values.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public BtnAdvancedDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Selecting the first unit before any handler is attached means this raises nothing.
            m_domUDTime.SelectedIndex = 0;
            // The toggle handlers flip Enabled with ^= true, so they assume each control's enabled
            // state matches its checkbox or radio at the moment of the change.
            m_chkEndDate.CheckedChanged += new EventHandler(m_chkEndDate_CheckedChanged);
            m_chkRepeatTask.CheckedChanged +=new EventHandler(m_chkRepeatTask_CheckedChanged);
            m_optDuration.CheckedChanged += new EventHandler(m_optDuration_CheckedChanged);
            m_btnOK.Click += new EventHandler(m_btnOK_Click);

            //Attach banner updating events
            m_dtpStartDate.ValueChanged += new EventHandler(AnyValueChanged);
            m_dtpEndDate.ValueChanged += new EventHandler(AnyValueChanged);
            m_dtpEndDate.EnabledChanged += new EventHandler(AnyValueChanged);
            m_chkRepeatTask.CheckedChanged += new EventHandler(AnyValueChanged);
            m_numUDEvery.ValueChanged += new EventHandler(AnyValueChanged);
            m_domUDTime.SelectedIndexChanged += new EventHandler(AnyValueChanged);
            m_optTime.CheckedChanged += new EventHandler(AnyValueChanged);
            // The end-time picker is not wired to AnyValueChanged; its change is turned into hours
            // and minutes, whose own handlers then report it.
            m_dtpTime.ValueChanged += new EventHandler(m_dtpTime_ValueChanged);

            // The rollover handler is attached before Duration_ValueChanged, so a minutes value of
            // 60 is folded into hours first.
            m_numUDMinutes.ValueChanged += new EventHandler(m_numUDMinutes_ValueChanged);
            m_numUDMinutes.ValueChanged += new EventHandler(Duration_ValueChanged);
            m_numUDHours.ValueChanged += new EventHandler(Duration_ValueChanged);
            m_numUDHours.ValueChanged += new EventHandler(AnyValueChanged);
            m_numUDMinutes.ValueChanged += new EventHandler(AnyValueChanged);

            //Adjust date format
            m_dtpStartDate.Format = DateTimePickerFormat.Custom;
            // Date pickers show the current culture's long date pattern in place of the designer's
            // H:mm.
            m_dtpStartDate.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
            m_dtpEndDate.Format = DateTimePickerFormat.Custom; 
            m_dtpEndDate.CustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;
            m_dtpTime.Format = DateTimePickerFormat.Custom;

            //Fill time format and remove the replaceable values.
            _timeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;    
            string TimeReplacemendValue1 = Quest.PinaColada.Utils.Language.GetString("Scheduling.ReplaceableVal.1");
            string TimeReplacemendValue2 = Quest.PinaColada.Utils.Language.GetString("Scheduling.ReplaceableVal.2");
            // _timeFormat is the culture's long time pattern with the two localized fragments
            // removed; it formats the end-time picker and the times in BeginBanner.
            _timeFormat = _timeFormat.Replace(TimeReplacemendValue1, string.Empty);
            _timeFormat = _timeFormat.Replace(TimeReplacemendValue2, string.Empty);
            m_dtpTime.CustomFormat = _timeFormat;
        }

        public AdvancedSettings Settings
        {
            get
            {
                AdvancedSettings result = new AdvancedSettings();
               
                result.StartDate = m_dtpStartDate.Value;
                result.IsEndDate = m_chkEndDate.Checked;
                result.EndDate = m_dtpEndDate.Value;

                result.IsRepeatTask = m_chkRepeatTask.Checked;
                // Index 0 gives false ^ true = true (minutes); index 1, or any other non-zero
                // index, gives false (hours).
                result.RepeatTimeIsMinutes = Convert.ToBoolean(m_domUDTime.SelectedIndex)^true;
                result.RepeatTime = (int)m_numUDEvery.Value;
                result.Duration = (int)m_numUDMinutes.Value;
                // Duration is total minutes, e.g. 2 hours 15 minutes gives 15 + 120 = 135.
                result.Duration += (int)m_numUDHours.Value * 60;

                result.StopIfStillRunning = m_chkStopIfRunning.Checked;

                return result;
            }
            set
            {
                // Keeps AnyValueChanged from raising ValueChanged for every control set below.
                m_IsInit = true;
                //Updating values
                m_dtpStartDate.Value = value.StartDate;

                m_chkEndDate.Checked = value.IsEndDate;
                // Set after Checked because the checkbox handler toggles the picker's Enabled;
                // this pins it to the stored value whatever the toggle did.
                m_dtpEndDate.Enabled = value.IsEndDate;
                m_dtpEndDate.Value = value.EndDate;
                
                m_chkRepeatTask.Checked = value.IsRepeatTask; 
                if(m_chkRepeatTask.Checked)
                {
                    // Inverse of the getter: minutes maps to index 0, hours to index 1.
                    m_domUDTime.SelectedIndex = Convert.ToInt32(value.RepeatTimeIsMinutes ^ true);
                    m_numUDEvery.Value = value.RepeatTime;
                    m_numUDHours.Value = value.Duration / 60;
                    // Splits total minutes back out, e.g. 135 gives 2 hours and 15 minutes.
                    m_numUDMinutes.Value = value.Duration % 60;
                    // Called directly so the end-time picker is recomputed even if the assignments
                    // above raised no change event.
                    Duration_ValueChanged(this, new EventArgs());
                    m_chkStopIfRunning.Checked = value.StopIfStillRunning;
                }
                else
                {
                    // Non-repeating tasks get default repeat values with the repeat fields
                    // disabled; the end time starts at the start date's value.
                    m_dtpTime.Value = m_dtpStartDate.Value;
                    m_dtpTime.Enabled = false;
                    m_numUDEvery.Value = 10;
                    m_numUDEvery.Enabled = false;
                    m_numUDHours.Value = 1;
                    m_numUDHours.Enabled = false;
                    m_numUDMinutes.Enabled = false;
                }
                m_IsInit = false;
            }
            
        }

        /// <summary>
        /// Disable 'start' and 'end' dates time. Use when Repeat Task is checked.
        /// </summary>
        public bool DisableDates
        {
            set
            {
                m_lblStartDate.Enabled = !value;
                m_dtpStartDate.Enabled = !value;
                m_chkEndDate.Enabled = !value;

                // The end-date picker is enabled only when dates are enabled and the end-date box
                // is checked.
                if (!value && m_chkEndDate.Checked)
                    m_dtpEndDate.Enabled = true;
                else
                    m_dtpEndDate.Enabled = false;
            }
        }

        public string BeginBanner
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                if (m_chkRepeatTask.Checked)
                {
                    
                    SB.AppendFormat(Language.GetString("Scheduling.Every_0_1"),
                      m_numUDEvery.Value.ToString(),
                      m_domUDTime.Text);
                    // Inserts the left bracket text just before the final character of the
                    // interval text built so far.
                    SB.Insert(SB.Length - 1, Language.GetString("Scheduling.LeftBracket"));
                    
                    
                    SB.AppendFormat(Language.GetString("Scheduling.RightBracket_from_0"), m_dtpStartDate.Value.ToString(_timeFormat));
                    SB.Append(Language.GetString("Scheduling._for_"));
                    // Hours and minutes parts are left out when zero, so 0 hours 30 minutes shows
                    // only the minutes part.
                    if (m_numUDHours.Value != 0)
                    {
                        SB.AppendFormat(Language.GetString("Scheduling.0_hours"), m_numUDHours.Value);
                    }
                    if (m_numUDMinutes.Value != 0)
                    {
                        SB.AppendFormat(Language.GetString("Scheduling.0_minutes"), m_numUDMinutes.Value);
                    }
                    
                }    
                else
                {
                    // Non-repeating: only the start time, formatted with _timeFormat.
                    SB.AppendFormat(Language.GetString("Scheduling.At_0"), m_dtpStartDate.Value.ToString(_timeFormat));
                }
                return SB.ToString();
            }
        }
        public string EndBanner
        {
            get
            {
                StringBuilder SB = new StringBuilder();

                // Empty when the start-date picker is disabled, e.g. after DisableDates = true;
                // dates use the culture's short pattern "d" and the end date is added only while
                // its picker is enabled.
                if (m_dtpStartDate.Enabled)
                {
                    SB.AppendFormat(Language.GetString("Scheduling.starting_0"), m_dtpStartDate.Value.Date.ToString("d"));
                    if (m_dtpEndDate.Enabled)
                        SB.AppendFormat(Language.GetString("Scheduling._and_ending_0"), m_dtpEndDate.Value.Date.ToString("d"));
                }

                return SB.ToString();
            }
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
#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BtnAdvancedDialog));
			this.m_lblStartDate = new System.Windows.Forms.Label();
			this.m_dtpStartDate = new System.Windows.Forms.DateTimePicker();
			this.m_chkEndDate = new System.Windows.Forms.CheckBox();
			this.m_dtpEndDate = new DateTimePickerEx();
			this.mgrp = new System.Windows.Forms.GroupBox();
			this.m_optTime = new System.Windows.Forms.RadioButton();
			this.m_domUDTime = new System.Windows.Forms.ComboBox();
			this.m_chkStopIfRunning = new System.Windows.Forms.CheckBox();
			this.m_lblMinutes = new System.Windows.Forms.Label();
			this.m_numUDMinutes = new NumericUpDownEx();
			this.m_lblHours = new System.Windows.Forms.Label();
			this.m_numUDHours = new NumericUpDownEx();
			this.m_dtpTime = new DateTimePickerEx();
			this.m_optDuration = new System.Windows.Forms.RadioButton();
			this.m_lblUntil = new System.Windows.Forms.Label();
			this.m_numUDEvery = new NumericUpDownEx();
			this.m_lblEvery = new System.Windows.Forms.Label();
			this.m_chkRepeatTask = new System.Windows.Forms.CheckBox();
			this.m_btnCancel = new System.Windows.Forms.Button();
			this.m_btnOK = new System.Windows.Forms.Button();
			this.mgrp.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDMinutes)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDHours)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDEvery)).BeginInit();
			this.SuspendLayout();
			// 
			// m_lblStartDate
			// 
			this.m_lblStartDate.AccessibleDescription = resources.GetString("m_lblStartDate.AccessibleDescription");
			this.m_lblStartDate.AccessibleName = resources.GetString("m_lblStartDate.AccessibleName");
			this.m_lblStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblStartDate.Anchor")));
			this.m_lblStartDate.AutoSize = ((bool)(resources.GetObject("m_lblStartDate.AutoSize")));
			this.m_lblStartDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblStartDate.Dock")));
			this.m_lblStartDate.Enabled = ((bool)(resources.GetObject("m_lblStartDate.Enabled")));
			this.m_lblStartDate.Font = ((System.Drawing.Font)(resources.GetObject("m_lblStartDate.Font")));
			this.m_lblStartDate.Image = ((System.Drawing.Image)(resources.GetObject("m_lblStartDate.Image")));
			this.m_lblStartDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblStartDate.ImageAlign")));
			this.m_lblStartDate.ImageIndex = ((int)(resources.GetObject("m_lblStartDate.ImageIndex")));
			this.m_lblStartDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblStartDate.ImeMode")));
			this.m_lblStartDate.Location = ((System.Drawing.Point)(resources.GetObject("m_lblStartDate.Location")));
			this.m_lblStartDate.Name = "m_lblStartDate";
			this.m_lblStartDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblStartDate.RightToLeft")));
			this.m_lblStartDate.Size = ((System.Drawing.Size)(resources.GetObject("m_lblStartDate.Size")));
			this.m_lblStartDate.TabIndex = ((int)(resources.GetObject("m_lblStartDate.TabIndex")));
			this.m_lblStartDate.Text = resources.GetString("m_lblStartDate.Text");
			this.m_lblStartDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblStartDate.TextAlign")));
			this.m_lblStartDate.Visible = ((bool)(resources.GetObject("m_lblStartDate.Visible")));
			// 
			// m_dtpStartDate
			// 
			this.m_dtpStartDate.AccessibleDescription = resources.GetString("m_dtpStartDate.AccessibleDescription");
			this.m_dtpStartDate.AccessibleName = resources.GetString("m_dtpStartDate.AccessibleName");
			this.m_dtpStartDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dtpStartDate.Anchor")));
			this.m_dtpStartDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_dtpStartDate.BackgroundImage")));
			this.m_dtpStartDate.CalendarFont = ((System.Drawing.Font)(resources.GetObject("m_dtpStartDate.CalendarFont")));
			this.m_dtpStartDate.CustomFormat = "H:mm";
			this.m_dtpStartDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dtpStartDate.Dock")));
			this.m_dtpStartDate.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_dtpStartDate.DropDownAlign")));
			this.m_dtpStartDate.Enabled = ((bool)(resources.GetObject("m_dtpStartDate.Enabled")));
			this.m_dtpStartDate.Font = ((System.Drawing.Font)(resources.GetObject("m_dtpStartDate.Font")));
			this.m_dtpStartDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dtpStartDate.ImeMode")));
			this.m_dtpStartDate.Location = ((System.Drawing.Point)(resources.GetObject("m_dtpStartDate.Location")));
			this.m_dtpStartDate.Name = "m_dtpStartDate";
			this.m_dtpStartDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dtpStartDate.RightToLeft")));
			this.m_dtpStartDate.Size = ((System.Drawing.Size)(resources.GetObject("m_dtpStartDate.Size")));
			this.m_dtpStartDate.TabIndex = ((int)(resources.GetObject("m_dtpStartDate.TabIndex")));
			this.m_dtpStartDate.Visible = ((bool)(resources.GetObject("m_dtpStartDate.Visible")));
			// 
			// m_chkEndDate
			// 
			this.m_chkEndDate.AccessibleDescription = resources.GetString("m_chkEndDate.AccessibleDescription");
			this.m_chkEndDate.AccessibleName = resources.GetString("m_chkEndDate.AccessibleName");
			this.m_chkEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkEndDate.Anchor")));
			this.m_chkEndDate.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkEndDate.Appearance")));
			this.m_chkEndDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkEndDate.BackgroundImage")));
			this.m_chkEndDate.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEndDate.CheckAlign")));
			this.m_chkEndDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkEndDate.Dock")));
			this.m_chkEndDate.Enabled = ((bool)(resources.GetObject("m_chkEndDate.Enabled")));
			this.m_chkEndDate.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkEndDate.FlatStyle")));
			this.m_chkEndDate.Font = ((System.Drawing.Font)(resources.GetObject("m_chkEndDate.Font")));
			this.m_chkEndDate.Image = ((System.Drawing.Image)(resources.GetObject("m_chkEndDate.Image")));
			this.m_chkEndDate.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEndDate.ImageAlign")));
			this.m_chkEndDate.ImageIndex = ((int)(resources.GetObject("m_chkEndDate.ImageIndex")));
			this.m_chkEndDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkEndDate.ImeMode")));
			this.m_chkEndDate.Location = ((System.Drawing.Point)(resources.GetObject("m_chkEndDate.Location")));
			this.m_chkEndDate.Name = "m_chkEndDate";
			this.m_chkEndDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkEndDate.RightToLeft")));
			this.m_chkEndDate.Size = ((System.Drawing.Size)(resources.GetObject("m_chkEndDate.Size")));
			this.m_chkEndDate.TabIndex = ((int)(resources.GetObject("m_chkEndDate.TabIndex")));
			this.m_chkEndDate.Text = resources.GetString("m_chkEndDate.Text");
			this.m_chkEndDate.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEndDate.TextAlign")));
			this.m_chkEndDate.Visible = ((bool)(resources.GetObject("m_chkEndDate.Visible")));
			// 
			// m_dtpEndDate
			// 
			this.m_dtpEndDate.AccessibleDescription = resources.GetString("m_dtpEndDate.AccessibleDescription");
			this.m_dtpEndDate.AccessibleName = resources.GetString("m_dtpEndDate.AccessibleName");
			this.m_dtpEndDate.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dtpEndDate.Anchor")));
			this.m_dtpEndDate.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_dtpEndDate.BackgroundImage")));
			this.m_dtpEndDate.CalendarFont = ((System.Drawing.Font)(resources.GetObject("m_dtpEndDate.CalendarFont")));
			this.m_dtpEndDate.CustomFormat = "H:mm";
			this.m_dtpEndDate.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dtpEndDate.Dock")));
			this.m_dtpEndDate.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_dtpEndDate.DropDownAlign")));
			this.m_dtpEndDate.Enabled = ((bool)(resources.GetObject("m_dtpEndDate.Enabled")));
			this.m_dtpEndDate.Font = ((System.Drawing.Font)(resources.GetObject("m_dtpEndDate.Font")));
			this.m_dtpEndDate.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dtpEndDate.ImeMode")));
			this.m_dtpEndDate.Location = ((System.Drawing.Point)(resources.GetObject("m_dtpEndDate.Location")));
			this.m_dtpEndDate.Name = "m_dtpEndDate";
			this.m_dtpEndDate.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dtpEndDate.RightToLeft")));
			this.m_dtpEndDate.Size = ((System.Drawing.Size)(resources.GetObject("m_dtpEndDate.Size")));
			this.m_dtpEndDate.TabIndex = ((int)(resources.GetObject("m_dtpEndDate.TabIndex")));
			this.m_dtpEndDate.Visible = ((bool)(resources.GetObject("m_dtpEndDate.Visible")));
			// 
			// mgrp
			// 
			this.mgrp.AccessibleDescription = resources.GetString("mgrp.AccessibleDescription");
			this.mgrp.AccessibleName = resources.GetString("mgrp.AccessibleName");
			this.mgrp.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("mgrp.Anchor")));
			this.mgrp.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mgrp.BackgroundImage")));
			this.mgrp.Controls.Add(this.m_optTime);
			this.mgrp.Controls.Add(this.m_domUDTime);
			this.mgrp.Controls.Add(this.m_chkStopIfRunning);
			this.mgrp.Controls.Add(this.m_lblMinutes);
			this.mgrp.Controls.Add(this.m_numUDMinutes);
			this.mgrp.Controls.Add(this.m_lblHours);
			this.mgrp.Controls.Add(this.m_numUDHours);
			this.mgrp.Controls.Add(this.m_dtpTime);
			this.mgrp.Controls.Add(this.m_optDuration);
			this.mgrp.Controls.Add(this.m_lblUntil);
			this.mgrp.Controls.Add(this.m_numUDEvery);
			this.mgrp.Controls.Add(this.m_lblEvery);
			this.mgrp.Controls.Add(this.m_chkRepeatTask);
			this.mgrp.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("mgrp.Dock")));
			this.mgrp.Enabled = ((bool)(resources.GetObject("mgrp.Enabled")));
			this.mgrp.Font = ((System.Drawing.Font)(resources.GetObject("mgrp.Font")));
			this.mgrp.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("mgrp.ImeMode")));
			this.mgrp.Location = ((System.Drawing.Point)(resources.GetObject("mgrp.Location")));
			this.mgrp.Name = "mgrp";
			this.mgrp.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mgrp.RightToLeft")));
			this.mgrp.Size = ((System.Drawing.Size)(resources.GetObject("mgrp.Size")));
			this.mgrp.TabIndex = ((int)(resources.GetObject("mgrp.TabIndex")));
			this.mgrp.TabStop = false;
			this.mgrp.Text = resources.GetString("mgrp.Text");
			this.mgrp.Visible = ((bool)(resources.GetObject("mgrp.Visible")));
			// 
			// m_optTime
			// 
			this.m_optTime.AccessibleDescription = resources.GetString("m_optTime.AccessibleDescription");
			this.m_optTime.AccessibleName = resources.GetString("m_optTime.AccessibleName");
			this.m_optTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optTime.Anchor")));
			this.m_optTime.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_optTime.Appearance")));
			this.m_optTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optTime.BackgroundImage")));
			this.m_optTime.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optTime.CheckAlign")));
			this.m_optTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optTime.Dock")));
			this.m_optTime.Enabled = ((bool)(resources.GetObject("m_optTime.Enabled")));
			this.m_optTime.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_optTime.FlatStyle")));
			this.m_optTime.Font = ((System.Drawing.Font)(resources.GetObject("m_optTime.Font")));
			this.m_optTime.Image = ((System.Drawing.Image)(resources.GetObject("m_optTime.Image")));
			this.m_optTime.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optTime.ImageAlign")));
			this.m_optTime.ImageIndex = ((int)(resources.GetObject("m_optTime.ImageIndex")));
			this.m_optTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optTime.ImeMode")));
			this.m_optTime.Location = ((System.Drawing.Point)(resources.GetObject("m_optTime.Location")));
			this.m_optTime.Name = "m_optTime";
			this.m_optTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optTime.RightToLeft")));
			this.m_optTime.Size = ((System.Drawing.Size)(resources.GetObject("m_optTime.Size")));
			this.m_optTime.TabIndex = ((int)(resources.GetObject("m_optTime.TabIndex")));
			this.m_optTime.Text = resources.GetString("m_optTime.Text");
			this.m_optTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optTime.TextAlign")));
			this.m_optTime.Visible = ((bool)(resources.GetObject("m_optTime.Visible")));
			// 
			// m_domUDTime
			// 
			this.m_domUDTime.AccessibleDescription = resources.GetString("m_domUDTime.AccessibleDescription");
			this.m_domUDTime.AccessibleName = resources.GetString("m_domUDTime.AccessibleName");
			this.m_domUDTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_domUDTime.Anchor")));
			this.m_domUDTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_domUDTime.BackgroundImage")));
			this.m_domUDTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_domUDTime.Dock")));
			this.m_domUDTime.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_domUDTime.Enabled = ((bool)(resources.GetObject("m_domUDTime.Enabled")));
			this.m_domUDTime.Font = ((System.Drawing.Font)(resources.GetObject("m_domUDTime.Font")));
			this.m_domUDTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_domUDTime.ImeMode")));
			this.m_domUDTime.IntegralHeight = ((bool)(resources.GetObject("m_domUDTime.IntegralHeight")));
			this.m_domUDTime.ItemHeight = ((int)(resources.GetObject("m_domUDTime.ItemHeight")));
			this.m_domUDTime.Items.AddRange(new object[] {
															 resources.GetString("m_domUDTime.Items"),
															 resources.GetString("m_domUDTime.Items1")});
			this.m_domUDTime.Location = ((System.Drawing.Point)(resources.GetObject("m_domUDTime.Location")));
			this.m_domUDTime.MaxDropDownItems = ((int)(resources.GetObject("m_domUDTime.MaxDropDownItems")));
			this.m_domUDTime.MaxLength = ((int)(resources.GetObject("m_domUDTime.MaxLength")));
			this.m_domUDTime.Name = "m_domUDTime";
			this.m_domUDTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_domUDTime.RightToLeft")));
			this.m_domUDTime.Size = ((System.Drawing.Size)(resources.GetObject("m_domUDTime.Size")));
			this.m_domUDTime.TabIndex = ((int)(resources.GetObject("m_domUDTime.TabIndex")));
			this.m_domUDTime.Text = resources.GetString("m_domUDTime.Text");
			this.m_domUDTime.Visible = ((bool)(resources.GetObject("m_domUDTime.Visible")));
			// 
			// m_chkStopIfRunning
			// 
			this.m_chkStopIfRunning.AccessibleDescription = resources.GetString("m_chkStopIfRunning.AccessibleDescription");
			this.m_chkStopIfRunning.AccessibleName = resources.GetString("m_chkStopIfRunning.AccessibleName");
			this.m_chkStopIfRunning.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkStopIfRunning.Anchor")));
			this.m_chkStopIfRunning.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkStopIfRunning.Appearance")));
			this.m_chkStopIfRunning.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkStopIfRunning.BackgroundImage")));
			this.m_chkStopIfRunning.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkStopIfRunning.CheckAlign")));
			this.m_chkStopIfRunning.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkStopIfRunning.Dock")));
			this.m_chkStopIfRunning.Enabled = ((bool)(resources.GetObject("m_chkStopIfRunning.Enabled")));
			this.m_chkStopIfRunning.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkStopIfRunning.FlatStyle")));
			this.m_chkStopIfRunning.Font = ((System.Drawing.Font)(resources.GetObject("m_chkStopIfRunning.Font")));
			this.m_chkStopIfRunning.Image = ((System.Drawing.Image)(resources.GetObject("m_chkStopIfRunning.Image")));
			this.m_chkStopIfRunning.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkStopIfRunning.ImageAlign")));
			this.m_chkStopIfRunning.ImageIndex = ((int)(resources.GetObject("m_chkStopIfRunning.ImageIndex")));
			this.m_chkStopIfRunning.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkStopIfRunning.ImeMode")));
			this.m_chkStopIfRunning.Location = ((System.Drawing.Point)(resources.GetObject("m_chkStopIfRunning.Location")));
			this.m_chkStopIfRunning.Name = "m_chkStopIfRunning";
			this.m_chkStopIfRunning.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkStopIfRunning.RightToLeft")));
			this.m_chkStopIfRunning.Size = ((System.Drawing.Size)(resources.GetObject("m_chkStopIfRunning.Size")));
			this.m_chkStopIfRunning.TabIndex = ((int)(resources.GetObject("m_chkStopIfRunning.TabIndex")));
			this.m_chkStopIfRunning.Text = resources.GetString("m_chkStopIfRunning.Text");
			this.m_chkStopIfRunning.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkStopIfRunning.TextAlign")));
			this.m_chkStopIfRunning.Visible = ((bool)(resources.GetObject("m_chkStopIfRunning.Visible")));
			// 
			// m_lblMinutes
			// 
			this.m_lblMinutes.AccessibleDescription = resources.GetString("m_lblMinutes.AccessibleDescription");
			this.m_lblMinutes.AccessibleName = resources.GetString("m_lblMinutes.AccessibleName");
			this.m_lblMinutes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblMinutes.Anchor")));
			this.m_lblMinutes.AutoSize = ((bool)(resources.GetObject("m_lblMinutes.AutoSize")));
			this.m_lblMinutes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblMinutes.Dock")));
			this.m_lblMinutes.Enabled = ((bool)(resources.GetObject("m_lblMinutes.Enabled")));
			this.m_lblMinutes.Font = ((System.Drawing.Font)(resources.GetObject("m_lblMinutes.Font")));
			this.m_lblMinutes.Image = ((System.Drawing.Image)(resources.GetObject("m_lblMinutes.Image")));
			this.m_lblMinutes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMinutes.ImageAlign")));
			this.m_lblMinutes.ImageIndex = ((int)(resources.GetObject("m_lblMinutes.ImageIndex")));
			this.m_lblMinutes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblMinutes.ImeMode")));
			this.m_lblMinutes.Location = ((System.Drawing.Point)(resources.GetObject("m_lblMinutes.Location")));
			this.m_lblMinutes.Name = "m_lblMinutes";
			this.m_lblMinutes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblMinutes.RightToLeft")));
			this.m_lblMinutes.Size = ((System.Drawing.Size)(resources.GetObject("m_lblMinutes.Size")));
			this.m_lblMinutes.TabIndex = ((int)(resources.GetObject("m_lblMinutes.TabIndex")));
			this.m_lblMinutes.Text = resources.GetString("m_lblMinutes.Text");
			this.m_lblMinutes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblMinutes.TextAlign")));
			this.m_lblMinutes.Visible = ((bool)(resources.GetObject("m_lblMinutes.Visible")));
			// 
			// m_numUDMinutes
			// 
			this.m_numUDMinutes.AccessibleDescription = resources.GetString("m_numUDMinutes.AccessibleDescription");
			this.m_numUDMinutes.AccessibleName = resources.GetString("m_numUDMinutes.AccessibleName");
			this.m_numUDMinutes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numUDMinutes.Anchor")));
			this.m_numUDMinutes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numUDMinutes.Dock")));
			this.m_numUDMinutes.Enabled = ((bool)(resources.GetObject("m_numUDMinutes.Enabled")));
			this.m_numUDMinutes.Font = ((System.Drawing.Font)(resources.GetObject("m_numUDMinutes.Font")));
			this.m_numUDMinutes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numUDMinutes.ImeMode")));
			this.m_numUDMinutes.Location = ((System.Drawing.Point)(resources.GetObject("m_numUDMinutes.Location")));
			this.m_numUDMinutes.Maximum = new decimal(new int[] {
																	60,
																	0,
																	0,
																	0});
			this.m_numUDMinutes.Name = "m_numUDMinutes";
			this.m_numUDMinutes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numUDMinutes.RightToLeft")));
			this.m_numUDMinutes.Size = ((System.Drawing.Size)(resources.GetObject("m_numUDMinutes.Size")));
			this.m_numUDMinutes.TabIndex = ((int)(resources.GetObject("m_numUDMinutes.TabIndex")));
			this.m_numUDMinutes.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numUDMinutes.TextAlign")));
			this.m_numUDMinutes.ThousandsSeparator = ((bool)(resources.GetObject("m_numUDMinutes.ThousandsSeparator")));
			this.m_numUDMinutes.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numUDMinutes.UpDownAlign")));
			this.m_numUDMinutes.Value = new decimal(new int[] {
																  0,
																  0,
																  0,
																  0});
			this.m_numUDMinutes.Visible = ((bool)(resources.GetObject("m_numUDMinutes.Visible")));
			// 
			// m_lblHours
			// 
			this.m_lblHours.AccessibleDescription = resources.GetString("m_lblHours.AccessibleDescription");
			this.m_lblHours.AccessibleName = resources.GetString("m_lblHours.AccessibleName");
			this.m_lblHours.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblHours.Anchor")));
			this.m_lblHours.AutoSize = ((bool)(resources.GetObject("m_lblHours.AutoSize")));
			this.m_lblHours.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblHours.Dock")));
			this.m_lblHours.Enabled = ((bool)(resources.GetObject("m_lblHours.Enabled")));
			this.m_lblHours.Font = ((System.Drawing.Font)(resources.GetObject("m_lblHours.Font")));
			this.m_lblHours.Image = ((System.Drawing.Image)(resources.GetObject("m_lblHours.Image")));
			this.m_lblHours.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblHours.ImageAlign")));
			this.m_lblHours.ImageIndex = ((int)(resources.GetObject("m_lblHours.ImageIndex")));
			this.m_lblHours.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblHours.ImeMode")));
			this.m_lblHours.Location = ((System.Drawing.Point)(resources.GetObject("m_lblHours.Location")));
			this.m_lblHours.Name = "m_lblHours";
			this.m_lblHours.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblHours.RightToLeft")));
			this.m_lblHours.Size = ((System.Drawing.Size)(resources.GetObject("m_lblHours.Size")));
			this.m_lblHours.TabIndex = ((int)(resources.GetObject("m_lblHours.TabIndex")));
			this.m_lblHours.Text = resources.GetString("m_lblHours.Text");
			this.m_lblHours.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblHours.TextAlign")));
			this.m_lblHours.Visible = ((bool)(resources.GetObject("m_lblHours.Visible")));
			// 
			// m_numUDHours
			// 
			this.m_numUDHours.AccessibleDescription = resources.GetString("m_numUDHours.AccessibleDescription");
			this.m_numUDHours.AccessibleName = resources.GetString("m_numUDHours.AccessibleName");
			this.m_numUDHours.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numUDHours.Anchor")));
			this.m_numUDHours.BackColor = System.Drawing.SystemColors.Window;
			this.m_numUDHours.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numUDHours.Dock")));
			this.m_numUDHours.Enabled = ((bool)(resources.GetObject("m_numUDHours.Enabled")));
			this.m_numUDHours.Font = ((System.Drawing.Font)(resources.GetObject("m_numUDHours.Font")));
			this.m_numUDHours.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numUDHours.ImeMode")));
			this.m_numUDHours.Location = ((System.Drawing.Point)(resources.GetObject("m_numUDHours.Location")));
			this.m_numUDHours.Maximum = new decimal(new int[] {
																  9999,
																  0,
																  0,
																  0});
			this.m_numUDHours.Name = "m_numUDHours";
			this.m_numUDHours.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numUDHours.RightToLeft")));
			this.m_numUDHours.Size = ((System.Drawing.Size)(resources.GetObject("m_numUDHours.Size")));
			this.m_numUDHours.TabIndex = ((int)(resources.GetObject("m_numUDHours.TabIndex")));
			this.m_numUDHours.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numUDHours.TextAlign")));
			this.m_numUDHours.ThousandsSeparator = ((bool)(resources.GetObject("m_numUDHours.ThousandsSeparator")));
			this.m_numUDHours.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numUDHours.UpDownAlign")));
			this.m_numUDHours.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.m_numUDHours.Visible = ((bool)(resources.GetObject("m_numUDHours.Visible")));
			// 
			// m_dtpTime
			// 
			this.m_dtpTime.AccessibleDescription = resources.GetString("m_dtpTime.AccessibleDescription");
			this.m_dtpTime.AccessibleName = resources.GetString("m_dtpTime.AccessibleName");
			this.m_dtpTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_dtpTime.Anchor")));
			this.m_dtpTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_dtpTime.BackgroundImage")));
			this.m_dtpTime.CalendarFont = ((System.Drawing.Font)(resources.GetObject("m_dtpTime.CalendarFont")));
			this.m_dtpTime.CustomFormat = "H:mm";
			this.m_dtpTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_dtpTime.Dock")));
			this.m_dtpTime.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_dtpTime.DropDownAlign")));
			this.m_dtpTime.Enabled = ((bool)(resources.GetObject("m_dtpTime.Enabled")));
			this.m_dtpTime.Font = ((System.Drawing.Font)(resources.GetObject("m_dtpTime.Font")));
			this.m_dtpTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.m_dtpTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_dtpTime.ImeMode")));
			this.m_dtpTime.Location = ((System.Drawing.Point)(resources.GetObject("m_dtpTime.Location")));
			this.m_dtpTime.Name = "m_dtpTime";
			this.m_dtpTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_dtpTime.RightToLeft")));
			this.m_dtpTime.ShowUpDown = true;
			this.m_dtpTime.Size = ((System.Drawing.Size)(resources.GetObject("m_dtpTime.Size")));
			this.m_dtpTime.TabIndex = ((int)(resources.GetObject("m_dtpTime.TabIndex")));
			this.m_dtpTime.Visible = ((bool)(resources.GetObject("m_dtpTime.Visible")));
			// 
			// m_optDuration
			// 
			this.m_optDuration.AccessibleDescription = resources.GetString("m_optDuration.AccessibleDescription");
			this.m_optDuration.AccessibleName = resources.GetString("m_optDuration.AccessibleName");
			this.m_optDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_optDuration.Anchor")));
			this.m_optDuration.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_optDuration.Appearance")));
			this.m_optDuration.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_optDuration.BackgroundImage")));
			this.m_optDuration.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDuration.CheckAlign")));
			this.m_optDuration.Checked = true;
			this.m_optDuration.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_optDuration.Dock")));
			this.m_optDuration.Enabled = ((bool)(resources.GetObject("m_optDuration.Enabled")));
			this.m_optDuration.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_optDuration.FlatStyle")));
			this.m_optDuration.Font = ((System.Drawing.Font)(resources.GetObject("m_optDuration.Font")));
			this.m_optDuration.Image = ((System.Drawing.Image)(resources.GetObject("m_optDuration.Image")));
			this.m_optDuration.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDuration.ImageAlign")));
			this.m_optDuration.ImageIndex = ((int)(resources.GetObject("m_optDuration.ImageIndex")));
			this.m_optDuration.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_optDuration.ImeMode")));
			this.m_optDuration.Location = ((System.Drawing.Point)(resources.GetObject("m_optDuration.Location")));
			this.m_optDuration.Name = "m_optDuration";
			this.m_optDuration.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_optDuration.RightToLeft")));
			this.m_optDuration.Size = ((System.Drawing.Size)(resources.GetObject("m_optDuration.Size")));
			this.m_optDuration.TabIndex = ((int)(resources.GetObject("m_optDuration.TabIndex")));
			this.m_optDuration.TabStop = true;
			this.m_optDuration.Text = resources.GetString("m_optDuration.Text");
			this.m_optDuration.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_optDuration.TextAlign")));
			this.m_optDuration.Visible = ((bool)(resources.GetObject("m_optDuration.Visible")));
			// 
			// m_lblUntil
			// 
			this.m_lblUntil.AccessibleDescription = resources.GetString("m_lblUntil.AccessibleDescription");
			this.m_lblUntil.AccessibleName = resources.GetString("m_lblUntil.AccessibleName");
			this.m_lblUntil.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblUntil.Anchor")));
			this.m_lblUntil.AutoSize = ((bool)(resources.GetObject("m_lblUntil.AutoSize")));
			this.m_lblUntil.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblUntil.Dock")));
			this.m_lblUntil.Enabled = ((bool)(resources.GetObject("m_lblUntil.Enabled")));
			this.m_lblUntil.Font = ((System.Drawing.Font)(resources.GetObject("m_lblUntil.Font")));
			this.m_lblUntil.Image = ((System.Drawing.Image)(resources.GetObject("m_lblUntil.Image")));
			this.m_lblUntil.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblUntil.ImageAlign")));
			this.m_lblUntil.ImageIndex = ((int)(resources.GetObject("m_lblUntil.ImageIndex")));
			this.m_lblUntil.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblUntil.ImeMode")));
			this.m_lblUntil.Location = ((System.Drawing.Point)(resources.GetObject("m_lblUntil.Location")));
			this.m_lblUntil.Name = "m_lblUntil";
			this.m_lblUntil.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblUntil.RightToLeft")));
			this.m_lblUntil.Size = ((System.Drawing.Size)(resources.GetObject("m_lblUntil.Size")));
			this.m_lblUntil.TabIndex = ((int)(resources.GetObject("m_lblUntil.TabIndex")));
			this.m_lblUntil.Text = resources.GetString("m_lblUntil.Text");
			this.m_lblUntil.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblUntil.TextAlign")));
			this.m_lblUntil.Visible = ((bool)(resources.GetObject("m_lblUntil.Visible")));
			// 
			// m_numUDEvery
			// 
			this.m_numUDEvery.AccessibleDescription = resources.GetString("m_numUDEvery.AccessibleDescription");
			this.m_numUDEvery.AccessibleName = resources.GetString("m_numUDEvery.AccessibleName");
			this.m_numUDEvery.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_numUDEvery.Anchor")));
			this.m_numUDEvery.BackColor = System.Drawing.SystemColors.Window;
			this.m_numUDEvery.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_numUDEvery.Dock")));
			this.m_numUDEvery.Enabled = ((bool)(resources.GetObject("m_numUDEvery.Enabled")));
			this.m_numUDEvery.Font = ((System.Drawing.Font)(resources.GetObject("m_numUDEvery.Font")));
			this.m_numUDEvery.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_numUDEvery.ImeMode")));
			this.m_numUDEvery.Location = ((System.Drawing.Point)(resources.GetObject("m_numUDEvery.Location")));
			this.m_numUDEvery.Maximum = new decimal(new int[] {
																  9999,
																  0,
																  0,
																  0});
			this.m_numUDEvery.Minimum = new decimal(new int[] {
																  1,
																  0,
																  0,
																  0});
			this.m_numUDEvery.Name = "m_numUDEvery";
			this.m_numUDEvery.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_numUDEvery.RightToLeft")));
			this.m_numUDEvery.Size = ((System.Drawing.Size)(resources.GetObject("m_numUDEvery.Size")));
			this.m_numUDEvery.TabIndex = ((int)(resources.GetObject("m_numUDEvery.TabIndex")));
			this.m_numUDEvery.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_numUDEvery.TextAlign")));
			this.m_numUDEvery.ThousandsSeparator = ((bool)(resources.GetObject("m_numUDEvery.ThousandsSeparator")));
			this.m_numUDEvery.UpDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("m_numUDEvery.UpDownAlign")));
			this.m_numUDEvery.Value = new decimal(new int[] {
																1,
																0,
																0,
																0});
			this.m_numUDEvery.Visible = ((bool)(resources.GetObject("m_numUDEvery.Visible")));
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
			// m_chkRepeatTask
			// 
			this.m_chkRepeatTask.AccessibleDescription = resources.GetString("m_chkRepeatTask.AccessibleDescription");
			this.m_chkRepeatTask.AccessibleName = resources.GetString("m_chkRepeatTask.AccessibleName");
			this.m_chkRepeatTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkRepeatTask.Anchor")));
			this.m_chkRepeatTask.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkRepeatTask.Appearance")));
			this.m_chkRepeatTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkRepeatTask.BackgroundImage")));
			this.m_chkRepeatTask.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRepeatTask.CheckAlign")));
			this.m_chkRepeatTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkRepeatTask.Dock")));
			this.m_chkRepeatTask.Enabled = ((bool)(resources.GetObject("m_chkRepeatTask.Enabled")));
			this.m_chkRepeatTask.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkRepeatTask.FlatStyle")));
			this.m_chkRepeatTask.Font = ((System.Drawing.Font)(resources.GetObject("m_chkRepeatTask.Font")));
			this.m_chkRepeatTask.Image = ((System.Drawing.Image)(resources.GetObject("m_chkRepeatTask.Image")));
			this.m_chkRepeatTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRepeatTask.ImageAlign")));
			this.m_chkRepeatTask.ImageIndex = ((int)(resources.GetObject("m_chkRepeatTask.ImageIndex")));
			this.m_chkRepeatTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkRepeatTask.ImeMode")));
			this.m_chkRepeatTask.Location = ((System.Drawing.Point)(resources.GetObject("m_chkRepeatTask.Location")));
			this.m_chkRepeatTask.Name = "m_chkRepeatTask";
			this.m_chkRepeatTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkRepeatTask.RightToLeft")));
			this.m_chkRepeatTask.Size = ((System.Drawing.Size)(resources.GetObject("m_chkRepeatTask.Size")));
			this.m_chkRepeatTask.TabIndex = ((int)(resources.GetObject("m_chkRepeatTask.TabIndex")));
			this.m_chkRepeatTask.Text = resources.GetString("m_chkRepeatTask.Text");
			this.m_chkRepeatTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRepeatTask.TextAlign")));
			this.m_chkRepeatTask.Visible = ((bool)(resources.GetObject("m_chkRepeatTask.Visible")));
			// 
			// m_btnCancel
			// 
			this.m_btnCancel.AccessibleDescription = resources.GetString("m_btnCancel.AccessibleDescription");
			this.m_btnCancel.AccessibleName = resources.GetString("m_btnCancel.AccessibleName");
			this.m_btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnCancel.Anchor")));
			this.m_btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnCancel.BackgroundImage")));
			this.m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.m_btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnCancel.Dock")));
			this.m_btnCancel.Enabled = ((bool)(resources.GetObject("m_btnCancel.Enabled")));
			this.m_btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnCancel.FlatStyle")));
			this.m_btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("m_btnCancel.Font")));
			this.m_btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("m_btnCancel.Image")));
			this.m_btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnCancel.ImageAlign")));
			this.m_btnCancel.ImageIndex = ((int)(resources.GetObject("m_btnCancel.ImageIndex")));
			this.m_btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnCancel.ImeMode")));
			this.m_btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("m_btnCancel.Location")));
			this.m_btnCancel.Name = "m_btnCancel";
			this.m_btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnCancel.RightToLeft")));
			this.m_btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("m_btnCancel.Size")));
			this.m_btnCancel.TabIndex = ((int)(resources.GetObject("m_btnCancel.TabIndex")));
			this.m_btnCancel.Text = resources.GetString("m_btnCancel.Text");
			this.m_btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnCancel.TextAlign")));
			this.m_btnCancel.Visible = ((bool)(resources.GetObject("m_btnCancel.Visible")));
			// 
			// m_btnOK
			// 
			this.m_btnOK.AccessibleDescription = resources.GetString("m_btnOK.AccessibleDescription");
			this.m_btnOK.AccessibleName = resources.GetString("m_btnOK.AccessibleName");
			this.m_btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnOK.Anchor")));
			this.m_btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnOK.BackgroundImage")));
			this.m_btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnOK.Dock")));
			this.m_btnOK.Enabled = ((bool)(resources.GetObject("m_btnOK.Enabled")));
			this.m_btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnOK.FlatStyle")));
			this.m_btnOK.Font = ((System.Drawing.Font)(resources.GetObject("m_btnOK.Font")));
			this.m_btnOK.Image = ((System.Drawing.Image)(resources.GetObject("m_btnOK.Image")));
			this.m_btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnOK.ImageAlign")));
			this.m_btnOK.ImageIndex = ((int)(resources.GetObject("m_btnOK.ImageIndex")));
			this.m_btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnOK.ImeMode")));
			this.m_btnOK.Location = ((System.Drawing.Point)(resources.GetObject("m_btnOK.Location")));
			this.m_btnOK.Name = "m_btnOK";
			this.m_btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnOK.RightToLeft")));
			this.m_btnOK.Size = ((System.Drawing.Size)(resources.GetObject("m_btnOK.Size")));
			this.m_btnOK.TabIndex = ((int)(resources.GetObject("m_btnOK.TabIndex")));
			this.m_btnOK.Text = resources.GetString("m_btnOK.Text");
			this.m_btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnOK.TextAlign")));
			this.m_btnOK.Visible = ((bool)(resources.GetObject("m_btnOK.Visible")));
			// 
			// BtnAdvancedDialog
			// 
			this.AcceptButton = this.m_btnOK;
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.m_btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.m_btnOK);
			this.Controls.Add(this.m_btnCancel);
			this.Controls.Add(this.mgrp);
			this.Controls.Add(this.m_dtpEndDate);
			this.Controls.Add(this.m_chkEndDate);
			this.Controls.Add(this.m_dtpStartDate);
			this.Controls.Add(this.m_lblStartDate);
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
			this.Name = "BtnAdvancedDialog";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.mgrp.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_numUDMinutes)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDHours)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_numUDEvery)).EndInit();
			this.ResumeLayout(false);

		}
#endregion

        #region Event handlers
        private void m_chkEndDate_CheckedChanged(object sender, EventArgs e)
        {
            // Flips rather than copies Checked, so it depends on the picker's Enabled being in
            // step with the box; the Settings setter and DisableDates set it outright.
            m_dtpEndDate.Enabled ^= true;
        }

        private void m_chkRepeatTask_CheckedChanged(object sender, EventArgs e)
        {
            m_chkStopIfRunning.Enabled ^= true;
            m_numUDEvery.Enabled ^= true;
            m_lblEvery.Enabled ^= true;
            m_lblHours.Enabled ^= true;
            m_lblMinutes.Enabled ^= true;
            m_lblUntil.Enabled ^= true;
            m_domUDTime.Enabled ^= true;

            m_optDuration.Enabled ^= true;
            m_optTime.Enabled ^= true;
            // The value fields are set outright: when repeat turns on, only the pair chosen by the
            // radio buttons is enabled; when it turns off, all three are disabled.
            if (m_optDuration.Enabled)
            {
                if (m_optDuration.Checked)
                {
                    m_numUDHours.Enabled = true;
                    m_numUDMinutes.Enabled = true;
                }
                else
                    m_dtpTime.Enabled = true;
            }
            else
            {
                m_numUDHours.Enabled= false;
                m_numUDMinutes.Enabled = false;
                m_dtpTime.Enabled= false;
            }
        }

        private void m_optDuration_CheckedChanged(object sender, EventArgs e)
        {
            // Runs when this radio is checked or unchecked, swapping which of the hours/minutes
            // pair and the end-time picker is enabled.
            m_numUDHours.Enabled ^= true;
            m_numUDMinutes.Enabled ^= true;
            m_dtpTime.Enabled ^= true;
            if (!m_optDuration.Checked)
            {
                // On switching to the end-time option, hours and minutes are recomputed from the
                // current end time.
                ConvertTime2Duration();
            }
        }

        /// <summary>
        /// Shows a warning box on the first failed check, so reading this property has a visible
        /// side effect.
        /// </summary>
        private bool IsValid
        {
            get
            {
                if (m_chkEndDate.Checked)
                {
                    // Only the date parts are compared, so the same day for start and end passes.
                    if (m_dtpStartDate.Value.Date > m_dtpEndDate.Value.Date)
                    {
                        MessageBox.Show(Quest.PinaColada.Utils.Language.GetString("Scheduling.End_date_error"),
                            Quest.PinaColada.Utils.Language.GetString("Scheduling.Task_Scheduler"),MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return false;
                    }
                }

                if (m_chkRepeatTask.Checked)
                {
                    int Duration = (int)m_numUDMinutes.Value + (int)m_numUDHours.Value * 60;
                    int RepeatTime = (int)m_numUDEvery.Value;
                    if (m_domUDTime.SelectedIndex == 1)
                        RepeatTime *= 60;
                    // The run length must exceed the interval in minutes: every 1 hour (60) with a
                    // duration of 60 fails, 61 passes.
                    if (Duration <= RepeatTime)
                    {
                        MessageBox.Show(Quest.PinaColada.Utils.Language.GetString("Scheduling.Duration_error"),
                            Quest.PinaColada.Utils.Language.GetString("Scheduling.Task_Scheduler"), MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                        return false;
                    }
                }

                return true;
            }
        }

      
        /// <summary>
        /// Convert value of 'Time to of' field in 'Duration'
        /// </summary>
        private void ConvertTime2Duration()
        {
            int StartH = m_dtpStartDate.Value.Hour;
            int StartM = m_dtpStartDate.Value.Minute;
            int EndH = m_dtpTime.Value.Hour;
            int EndM = m_dtpTime.Value.Minute;
            
            // Times become minutes since midnight; seconds and dates are ignored.
            int iStart = StartH * 60 + StartM;
            int iEnd = EndH * 60 + EndM;

            if (iStart < iEnd)
            {
                // End later the same day: 9:30 to 11:15 gives 675 - 570 = 105, so 1 hour 45
                // minutes.
                EndH = (iEnd - iStart) / 60;
                EndM = (iEnd - iStart) % 60;
            }
            else
            {
                EndH = (iStart - iEnd) / 60;
                EndM = (iStart - iEnd) % 60;
                
                // End at or before the start wraps past midnight: 22:00 to 1:30 gives 1230 = 20 h
                // 30 m, turned into 3 h 30 m. A zero minute part yields 60 minutes, e.g. 22:00 to
                // 2:00 gives 3 h 60 m, and equal times give 23 h 60 m.
                EndH = 24 - EndH - 1;
                EndM = 60 - EndM;
            }

            // Hours are set first; a minutes value of 60 then rolls over in
            // m_numUDMinutes_ValueChanged, so 3 h 60 m ends as 4 h 0 m.
            m_numUDHours.Value = EndH;
            m_numUDMinutes.Value = EndM;
        }

        private void m_btnOK_Click(object sender, EventArgs e)
        {
            // Settings reads only hours and minutes, so an end-time choice is converted and the
            // duration option selected before validation.
            if(m_optTime.Checked)
            {
                ConvertTime2Duration();
                m_optDuration.Checked = true;
            }
            if (!IsValid)
            {
                // The OK button carries DialogResult.OK; resetting it to None keeps the dialog
                // open after a failed check.
                this.DialogResult = DialogResult.None;
                return;
            }
            this.Visible = false; 
        }

        #endregion 

        /// <summary>
        /// Set while one side of the duration/end-time pair is written from the other, so the other
        /// side's handler does not write back.
        /// </summary>
        bool m_IsLock = false;

        private string _timeFormat;
        //Methods for automate control hours and minutes value
        private void AnyValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
                if(!m_IsInit)
                ValueChanged(this, e);
        }

        private void m_dtpTime_ValueChanged(object sender, EventArgs e)
        {
            if (!m_IsLock)
            {
                m_IsLock=true;
                ConvertTime2Duration();
                m_IsLock=false;
            }
        }

        private void Duration_ValueChanged(object sender, EventArgs e)
        {
            if (m_IsLock)
                return;

            m_IsLock = true;
                
            // End time is start time of day plus duration, wrapped at 24 hours: 22:45 plus 3 h 30
            // m gives 75 minutes, which becomes 15 with a carried hour, and 22 + 3 + 1 = 26 wraps
            // to 2, so 2:15.
            int m,h,
                minute = m_dtpStartDate.Value.Minute + (int)m_numUDMinutes.Value;
            // Minutes reach at most 59 + 60 = 119, so one subtraction of 60 is enough.
            if(minute >= 60)
            {
                minute -= 60;
                h = m_dtpStartDate.Value.Hour + (int)m_numUDHours.Value + 1;
            }
            else
                h = m_dtpStartDate.Value.Hour + (int)m_numUDHours.Value;

            m = minute;
            while (h >= 24)
                h -= 24;
        
            // Keeps the picker's own date; only the time changes, with seconds zero.
            m_dtpTime.Value = new DateTime(m_dtpTime.Value.Year, m_dtpTime.Value.Month,
                m_dtpTime.Value.Day, h, m, 0);



            m_IsLock = false;
        }

        private void m_numUDMinutes_ValueChanged(object sender, EventArgs e)
        {
            // The minutes field's Maximum is 60, so reaching it is a carry: minutes go to 0 and
            // hours up by one, with the lock keeping Duration_ValueChanged out of the two steps.
            if (m_numUDMinutes.Value == m_numUDMinutes.Maximum)
            {
                m_IsLock = true;

                m_numUDMinutes.Value = 0;
                m_numUDHours.Value++;

                m_IsLock = false;
            }
        }
        /// <summary>
        /// True only inside the Settings setter; AnyValueChanged checks it.
        /// </summary>
        private bool m_IsInit;
    }
}
