/*
 * A WinForms user control that shows task options in three group boxes (task completion, idle
 * time, power). It converts them to and from three plain structs through the
 * SettingsTaskCompleted, SettingsIdleTime and SettingsPower properties. Each getter reads checkbox
 * and numeric box state into a new struct. Each setter writes a struct back, clamping numbers
 * through CheckAndSetValues. Handlers hooked in the constructor toggle numeric boxes when their
 * checkbox changes and carry a minutes value of 60 over into the hours box.
 */
namespace Quest.SharePoint.UI.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class SettingsCtrl : UserControl
    {
        /// <summary>
        /// Stays null because InitializeComponent never assigns it, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private GroupBox m_grpTaskCompleted;
        private CheckBox m_chkDeleteTask;
        /// <summary>
        /// Range 1 to 999, starting at 72, set in InitializeComponent.
        /// </summary>
        private NumericUpDownEx m_numHours;
        private Label m_lblHours;
        /// <summary>
        /// Maximum is 60; reaching it triggers the rollover in m_numUDMinute_ValueChanged.
        /// </summary>
        private NumericUpDownEx m_numUDMinute;
        private Label m_lblMinutes;
        private GroupBox m_grpIdleTime;
        private Label m_lblMinGrp21;
        private Label m_lblRetry;
        private Label m_lblMinGrp22;
        private GroupBox m_grpPower;
        /// <summary>
        /// Holds IdleTimeSettings.UpToMinutes; maximum 999, starting at 60.
        /// </summary>
        private NumericUpDownEx m_numUDMin3;
        /// <summary>
        /// Holds IdleTimeSettings.Minutes; maximum 999, starting at 10.
        /// </summary>
        private NumericUpDownEx m_numUDMin2;
        private CheckBox m_chkStopTaskIfCeasesToBeIdle;
        private CheckBox m_chkStartOnlyAfterSomeTime;
        private CheckBox m_chkStopIfBatBegins;
        private CheckBox m_chkDontStartOnBat;
        private CheckBox m_chkWakeForTask;
        private CheckBox m_chkStopTaskIfItRunsSomeTime;

        public SettingsCtrl()
        {
            this.InitializeComponent();
            // Handlers are attached after InitializeComponent, so the designer's initial Checked
            // and Value assignments do not run them.
            this.m_chkStopTaskIfItRunsSomeTime.CheckedChanged += new EventHandler(this.m_chkStopTaskIfItRunsSomeTime_CheckedChanged);
            this.m_chkStartOnlyAfterSomeTime.CheckedChanged += new EventHandler(this.m_chkStartOnlyAfterSomeTime_CheckedChanged);
            this.m_numUDMinute.ValueChanged += new EventHandler(this.m_numUDMinute_ValueChanged);
        }

        public PowerSettings SettingsPower
        {
            get
            {
                // Declared without new, so C# definite assignment requires every field to be set
                // before the return; a new field must be assigned here too.
                PowerSettings settings;
                settings.WakeForTask = this.m_chkWakeForTask.Checked;
                settings.StopIfBatteryBegins = this.m_chkStopIfBatBegins.Checked;
                settings.DontStartOnBatteries = this.m_chkDontStartOnBat.Checked;
                return settings;
            }
            set
            {
                this.m_chkWakeForTask.Checked = value.WakeForTask;
                this.m_chkStopIfBatBegins.Checked = value.StopIfBatteryBegins;
                this.m_chkDontStartOnBat.Checked = value.DontStartOnBatteries;
            }
        }

        public IdleTimeSettings SettingsIdleTime
        {
            get
            {
                IdleTimeSettings settings;
                settings.StartIfIdleSomeTime = this.m_chkStartOnlyAfterSomeTime.Checked;
                settings.StopIfCeasesToBeIdle = this.m_chkStopTaskIfCeasesToBeIdle.Checked;
                settings.Minutes = (int) this.m_numUDMin2.Value;
                settings.UpToMinutes = (int) this.m_numUDMin3.Value;
                return settings;
            }
            set
            {
                this.m_chkStartOnlyAfterSomeTime.Checked = value.StartIfIdleSomeTime;
                this.m_chkStopTaskIfCeasesToBeIdle.Checked = value.StopIfCeasesToBeIdle;
                // Values go through CheckAndSetValues, so an out-of-range struct value is clamped
                // instead of being rejected by the control.
                this.CheckAndSetValues(ref this.m_numUDMin2, value.Minutes);
                this.CheckAndSetValues(ref this.m_numUDMin3, value.UpToMinutes);
            }
        }

        public TaskCompletedSettings SettingsTaskCompleted
        {
            get
            {
                TaskCompletedSettings settings = new TaskCompletedSettings();
                settings.DeleteIfNotScheduledAgain = this.m_chkDeleteTask.Checked;
                settings.StopIfRunsSomeTime = this.m_chkStopTaskIfItRunsSomeTime.Checked;
                settings.Minutes = (int) this.m_numUDMinute.Value;
                settings.Hours = (int) this.m_numHours.Value;
                return settings;
            }
            set
            {
                this.m_chkDeleteTask.Checked = value.DeleteIfNotScheduledAgain;
                this.m_chkStopTaskIfItRunsSomeTime.Checked = value.StopIfRunsSomeTime;
                // Minutes are set before hours, so value.Hours wins over any hour change a
                // rollover could cause.
                this.CheckAndSetValues(ref this.m_numUDMinute, value.Minutes);
                this.CheckAndSetValues(ref this.m_numHours, value.Hours);
            }
        }

        /// <summary>
        /// Clamps val into the control's range before assigning it. At or above Maximum it stores
        /// Maximum minus one, so 60 or 75 in the minute box becomes 59 and the rollover handler
        /// does not fire. At or below Minimum it stores Minimum, so 0 in the hours box becomes 1.
        /// </summary>
        private void CheckAndSetValues(ref NumericUpDownEx ctrl, int val)
        {
            if (val >= ctrl.Maximum)
            {
                ctrl.Value = ctrl.Maximum - 1M;
            }
            else if (val <= ctrl.Minimum)
            {
                ctrl.Value = ctrl.Minimum;
            }
            else
            {
                ctrl.Value = val;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads each control's layout, text and accessibility settings from the resources of
        /// SettingsCtrl, keyed by control name. Maximum, Minimum, default Value and Checked states
        /// are set in code, with layout suspended until the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(SettingsCtrl));
            this.m_grpTaskCompleted = new GroupBox();
            this.m_lblMinutes = new Label();
            this.m_numUDMinute = new NumericUpDownEx();
            this.m_lblHours = new Label();
            this.m_numHours = new NumericUpDownEx();
            this.m_chkStopTaskIfItRunsSomeTime = new CheckBox();
            this.m_chkDeleteTask = new CheckBox();
            this.m_grpIdleTime = new GroupBox();
            this.m_chkStopTaskIfCeasesToBeIdle = new CheckBox();
            this.m_lblMinGrp22 = new Label();
            this.m_numUDMin3 = new NumericUpDownEx();
            this.m_lblRetry = new Label();
            this.m_lblMinGrp21 = new Label();
            this.m_numUDMin2 = new NumericUpDownEx();
            this.m_chkStartOnlyAfterSomeTime = new CheckBox();
            this.m_grpPower = new GroupBox();
            this.m_chkWakeForTask = new CheckBox();
            this.m_chkStopIfBatBegins = new CheckBox();
            this.m_chkDontStartOnBat = new CheckBox();
            this.m_grpTaskCompleted.SuspendLayout();
            this.m_numUDMinute.BeginInit();
            this.m_numHours.BeginInit();
            this.m_grpIdleTime.SuspendLayout();
            this.m_numUDMin3.BeginInit();
            this.m_numUDMin2.BeginInit();
            this.m_grpPower.SuspendLayout();
            base.SuspendLayout();
            this.m_grpTaskCompleted.AccessibleDescription = manager.GetString("m_grpTaskCompleted.AccessibleDescription");
            this.m_grpTaskCompleted.AccessibleName = manager.GetString("m_grpTaskCompleted.AccessibleName");
            this.m_grpTaskCompleted.Anchor = (AnchorStyles) manager.GetObject("m_grpTaskCompleted.Anchor");
            this.m_grpTaskCompleted.BackgroundImage = (Image) manager.GetObject("m_grpTaskCompleted.BackgroundImage");
            this.m_grpTaskCompleted.Controls.Add(this.m_lblMinutes);
            this.m_grpTaskCompleted.Controls.Add(this.m_numUDMinute);
            this.m_grpTaskCompleted.Controls.Add(this.m_lblHours);
            this.m_grpTaskCompleted.Controls.Add(this.m_numHours);
            this.m_grpTaskCompleted.Controls.Add(this.m_chkStopTaskIfItRunsSomeTime);
            this.m_grpTaskCompleted.Controls.Add(this.m_chkDeleteTask);
            this.m_grpTaskCompleted.Dock = (DockStyle) manager.GetObject("m_grpTaskCompleted.Dock");
            this.m_grpTaskCompleted.Enabled = (bool) manager.GetObject("m_grpTaskCompleted.Enabled");
            this.m_grpTaskCompleted.Font = (Font) manager.GetObject("m_grpTaskCompleted.Font");
            this.m_grpTaskCompleted.ImeMode = (ImeMode) manager.GetObject("m_grpTaskCompleted.ImeMode");
            this.m_grpTaskCompleted.Location = (Point) manager.GetObject("m_grpTaskCompleted.Location");
            this.m_grpTaskCompleted.Name = "m_grpTaskCompleted";
            this.m_grpTaskCompleted.RightToLeft = (RightToLeft) manager.GetObject("m_grpTaskCompleted.RightToLeft");
            this.m_grpTaskCompleted.Size = (Size) manager.GetObject("m_grpTaskCompleted.Size");
            this.m_grpTaskCompleted.TabIndex = (int) manager.GetObject("m_grpTaskCompleted.TabIndex");
            this.m_grpTaskCompleted.TabStop = false;
            this.m_grpTaskCompleted.Text = manager.GetString("m_grpTaskCompleted.Text");
            this.m_grpTaskCompleted.Visible = (bool) manager.GetObject("m_grpTaskCompleted.Visible");
            this.m_lblMinutes.AccessibleDescription = manager.GetString("m_lblMinutes.AccessibleDescription");
            this.m_lblMinutes.AccessibleName = manager.GetString("m_lblMinutes.AccessibleName");
            this.m_lblMinutes.Anchor = (AnchorStyles) manager.GetObject("m_lblMinutes.Anchor");
            this.m_lblMinutes.AutoSize = (bool) manager.GetObject("m_lblMinutes.AutoSize");
            this.m_lblMinutes.Dock = (DockStyle) manager.GetObject("m_lblMinutes.Dock");
            this.m_lblMinutes.Enabled = (bool) manager.GetObject("m_lblMinutes.Enabled");
            this.m_lblMinutes.Font = (Font) manager.GetObject("m_lblMinutes.Font");
            this.m_lblMinutes.Image = (Image) manager.GetObject("m_lblMinutes.Image");
            this.m_lblMinutes.ImageAlign = (ContentAlignment) manager.GetObject("m_lblMinutes.ImageAlign");
            this.m_lblMinutes.ImageIndex = (int) manager.GetObject("m_lblMinutes.ImageIndex");
            this.m_lblMinutes.ImeMode = (ImeMode) manager.GetObject("m_lblMinutes.ImeMode");
            this.m_lblMinutes.Location = (Point) manager.GetObject("m_lblMinutes.Location");
            this.m_lblMinutes.Name = "m_lblMinutes";
            this.m_lblMinutes.RightToLeft = (RightToLeft) manager.GetObject("m_lblMinutes.RightToLeft");
            this.m_lblMinutes.Size = (Size) manager.GetObject("m_lblMinutes.Size");
            this.m_lblMinutes.TabIndex = (int) manager.GetObject("m_lblMinutes.TabIndex");
            this.m_lblMinutes.Text = manager.GetString("m_lblMinutes.Text");
            this.m_lblMinutes.TextAlign = (ContentAlignment) manager.GetObject("m_lblMinutes.TextAlign");
            this.m_lblMinutes.Visible = (bool) manager.GetObject("m_lblMinutes.Visible");
            this.m_numUDMinute.AccessibleDescription = manager.GetString("m_numUDMinute.AccessibleDescription");
            this.m_numUDMinute.AccessibleName = manager.GetString("m_numUDMinute.AccessibleName");
            this.m_numUDMinute.Anchor = (AnchorStyles) manager.GetObject("m_numUDMinute.Anchor");
            this.m_numUDMinute.BackColor = SystemColors.Window;
            this.m_numUDMinute.Dock = (DockStyle) manager.GetObject("m_numUDMinute.Dock");
            this.m_numUDMinute.Enabled = (bool) manager.GetObject("m_numUDMinute.Enabled");
            this.m_numUDMinute.Font = (Font) manager.GetObject("m_numUDMinute.Font");
            this.m_numUDMinute.ImeMode = (ImeMode) manager.GetObject("m_numUDMinute.ImeMode");
            this.m_numUDMinute.Location = (Point) manager.GetObject("m_numUDMinute.Location");
            this.m_numUDMinute.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
            this.m_numUDMinute.Name = "m_numUDMinute";
            this.m_numUDMinute.RightToLeft = (RightToLeft) manager.GetObject("m_numUDMinute.RightToLeft");
            this.m_numUDMinute.Size = (Size) manager.GetObject("m_numUDMinute.Size");
            this.m_numUDMinute.TabIndex = (int) manager.GetObject("m_numUDMinute.TabIndex");
            this.m_numUDMinute.TextAlign = (HorizontalAlignment) manager.GetObject("m_numUDMinute.TextAlign");
            this.m_numUDMinute.ThousandsSeparator = (bool) manager.GetObject("m_numUDMinute.ThousandsSeparator");
            this.m_numUDMinute.UpDownAlign = (LeftRightAlignment) manager.GetObject("m_numUDMinute.UpDownAlign");
            this.m_numUDMinute.Value = new decimal(new int[] { 0, 0, 0, 0 });
            this.m_numUDMinute.Visible = (bool) manager.GetObject("m_numUDMinute.Visible");
            this.m_lblHours.AccessibleDescription = manager.GetString("m_lblHours.AccessibleDescription");
            this.m_lblHours.AccessibleName = manager.GetString("m_lblHours.AccessibleName");
            this.m_lblHours.Anchor = (AnchorStyles) manager.GetObject("m_lblHours.Anchor");
            this.m_lblHours.AutoSize = (bool) manager.GetObject("m_lblHours.AutoSize");
            this.m_lblHours.Dock = (DockStyle) manager.GetObject("m_lblHours.Dock");
            this.m_lblHours.Enabled = (bool) manager.GetObject("m_lblHours.Enabled");
            this.m_lblHours.Font = (Font) manager.GetObject("m_lblHours.Font");
            this.m_lblHours.Image = (Image) manager.GetObject("m_lblHours.Image");
            this.m_lblHours.ImageAlign = (ContentAlignment) manager.GetObject("m_lblHours.ImageAlign");
            this.m_lblHours.ImageIndex = (int) manager.GetObject("m_lblHours.ImageIndex");
            this.m_lblHours.ImeMode = (ImeMode) manager.GetObject("m_lblHours.ImeMode");
            this.m_lblHours.Location = (Point) manager.GetObject("m_lblHours.Location");
            this.m_lblHours.Name = "m_lblHours";
            this.m_lblHours.RightToLeft = (RightToLeft) manager.GetObject("m_lblHours.RightToLeft");
            this.m_lblHours.Size = (Size) manager.GetObject("m_lblHours.Size");
            this.m_lblHours.TabIndex = (int) manager.GetObject("m_lblHours.TabIndex");
            this.m_lblHours.Text = manager.GetString("m_lblHours.Text");
            this.m_lblHours.TextAlign = (ContentAlignment) manager.GetObject("m_lblHours.TextAlign");
            this.m_lblHours.Visible = (bool) manager.GetObject("m_lblHours.Visible");
            this.m_numHours.AccessibleDescription = manager.GetString("m_numHours.AccessibleDescription");
            this.m_numHours.AccessibleName = manager.GetString("m_numHours.AccessibleName");
            this.m_numHours.Anchor = (AnchorStyles) manager.GetObject("m_numHours.Anchor");
            this.m_numHours.BackColor = SystemColors.Window;
            this.m_numHours.Dock = (DockStyle) manager.GetObject("m_numHours.Dock");
            this.m_numHours.Enabled = (bool) manager.GetObject("m_numHours.Enabled");
            this.m_numHours.Font = (Font) manager.GetObject("m_numHours.Font");
            this.m_numHours.ImeMode = (ImeMode) manager.GetObject("m_numHours.ImeMode");
            this.m_numHours.Location = (Point) manager.GetObject("m_numHours.Location");
            this.m_numHours.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.m_numHours.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.m_numHours.Name = "m_numHours";
            this.m_numHours.RightToLeft = (RightToLeft) manager.GetObject("m_numHours.RightToLeft");
            this.m_numHours.Size = (Size) manager.GetObject("m_numHours.Size");
            this.m_numHours.TabIndex = (int) manager.GetObject("m_numHours.TabIndex");
            this.m_numHours.TextAlign = (HorizontalAlignment) manager.GetObject("m_numHours.TextAlign");
            this.m_numHours.ThousandsSeparator = (bool) manager.GetObject("m_numHours.ThousandsSeparator");
            this.m_numHours.UpDownAlign = (LeftRightAlignment) manager.GetObject("m_numHours.UpDownAlign");
            this.m_numHours.Value = new decimal(new int[] { 72, 0, 0, 0 });
            this.m_numHours.Visible = (bool) manager.GetObject("m_numHours.Visible");
            this.m_chkStopTaskIfItRunsSomeTime.AccessibleDescription = manager.GetString("m_chkStopTaskIfItRunsSomeTime.AccessibleDescription");
            this.m_chkStopTaskIfItRunsSomeTime.AccessibleName = manager.GetString("m_chkStopTaskIfItRunsSomeTime.AccessibleName");
            this.m_chkStopTaskIfItRunsSomeTime.Anchor = (AnchorStyles) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Anchor");
            this.m_chkStopTaskIfItRunsSomeTime.Appearance = (Appearance) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Appearance");
            this.m_chkStopTaskIfItRunsSomeTime.BackgroundImage = (Image) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.BackgroundImage");
            this.m_chkStopTaskIfItRunsSomeTime.CheckAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.CheckAlign");
            this.m_chkStopTaskIfItRunsSomeTime.Checked = true;
            this.m_chkStopTaskIfItRunsSomeTime.CheckState = CheckState.Checked;
            this.m_chkStopTaskIfItRunsSomeTime.Dock = (DockStyle) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Dock");
            this.m_chkStopTaskIfItRunsSomeTime.Enabled = (bool) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Enabled");
            this.m_chkStopTaskIfItRunsSomeTime.FlatStyle = (FlatStyle) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.FlatStyle");
            this.m_chkStopTaskIfItRunsSomeTime.Font = (Font) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Font");
            this.m_chkStopTaskIfItRunsSomeTime.Image = (Image) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Image");
            this.m_chkStopTaskIfItRunsSomeTime.ImageAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.ImageAlign");
            this.m_chkStopTaskIfItRunsSomeTime.ImageIndex = (int) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.ImageIndex");
            this.m_chkStopTaskIfItRunsSomeTime.ImeMode = (ImeMode) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.ImeMode");
            this.m_chkStopTaskIfItRunsSomeTime.Location = (Point) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Location");
            this.m_chkStopTaskIfItRunsSomeTime.Name = "m_chkStopTaskIfItRunsSomeTime";
            this.m_chkStopTaskIfItRunsSomeTime.RightToLeft = (RightToLeft) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.RightToLeft");
            this.m_chkStopTaskIfItRunsSomeTime.Size = (Size) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Size");
            this.m_chkStopTaskIfItRunsSomeTime.TabIndex = (int) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.TabIndex");
            this.m_chkStopTaskIfItRunsSomeTime.Text = manager.GetString("m_chkStopTaskIfItRunsSomeTime.Text");
            this.m_chkStopTaskIfItRunsSomeTime.TextAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.TextAlign");
            this.m_chkStopTaskIfItRunsSomeTime.Visible = (bool) manager.GetObject("m_chkStopTaskIfItRunsSomeTime.Visible");
            this.m_chkDeleteTask.AccessibleDescription = manager.GetString("m_chkDeleteTask.AccessibleDescription");
            this.m_chkDeleteTask.AccessibleName = manager.GetString("m_chkDeleteTask.AccessibleName");
            this.m_chkDeleteTask.Anchor = (AnchorStyles) manager.GetObject("m_chkDeleteTask.Anchor");
            this.m_chkDeleteTask.Appearance = (Appearance) manager.GetObject("m_chkDeleteTask.Appearance");
            this.m_chkDeleteTask.BackgroundImage = (Image) manager.GetObject("m_chkDeleteTask.BackgroundImage");
            this.m_chkDeleteTask.CheckAlign = (ContentAlignment) manager.GetObject("m_chkDeleteTask.CheckAlign");
            this.m_chkDeleteTask.Dock = (DockStyle) manager.GetObject("m_chkDeleteTask.Dock");
            this.m_chkDeleteTask.Enabled = (bool) manager.GetObject("m_chkDeleteTask.Enabled");
            this.m_chkDeleteTask.FlatStyle = (FlatStyle) manager.GetObject("m_chkDeleteTask.FlatStyle");
            this.m_chkDeleteTask.Font = (Font) manager.GetObject("m_chkDeleteTask.Font");
            this.m_chkDeleteTask.Image = (Image) manager.GetObject("m_chkDeleteTask.Image");
            this.m_chkDeleteTask.ImageAlign = (ContentAlignment) manager.GetObject("m_chkDeleteTask.ImageAlign");
            this.m_chkDeleteTask.ImageIndex = (int) manager.GetObject("m_chkDeleteTask.ImageIndex");
            this.m_chkDeleteTask.ImeMode = (ImeMode) manager.GetObject("m_chkDeleteTask.ImeMode");
            this.m_chkDeleteTask.Location = (Point) manager.GetObject("m_chkDeleteTask.Location");
            this.m_chkDeleteTask.Name = "m_chkDeleteTask";
            this.m_chkDeleteTask.RightToLeft = (RightToLeft) manager.GetObject("m_chkDeleteTask.RightToLeft");
            this.m_chkDeleteTask.Size = (Size) manager.GetObject("m_chkDeleteTask.Size");
            this.m_chkDeleteTask.TabIndex = (int) manager.GetObject("m_chkDeleteTask.TabIndex");
            this.m_chkDeleteTask.Text = manager.GetString("m_chkDeleteTask.Text");
            this.m_chkDeleteTask.TextAlign = (ContentAlignment) manager.GetObject("m_chkDeleteTask.TextAlign");
            this.m_chkDeleteTask.Visible = (bool) manager.GetObject("m_chkDeleteTask.Visible");
            this.m_grpIdleTime.AccessibleDescription = manager.GetString("m_grpIdleTime.AccessibleDescription");
            this.m_grpIdleTime.AccessibleName = manager.GetString("m_grpIdleTime.AccessibleName");
            this.m_grpIdleTime.Anchor = (AnchorStyles) manager.GetObject("m_grpIdleTime.Anchor");
            this.m_grpIdleTime.BackgroundImage = (Image) manager.GetObject("m_grpIdleTime.BackgroundImage");
            this.m_grpIdleTime.Controls.Add(this.m_chkStopTaskIfCeasesToBeIdle);
            this.m_grpIdleTime.Controls.Add(this.m_lblMinGrp22);
            this.m_grpIdleTime.Controls.Add(this.m_numUDMin3);
            this.m_grpIdleTime.Controls.Add(this.m_lblRetry);
            this.m_grpIdleTime.Controls.Add(this.m_lblMinGrp21);
            this.m_grpIdleTime.Controls.Add(this.m_numUDMin2);
            this.m_grpIdleTime.Controls.Add(this.m_chkStartOnlyAfterSomeTime);
            this.m_grpIdleTime.Dock = (DockStyle) manager.GetObject("m_grpIdleTime.Dock");
            this.m_grpIdleTime.Enabled = (bool) manager.GetObject("m_grpIdleTime.Enabled");
            this.m_grpIdleTime.Font = (Font) manager.GetObject("m_grpIdleTime.Font");
            this.m_grpIdleTime.ImeMode = (ImeMode) manager.GetObject("m_grpIdleTime.ImeMode");
            this.m_grpIdleTime.Location = (Point) manager.GetObject("m_grpIdleTime.Location");
            this.m_grpIdleTime.Name = "m_grpIdleTime";
            this.m_grpIdleTime.RightToLeft = (RightToLeft) manager.GetObject("m_grpIdleTime.RightToLeft");
            this.m_grpIdleTime.Size = (Size) manager.GetObject("m_grpIdleTime.Size");
            this.m_grpIdleTime.TabIndex = (int) manager.GetObject("m_grpIdleTime.TabIndex");
            this.m_grpIdleTime.TabStop = false;
            this.m_grpIdleTime.Text = manager.GetString("m_grpIdleTime.Text");
            this.m_grpIdleTime.Visible = (bool) manager.GetObject("m_grpIdleTime.Visible");
            this.m_chkStopTaskIfCeasesToBeIdle.AccessibleDescription = manager.GetString("m_chkStopTaskIfCeasesToBeIdle.AccessibleDescription");
            this.m_chkStopTaskIfCeasesToBeIdle.AccessibleName = manager.GetString("m_chkStopTaskIfCeasesToBeIdle.AccessibleName");
            this.m_chkStopTaskIfCeasesToBeIdle.Anchor = (AnchorStyles) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Anchor");
            this.m_chkStopTaskIfCeasesToBeIdle.Appearance = (Appearance) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Appearance");
            this.m_chkStopTaskIfCeasesToBeIdle.BackgroundImage = (Image) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.BackgroundImage");
            this.m_chkStopTaskIfCeasesToBeIdle.CheckAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.CheckAlign");
            this.m_chkStopTaskIfCeasesToBeIdle.Dock = (DockStyle) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Dock");
            this.m_chkStopTaskIfCeasesToBeIdle.Enabled = (bool) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Enabled");
            this.m_chkStopTaskIfCeasesToBeIdle.FlatStyle = (FlatStyle) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.FlatStyle");
            this.m_chkStopTaskIfCeasesToBeIdle.Font = (Font) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Font");
            this.m_chkStopTaskIfCeasesToBeIdle.Image = (Image) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Image");
            this.m_chkStopTaskIfCeasesToBeIdle.ImageAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.ImageAlign");
            this.m_chkStopTaskIfCeasesToBeIdle.ImageIndex = (int) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.ImageIndex");
            this.m_chkStopTaskIfCeasesToBeIdle.ImeMode = (ImeMode) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.ImeMode");
            this.m_chkStopTaskIfCeasesToBeIdle.Location = (Point) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Location");
            this.m_chkStopTaskIfCeasesToBeIdle.Name = "m_chkStopTaskIfCeasesToBeIdle";
            this.m_chkStopTaskIfCeasesToBeIdle.RightToLeft = (RightToLeft) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.RightToLeft");
            this.m_chkStopTaskIfCeasesToBeIdle.Size = (Size) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Size");
            this.m_chkStopTaskIfCeasesToBeIdle.TabIndex = (int) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.TabIndex");
            this.m_chkStopTaskIfCeasesToBeIdle.Text = manager.GetString("m_chkStopTaskIfCeasesToBeIdle.Text");
            this.m_chkStopTaskIfCeasesToBeIdle.TextAlign = (ContentAlignment) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.TextAlign");
            this.m_chkStopTaskIfCeasesToBeIdle.Visible = (bool) manager.GetObject("m_chkStopTaskIfCeasesToBeIdle.Visible");
            this.m_lblMinGrp22.AccessibleDescription = manager.GetString("m_lblMinGrp22.AccessibleDescription");
            this.m_lblMinGrp22.AccessibleName = manager.GetString("m_lblMinGrp22.AccessibleName");
            this.m_lblMinGrp22.Anchor = (AnchorStyles) manager.GetObject("m_lblMinGrp22.Anchor");
            this.m_lblMinGrp22.AutoSize = (bool) manager.GetObject("m_lblMinGrp22.AutoSize");
            this.m_lblMinGrp22.Dock = (DockStyle) manager.GetObject("m_lblMinGrp22.Dock");
            this.m_lblMinGrp22.Enabled = (bool) manager.GetObject("m_lblMinGrp22.Enabled");
            this.m_lblMinGrp22.Font = (Font) manager.GetObject("m_lblMinGrp22.Font");
            this.m_lblMinGrp22.Image = (Image) manager.GetObject("m_lblMinGrp22.Image");
            this.m_lblMinGrp22.ImageAlign = (ContentAlignment) manager.GetObject("m_lblMinGrp22.ImageAlign");
            this.m_lblMinGrp22.ImageIndex = (int) manager.GetObject("m_lblMinGrp22.ImageIndex");
            this.m_lblMinGrp22.ImeMode = (ImeMode) manager.GetObject("m_lblMinGrp22.ImeMode");
            this.m_lblMinGrp22.Location = (Point) manager.GetObject("m_lblMinGrp22.Location");
            this.m_lblMinGrp22.Name = "m_lblMinGrp22";
            this.m_lblMinGrp22.RightToLeft = (RightToLeft) manager.GetObject("m_lblMinGrp22.RightToLeft");
            this.m_lblMinGrp22.Size = (Size) manager.GetObject("m_lblMinGrp22.Size");
            this.m_lblMinGrp22.TabIndex = (int) manager.GetObject("m_lblMinGrp22.TabIndex");
            this.m_lblMinGrp22.Text = manager.GetString("m_lblMinGrp22.Text");
            this.m_lblMinGrp22.TextAlign = (ContentAlignment) manager.GetObject("m_lblMinGrp22.TextAlign");
            this.m_lblMinGrp22.Visible = (bool) manager.GetObject("m_lblMinGrp22.Visible");
            this.m_numUDMin3.AccessibleDescription = manager.GetString("m_numUDMin3.AccessibleDescription");
            this.m_numUDMin3.AccessibleName = manager.GetString("m_numUDMin3.AccessibleName");
            this.m_numUDMin3.Anchor = (AnchorStyles) manager.GetObject("m_numUDMin3.Anchor");
            this.m_numUDMin3.BackColor = SystemColors.Window;
            this.m_numUDMin3.Dock = (DockStyle) manager.GetObject("m_numUDMin3.Dock");
            this.m_numUDMin3.Enabled = (bool) manager.GetObject("m_numUDMin3.Enabled");
            this.m_numUDMin3.Font = (Font) manager.GetObject("m_numUDMin3.Font");
            this.m_numUDMin3.ImeMode = (ImeMode) manager.GetObject("m_numUDMin3.ImeMode");
            this.m_numUDMin3.Location = (Point) manager.GetObject("m_numUDMin3.Location");
            this.m_numUDMin3.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.m_numUDMin3.Name = "m_numUDMin3";
            this.m_numUDMin3.RightToLeft = (RightToLeft) manager.GetObject("m_numUDMin3.RightToLeft");
            this.m_numUDMin3.Size = (Size) manager.GetObject("m_numUDMin3.Size");
            this.m_numUDMin3.TabIndex = (int) manager.GetObject("m_numUDMin3.TabIndex");
            this.m_numUDMin3.TextAlign = (HorizontalAlignment) manager.GetObject("m_numUDMin3.TextAlign");
            this.m_numUDMin3.ThousandsSeparator = (bool) manager.GetObject("m_numUDMin3.ThousandsSeparator");
            this.m_numUDMin3.UpDownAlign = (LeftRightAlignment) manager.GetObject("m_numUDMin3.UpDownAlign");
            this.m_numUDMin3.Value = new decimal(new int[] { 60, 0, 0, 0 });
            this.m_numUDMin3.Visible = (bool) manager.GetObject("m_numUDMin3.Visible");
            this.m_lblRetry.AccessibleDescription = manager.GetString("m_lblRetry.AccessibleDescription");
            this.m_lblRetry.AccessibleName = manager.GetString("m_lblRetry.AccessibleName");
            this.m_lblRetry.Anchor = (AnchorStyles) manager.GetObject("m_lblRetry.Anchor");
            this.m_lblRetry.AutoSize = (bool) manager.GetObject("m_lblRetry.AutoSize");
            this.m_lblRetry.Dock = (DockStyle) manager.GetObject("m_lblRetry.Dock");
            this.m_lblRetry.Enabled = (bool) manager.GetObject("m_lblRetry.Enabled");
            this.m_lblRetry.Font = (Font) manager.GetObject("m_lblRetry.Font");
            this.m_lblRetry.Image = (Image) manager.GetObject("m_lblRetry.Image");
            this.m_lblRetry.ImageAlign = (ContentAlignment) manager.GetObject("m_lblRetry.ImageAlign");
            this.m_lblRetry.ImageIndex = (int) manager.GetObject("m_lblRetry.ImageIndex");
            this.m_lblRetry.ImeMode = (ImeMode) manager.GetObject("m_lblRetry.ImeMode");
            this.m_lblRetry.Location = (Point) manager.GetObject("m_lblRetry.Location");
            this.m_lblRetry.Name = "m_lblRetry";
            this.m_lblRetry.RightToLeft = (RightToLeft) manager.GetObject("m_lblRetry.RightToLeft");
            this.m_lblRetry.Size = (Size) manager.GetObject("m_lblRetry.Size");
            this.m_lblRetry.TabIndex = (int) manager.GetObject("m_lblRetry.TabIndex");
            this.m_lblRetry.Text = manager.GetString("m_lblRetry.Text");
            this.m_lblRetry.TextAlign = (ContentAlignment) manager.GetObject("m_lblRetry.TextAlign");
            this.m_lblRetry.Visible = (bool) manager.GetObject("m_lblRetry.Visible");
            this.m_lblMinGrp21.AccessibleDescription = manager.GetString("m_lblMinGrp21.AccessibleDescription");
            this.m_lblMinGrp21.AccessibleName = manager.GetString("m_lblMinGrp21.AccessibleName");
            this.m_lblMinGrp21.Anchor = (AnchorStyles) manager.GetObject("m_lblMinGrp21.Anchor");
            this.m_lblMinGrp21.AutoSize = (bool) manager.GetObject("m_lblMinGrp21.AutoSize");
            this.m_lblMinGrp21.Dock = (DockStyle) manager.GetObject("m_lblMinGrp21.Dock");
            this.m_lblMinGrp21.Enabled = (bool) manager.GetObject("m_lblMinGrp21.Enabled");
            this.m_lblMinGrp21.Font = (Font) manager.GetObject("m_lblMinGrp21.Font");
            this.m_lblMinGrp21.Image = (Image) manager.GetObject("m_lblMinGrp21.Image");
            this.m_lblMinGrp21.ImageAlign = (ContentAlignment) manager.GetObject("m_lblMinGrp21.ImageAlign");
            this.m_lblMinGrp21.ImageIndex = (int) manager.GetObject("m_lblMinGrp21.ImageIndex");
            this.m_lblMinGrp21.ImeMode = (ImeMode) manager.GetObject("m_lblMinGrp21.ImeMode");
            this.m_lblMinGrp21.Location = (Point) manager.GetObject("m_lblMinGrp21.Location");
            this.m_lblMinGrp21.Name = "m_lblMinGrp21";
            this.m_lblMinGrp21.RightToLeft = (RightToLeft) manager.GetObject("m_lblMinGrp21.RightToLeft");
            this.m_lblMinGrp21.Size = (Size) manager.GetObject("m_lblMinGrp21.Size");
            this.m_lblMinGrp21.TabIndex = (int) manager.GetObject("m_lblMinGrp21.TabIndex");
            this.m_lblMinGrp21.Text = manager.GetString("m_lblMinGrp21.Text");
            this.m_lblMinGrp21.TextAlign = (ContentAlignment) manager.GetObject("m_lblMinGrp21.TextAlign");
            this.m_lblMinGrp21.Visible = (bool) manager.GetObject("m_lblMinGrp21.Visible");
            this.m_numUDMin2.AccessibleDescription = manager.GetString("m_numUDMin2.AccessibleDescription");
            this.m_numUDMin2.AccessibleName = manager.GetString("m_numUDMin2.AccessibleName");
            this.m_numUDMin2.Anchor = (AnchorStyles) manager.GetObject("m_numUDMin2.Anchor");
            this.m_numUDMin2.BackColor = SystemColors.Window;
            this.m_numUDMin2.Dock = (DockStyle) manager.GetObject("m_numUDMin2.Dock");
            this.m_numUDMin2.Enabled = (bool) manager.GetObject("m_numUDMin2.Enabled");
            this.m_numUDMin2.Font = (Font) manager.GetObject("m_numUDMin2.Font");
            this.m_numUDMin2.ImeMode = (ImeMode) manager.GetObject("m_numUDMin2.ImeMode");
            this.m_numUDMin2.Location = (Point) manager.GetObject("m_numUDMin2.Location");
            this.m_numUDMin2.Maximum = new decimal(new int[] { 999, 0, 0, 0 });
            this.m_numUDMin2.Name = "m_numUDMin2";
            this.m_numUDMin2.RightToLeft = (RightToLeft) manager.GetObject("m_numUDMin2.RightToLeft");
            this.m_numUDMin2.Size = (Size) manager.GetObject("m_numUDMin2.Size");
            this.m_numUDMin2.TabIndex = (int) manager.GetObject("m_numUDMin2.TabIndex");
            this.m_numUDMin2.TextAlign = (HorizontalAlignment) manager.GetObject("m_numUDMin2.TextAlign");
            this.m_numUDMin2.ThousandsSeparator = (bool) manager.GetObject("m_numUDMin2.ThousandsSeparator");
            this.m_numUDMin2.UpDownAlign = (LeftRightAlignment) manager.GetObject("m_numUDMin2.UpDownAlign");
            this.m_numUDMin2.Value = new decimal(new int[] { 10, 0, 0, 0 });
            this.m_numUDMin2.Visible = (bool) manager.GetObject("m_numUDMin2.Visible");
            this.m_chkStartOnlyAfterSomeTime.AccessibleDescription = manager.GetString("m_chkStartOnlyAfterSomeTime.AccessibleDescription");
            this.m_chkStartOnlyAfterSomeTime.AccessibleName = manager.GetString("m_chkStartOnlyAfterSomeTime.AccessibleName");
            this.m_chkStartOnlyAfterSomeTime.Anchor = (AnchorStyles) manager.GetObject("m_chkStartOnlyAfterSomeTime.Anchor");
            this.m_chkStartOnlyAfterSomeTime.Appearance = (Appearance) manager.GetObject("m_chkStartOnlyAfterSomeTime.Appearance");
            this.m_chkStartOnlyAfterSomeTime.BackgroundImage = (Image) manager.GetObject("m_chkStartOnlyAfterSomeTime.BackgroundImage");
            this.m_chkStartOnlyAfterSomeTime.CheckAlign = (ContentAlignment) manager.GetObject("m_chkStartOnlyAfterSomeTime.CheckAlign");
            this.m_chkStartOnlyAfterSomeTime.Dock = (DockStyle) manager.GetObject("m_chkStartOnlyAfterSomeTime.Dock");
            this.m_chkStartOnlyAfterSomeTime.Enabled = (bool) manager.GetObject("m_chkStartOnlyAfterSomeTime.Enabled");
            this.m_chkStartOnlyAfterSomeTime.FlatStyle = (FlatStyle) manager.GetObject("m_chkStartOnlyAfterSomeTime.FlatStyle");
            this.m_chkStartOnlyAfterSomeTime.Font = (Font) manager.GetObject("m_chkStartOnlyAfterSomeTime.Font");
            this.m_chkStartOnlyAfterSomeTime.Image = (Image) manager.GetObject("m_chkStartOnlyAfterSomeTime.Image");
            this.m_chkStartOnlyAfterSomeTime.ImageAlign = (ContentAlignment) manager.GetObject("m_chkStartOnlyAfterSomeTime.ImageAlign");
            this.m_chkStartOnlyAfterSomeTime.ImageIndex = (int) manager.GetObject("m_chkStartOnlyAfterSomeTime.ImageIndex");
            this.m_chkStartOnlyAfterSomeTime.ImeMode = (ImeMode) manager.GetObject("m_chkStartOnlyAfterSomeTime.ImeMode");
            this.m_chkStartOnlyAfterSomeTime.Location = (Point) manager.GetObject("m_chkStartOnlyAfterSomeTime.Location");
            this.m_chkStartOnlyAfterSomeTime.Name = "m_chkStartOnlyAfterSomeTime";
            this.m_chkStartOnlyAfterSomeTime.RightToLeft = (RightToLeft) manager.GetObject("m_chkStartOnlyAfterSomeTime.RightToLeft");
            this.m_chkStartOnlyAfterSomeTime.Size = (Size) manager.GetObject("m_chkStartOnlyAfterSomeTime.Size");
            this.m_chkStartOnlyAfterSomeTime.TabIndex = (int) manager.GetObject("m_chkStartOnlyAfterSomeTime.TabIndex");
            this.m_chkStartOnlyAfterSomeTime.Text = manager.GetString("m_chkStartOnlyAfterSomeTime.Text");
            this.m_chkStartOnlyAfterSomeTime.TextAlign = (ContentAlignment) manager.GetObject("m_chkStartOnlyAfterSomeTime.TextAlign");
            this.m_chkStartOnlyAfterSomeTime.Visible = (bool) manager.GetObject("m_chkStartOnlyAfterSomeTime.Visible");
            this.m_grpPower.AccessibleDescription = manager.GetString("m_grpPower.AccessibleDescription");
            this.m_grpPower.AccessibleName = manager.GetString("m_grpPower.AccessibleName");
            this.m_grpPower.Anchor = (AnchorStyles) manager.GetObject("m_grpPower.Anchor");
            this.m_grpPower.BackgroundImage = (Image) manager.GetObject("m_grpPower.BackgroundImage");
            this.m_grpPower.Controls.Add(this.m_chkWakeForTask);
            this.m_grpPower.Controls.Add(this.m_chkStopIfBatBegins);
            this.m_grpPower.Controls.Add(this.m_chkDontStartOnBat);
            this.m_grpPower.Dock = (DockStyle) manager.GetObject("m_grpPower.Dock");
            this.m_grpPower.Enabled = (bool) manager.GetObject("m_grpPower.Enabled");
            this.m_grpPower.Font = (Font) manager.GetObject("m_grpPower.Font");
            this.m_grpPower.ImeMode = (ImeMode) manager.GetObject("m_grpPower.ImeMode");
            this.m_grpPower.Location = (Point) manager.GetObject("m_grpPower.Location");
            this.m_grpPower.Name = "m_grpPower";
            this.m_grpPower.RightToLeft = (RightToLeft) manager.GetObject("m_grpPower.RightToLeft");
            this.m_grpPower.Size = (Size) manager.GetObject("m_grpPower.Size");
            this.m_grpPower.TabIndex = (int) manager.GetObject("m_grpPower.TabIndex");
            this.m_grpPower.TabStop = false;
            this.m_grpPower.Text = manager.GetString("m_grpPower.Text");
            this.m_grpPower.Visible = (bool) manager.GetObject("m_grpPower.Visible");
            this.m_chkWakeForTask.AccessibleDescription = manager.GetString("m_chkWakeForTask.AccessibleDescription");
            this.m_chkWakeForTask.AccessibleName = manager.GetString("m_chkWakeForTask.AccessibleName");
            this.m_chkWakeForTask.Anchor = (AnchorStyles) manager.GetObject("m_chkWakeForTask.Anchor");
            this.m_chkWakeForTask.Appearance = (Appearance) manager.GetObject("m_chkWakeForTask.Appearance");
            this.m_chkWakeForTask.BackgroundImage = (Image) manager.GetObject("m_chkWakeForTask.BackgroundImage");
            this.m_chkWakeForTask.CheckAlign = (ContentAlignment) manager.GetObject("m_chkWakeForTask.CheckAlign");
            this.m_chkWakeForTask.Dock = (DockStyle) manager.GetObject("m_chkWakeForTask.Dock");
            this.m_chkWakeForTask.Enabled = (bool) manager.GetObject("m_chkWakeForTask.Enabled");
            this.m_chkWakeForTask.FlatStyle = (FlatStyle) manager.GetObject("m_chkWakeForTask.FlatStyle");
            this.m_chkWakeForTask.Font = (Font) manager.GetObject("m_chkWakeForTask.Font");
            this.m_chkWakeForTask.Image = (Image) manager.GetObject("m_chkWakeForTask.Image");
            this.m_chkWakeForTask.ImageAlign = (ContentAlignment) manager.GetObject("m_chkWakeForTask.ImageAlign");
            this.m_chkWakeForTask.ImageIndex = (int) manager.GetObject("m_chkWakeForTask.ImageIndex");
            this.m_chkWakeForTask.ImeMode = (ImeMode) manager.GetObject("m_chkWakeForTask.ImeMode");
            this.m_chkWakeForTask.Location = (Point) manager.GetObject("m_chkWakeForTask.Location");
            this.m_chkWakeForTask.Name = "m_chkWakeForTask";
            this.m_chkWakeForTask.RightToLeft = (RightToLeft) manager.GetObject("m_chkWakeForTask.RightToLeft");
            this.m_chkWakeForTask.Size = (Size) manager.GetObject("m_chkWakeForTask.Size");
            this.m_chkWakeForTask.TabIndex = (int) manager.GetObject("m_chkWakeForTask.TabIndex");
            this.m_chkWakeForTask.Text = manager.GetString("m_chkWakeForTask.Text");
            this.m_chkWakeForTask.TextAlign = (ContentAlignment) manager.GetObject("m_chkWakeForTask.TextAlign");
            this.m_chkWakeForTask.Visible = (bool) manager.GetObject("m_chkWakeForTask.Visible");
            this.m_chkStopIfBatBegins.AccessibleDescription = manager.GetString("m_chkStopIfBatBegins.AccessibleDescription");
            this.m_chkStopIfBatBegins.AccessibleName = manager.GetString("m_chkStopIfBatBegins.AccessibleName");
            this.m_chkStopIfBatBegins.Anchor = (AnchorStyles) manager.GetObject("m_chkStopIfBatBegins.Anchor");
            this.m_chkStopIfBatBegins.Appearance = (Appearance) manager.GetObject("m_chkStopIfBatBegins.Appearance");
            this.m_chkStopIfBatBegins.BackgroundImage = (Image) manager.GetObject("m_chkStopIfBatBegins.BackgroundImage");
            this.m_chkStopIfBatBegins.CheckAlign = (ContentAlignment) manager.GetObject("m_chkStopIfBatBegins.CheckAlign");
            this.m_chkStopIfBatBegins.Checked = true;
            this.m_chkStopIfBatBegins.CheckState = CheckState.Checked;
            this.m_chkStopIfBatBegins.Dock = (DockStyle) manager.GetObject("m_chkStopIfBatBegins.Dock");
            this.m_chkStopIfBatBegins.Enabled = (bool) manager.GetObject("m_chkStopIfBatBegins.Enabled");
            this.m_chkStopIfBatBegins.FlatStyle = (FlatStyle) manager.GetObject("m_chkStopIfBatBegins.FlatStyle");
            this.m_chkStopIfBatBegins.Font = (Font) manager.GetObject("m_chkStopIfBatBegins.Font");
            this.m_chkStopIfBatBegins.Image = (Image) manager.GetObject("m_chkStopIfBatBegins.Image");
            this.m_chkStopIfBatBegins.ImageAlign = (ContentAlignment) manager.GetObject("m_chkStopIfBatBegins.ImageAlign");
            this.m_chkStopIfBatBegins.ImageIndex = (int) manager.GetObject("m_chkStopIfBatBegins.ImageIndex");
            this.m_chkStopIfBatBegins.ImeMode = (ImeMode) manager.GetObject("m_chkStopIfBatBegins.ImeMode");
            this.m_chkStopIfBatBegins.Location = (Point) manager.GetObject("m_chkStopIfBatBegins.Location");
            this.m_chkStopIfBatBegins.Name = "m_chkStopIfBatBegins";
            this.m_chkStopIfBatBegins.RightToLeft = (RightToLeft) manager.GetObject("m_chkStopIfBatBegins.RightToLeft");
            this.m_chkStopIfBatBegins.Size = (Size) manager.GetObject("m_chkStopIfBatBegins.Size");
            this.m_chkStopIfBatBegins.TabIndex = (int) manager.GetObject("m_chkStopIfBatBegins.TabIndex");
            this.m_chkStopIfBatBegins.Text = manager.GetString("m_chkStopIfBatBegins.Text");
            this.m_chkStopIfBatBegins.TextAlign = (ContentAlignment) manager.GetObject("m_chkStopIfBatBegins.TextAlign");
            this.m_chkStopIfBatBegins.Visible = (bool) manager.GetObject("m_chkStopIfBatBegins.Visible");
            this.m_chkDontStartOnBat.AccessibleDescription = manager.GetString("m_chkDontStartOnBat.AccessibleDescription");
            this.m_chkDontStartOnBat.AccessibleName = manager.GetString("m_chkDontStartOnBat.AccessibleName");
            this.m_chkDontStartOnBat.Anchor = (AnchorStyles) manager.GetObject("m_chkDontStartOnBat.Anchor");
            this.m_chkDontStartOnBat.Appearance = (Appearance) manager.GetObject("m_chkDontStartOnBat.Appearance");
            this.m_chkDontStartOnBat.BackgroundImage = (Image) manager.GetObject("m_chkDontStartOnBat.BackgroundImage");
            this.m_chkDontStartOnBat.CheckAlign = (ContentAlignment) manager.GetObject("m_chkDontStartOnBat.CheckAlign");
            this.m_chkDontStartOnBat.Checked = true;
            this.m_chkDontStartOnBat.CheckState = CheckState.Checked;
            this.m_chkDontStartOnBat.Dock = (DockStyle) manager.GetObject("m_chkDontStartOnBat.Dock");
            this.m_chkDontStartOnBat.Enabled = (bool) manager.GetObject("m_chkDontStartOnBat.Enabled");
            this.m_chkDontStartOnBat.FlatStyle = (FlatStyle) manager.GetObject("m_chkDontStartOnBat.FlatStyle");
            this.m_chkDontStartOnBat.Font = (Font) manager.GetObject("m_chkDontStartOnBat.Font");
            this.m_chkDontStartOnBat.Image = (Image) manager.GetObject("m_chkDontStartOnBat.Image");
            this.m_chkDontStartOnBat.ImageAlign = (ContentAlignment) manager.GetObject("m_chkDontStartOnBat.ImageAlign");
            this.m_chkDontStartOnBat.ImageIndex = (int) manager.GetObject("m_chkDontStartOnBat.ImageIndex");
            this.m_chkDontStartOnBat.ImeMode = (ImeMode) manager.GetObject("m_chkDontStartOnBat.ImeMode");
            this.m_chkDontStartOnBat.Location = (Point) manager.GetObject("m_chkDontStartOnBat.Location");
            this.m_chkDontStartOnBat.Name = "m_chkDontStartOnBat";
            this.m_chkDontStartOnBat.RightToLeft = (RightToLeft) manager.GetObject("m_chkDontStartOnBat.RightToLeft");
            this.m_chkDontStartOnBat.Size = (Size) manager.GetObject("m_chkDontStartOnBat.Size");
            this.m_chkDontStartOnBat.TabIndex = (int) manager.GetObject("m_chkDontStartOnBat.TabIndex");
            this.m_chkDontStartOnBat.Text = manager.GetString("m_chkDontStartOnBat.Text");
            this.m_chkDontStartOnBat.TextAlign = (ContentAlignment) manager.GetObject("m_chkDontStartOnBat.TextAlign");
            this.m_chkDontStartOnBat.Visible = (bool) manager.GetObject("m_chkDontStartOnBat.Visible");
            this.AccessibleDescription = manager.GetString("$this.AccessibleDescription");
            this.AccessibleName = manager.GetString("$this.AccessibleName");
            this.AutoScroll = (bool) manager.GetObject("$this.AutoScroll");
            this.AutoScrollMargin = (Size) manager.GetObject("$this.AutoScrollMargin");
            this.AutoScrollMinSize = (Size) manager.GetObject("$this.AutoScrollMinSize");
            this.BackgroundImage = (Image) manager.GetObject("$this.BackgroundImage");
            base.Controls.Add(this.m_grpPower);
            base.Controls.Add(this.m_grpIdleTime);
            base.Controls.Add(this.m_grpTaskCompleted);
            base.Enabled = (bool) manager.GetObject("$this.Enabled");
            this.Font = (Font) manager.GetObject("$this.Font");
            this.ImeMode = (ImeMode) manager.GetObject("$this.ImeMode");
            base.Location = (Point) manager.GetObject("$this.Location");
            base.Name = "SettingsCtrl";
            this.RightToLeft = (RightToLeft) manager.GetObject("$this.RightToLeft");
            base.Size = (Size) manager.GetObject("$this.Size");
            this.m_grpTaskCompleted.ResumeLayout(false);
            this.m_numUDMinute.EndInit();
            this.m_numHours.EndInit();
            this.m_grpIdleTime.ResumeLayout(false);
            this.m_numUDMin3.EndInit();
            this.m_numUDMin2.EndInit();
            this.m_grpPower.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void m_chkStartOnlyAfterSomeTime_CheckedChanged(object sender, EventArgs e)
        {
            // Flips the current Enabled state rather than copying Checked, so the boxes follow the
            // checkbox only while their starting Enabled state matches it.
            this.m_numUDMin2.Enabled = !this.m_numUDMin2.Enabled;
            this.m_numUDMin3.Enabled = !this.m_numUDMin3.Enabled;
        }

        private void m_chkStopTaskIfItRunsSomeTime_CheckedChanged(object sender, EventArgs e)
        {
            this.m_numHours.Enabled = !this.m_numHours.Enabled;
            this.m_numUDMinute.Enabled = !this.m_numUDMinute.Enabled;
        }

        private void m_numUDMinute_ValueChanged(object sender, EventArgs e)
        {
            // Example: 2 hours and 59 minutes, user clicks up, minutes reach 60, result is 3 hours
            // and 0 minutes. At 999 hours, minutes still reset to 0 but hours stay. Setting 0
            // raises ValueChanged again, but 0 is not the maximum, so it stops there.
            if (this.m_numUDMinute.Value == this.m_numUDMinute.Maximum)
            {
                if (this.m_numHours.Value != this.m_numHours.Maximum)
                {
                    this.m_numHours.Value++;
                }
                this.m_numUDMinute.Value = 0M;
            }
        }

        /// <summary>
        /// Struct shapes copied in and out by the control's properties; the getters cast numeric
        /// box values to int.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct IdleTimeSettings
        {
            public bool StartIfIdleSomeTime;
            public int Minutes;
            public int UpToMinutes;
            public bool StopIfCeasesToBeIdle;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct PowerSettings
        {
            public bool DontStartOnBatteries;
            public bool StopIfBatteryBegins;
            public bool WakeForTask;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct TaskCompletedSettings
        {
            public bool DeleteIfNotScheduledAgain;
            public bool StopIfRunsSomeTime;
            public int Minutes;
            public int Hours;
        }
    }
}
