/*
 * Hosts a WinForms editor for recurring task schedules. A task-type combo swaps one child editor
 * into pnlControl, a time picker gives the start time, and the Advanced dialog adds extra
 * settings; these combine into SchedulerTime values. In multiple mode entries are held twice, at
 * matching indexes: SchedulerTime values in m_schedules and numbered banner strings in
 * cmbMultiple. Selecting an entry loads it into the editor, and changing the task type writes the
 * editor back into the selected entry. Code that changes a selection sets m_IsLocking first so the
 * two combo handlers don't feed back into each other. Callers load through Schedules, read
 * Schedules or SchedulesStrings, and check IsValid.
 */
#region

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

#endregion

namespace Quest.SharePoint.UI.Controls
{
    [ComVisible(false)]
    public partial class RecurrenceScheduler : UserControl
    {
        #region Windows component desinger

        private Label lblLine1;
        private PictureBox picImage;
        private Label lblResult;
        private Panel pnlMultiple;
        private Label lblTask;
        private Label lblStartTime;
        private Button btnAdvanced;
        private ComboBox cmbTask;
        private CheckBox chkMultiple;
        private DateTimePickerEx dtpStartTime;
        private Panel pnlControl;
        private ComboBox cmbMultiple;
        private Button btnNew;
        private Button btnDelete;

        #endregion

        #region Variables

        /// <summary>
        /// Defaults shared by every instance. The static constructor fills them once through
        /// InitDefaults, so the date defaults hold the moment the type was first used, not the
        /// moment each control is created.
        /// </summary>
        private static Once sDefOnceSettings;
        private static Monthly sDefMonthlySettings;
        private static Daily sDefDailySettings;
        private static Weekly sDefWeeklySettings;
        private static DateTime sDefStartTime;
        private static AdvancedSettings sDefAdvancedSettings;
        /// <summary>
        /// Text for the task label and the current editor's group box; see TaskName.
        /// </summary>
        private string m_taskName;
        /// <summary>
        /// Stored entries for multiple mode. Each entry sits at the same index as its numbered text
        /// in cmbMultiple.Items, so adding, deleting or replacing must change both lists together.
        /// </summary>
        private ArrayList m_schedules;
        private DailyCtrl m_DailyCtrl;
        private WeeklyCtrl m_WeeklyCtrl;
        private MonthlyCtrl m_MonthlyCtrl;
        private OnceCtrl m_OnceCtrl;
        private AtSystemStartup m_StartupCtrl;
        private AtLogonCtrl m_LogonCtrl;
        private WhenIdleCtrl m_WhenIdle;
        /// <summary>
        /// One dialog instance serves every entry; its Settings are overwritten before each
        /// showing.
        /// </summary>
        private BtnAdvancedDialog m_dlgAdvanced;
        /// <summary>
        /// Advanced settings that go into every SchedulerTime built from the editor; kept in step
        /// with m_dlgAdvanced.Settings.
        /// </summary>
        private AdvancedSettings m_SetAdvanced;
        /// <summary>
        /// One-shot suppression flag. It is set before a selection change made in code, makes the
        /// next selection handler skip its reload or write-back, and is cleared by that handler.
        /// </summary>
        private bool m_IsLocking;
        private bool m_IsAdvanced;
        /// <summary>
        /// Backs IsMultiplyVisible only; whether multiple mode is on is read from
        /// chkMultiple.Checked.
        /// </summary>
        private bool m_IsMultiply;
        /// <summary>
        /// True only while the Schedules setter is loading entries.
        /// </summary>
        private bool m_IsInit;
        private bool m_isUseWhenIdle;
        private bool m_isUseWhenStartup;
        private bool m_isUseWhenLogon;

        #endregion

        #region Constructors

        /// <summary>
        /// All child editors are created up front and later swapped in and out of pnlControl, so
        /// each keeps its values while hidden.
        /// </summary>
        public RecurrenceScheduler() : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            m_dlgAdvanced = new BtnAdvancedDialog();

            m_DailyCtrl = new DailyCtrl();
            m_DailyCtrl.Dock = DockStyle.Fill;
            m_WeeklyCtrl = new WeeklyCtrl();
            m_WeeklyCtrl.Dock = DockStyle.Fill;
            m_MonthlyCtrl = new MonthlyCtrl();
            m_MonthlyCtrl.Dock = DockStyle.Fill;
            m_OnceCtrl = new OnceCtrl();
            m_OnceCtrl.Dock = DockStyle.Fill;
            m_StartupCtrl = new AtSystemStartup();
            m_StartupCtrl.Dock = DockStyle.Fill;
            m_LogonCtrl = new AtLogonCtrl();
            m_LogonCtrl.Dock = DockStyle.Fill;
            m_schedules = new ArrayList();
            m_WhenIdle = new WhenIdleCtrl();
            m_WhenIdle.Dock = DockStyle.Fill;

            // The editors start from the shared defaults. The picker is set before its
            // ValueChanged handler is attached below, so this first assignment reaches no handler.
            m_DailyCtrl.Schedule = DefaultDailySettings;
            m_WeeklyCtrl.Schedule = DefaultWeeklySettings;
            m_MonthlyCtrl.Schedule = DefaultMonthlySettings;
            m_OnceCtrl.Schedule = DefaultOnceSettings;
            dtpStartTime.Value = DefaultStartTime;
            m_SetAdvanced = DefaultsAdvancedSettings;
            m_dlgAdvanced.Settings = DefaultsAdvancedSettings;

            m_DailyCtrl.ValueChanged += new EventHandler(CtrlValueChanged);
            m_MonthlyCtrl.ValueChanged += new EventHandler(CtrlValueChanged);
            m_OnceCtrl.ValueChanged += new EventHandler(CtrlValueChanged);
            m_WeeklyCtrl.ValueChanged += new EventHandler(CtrlValueChanged);
            m_WhenIdle.ValueChanged += new EventHandler(CtrlValueChanged);
            m_dlgAdvanced.ValueChanged += new EventHandler(CtrlValueChanged);
            dtpStartTime.ValueChanged += new EventHandler(dtpStartTime_ValueChanged);

            // Each IsUseWhen* setter rebuilds cmbTask through SetTaskTypes, so after these lines
            // the list holds all seven task types in the order GetCtrlNumber expects.
            IsAdvanced = false;
            IsMultiply = false;
            IsMultiplyVisible = false;

            IsUseWhenIdle = true;
            IsUseWhenStartup = true;
            IsUseWhenLogon = true;

            // Called directly to match pnlMultiple's visibility to the unchecked box; cmbMultiple
            // is still empty, so no entry text is read.
            chkMultiple_CheckedChanged(new object(), new EventArgs());
            // The daily editor is put in first so pnlControl.Controls[0] exists. Setting
            // SelectedIndex to 0 then runs cmbTask_SelectedIndexChanged, which clears the panel,
            // adds the daily editor again and builds the first banner.
            pnlControl.Controls.Add(m_DailyCtrl);
            cmbTask.SelectedIndex = 0;
            pnlControl.Controls[0].Visible = true;
            // Only the editor now in the panel gets this group box name; see TaskName.
            TaskName = Language.GetString("Scheduling.Schedule_Task");
            // Attached last, so none of the setup above triggers entry loading.
            cmbMultiple.SelectedIndexChanged += new EventHandler(cmbMultiple_SelectedIndexChanged);
            dtpStartTime.Format = DateTimePickerFormat.Custom;
            // The picker's format becomes the culture's long time pattern with two localized
            // fragments removed. It replaces the fixed "HH:mm" set in InitializeComponent.
            string sCustomFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
            string sVal1 = Language.GetString("Scheduling.ReplaceableVal.1");
            string sVal2 = Language.GetString("Scheduling.ReplaceableVal.2");
            sCustomFormat = sCustomFormat.Replace(sVal1, String.Empty);
            sCustomFormat = sCustomFormat.Replace(sVal2, String.Empty);
            dtpStartTime.CustomFormat = sCustomFormat;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Raised at the end of every task-type change, through OnRecurrenceChanged.
        /// </summary>
        public event EventHandler RecurrenceChanged;

        #region NotSheduled

        /// <summary>
        /// Placeholder shown in cmbMultiple once every entry has been deleted. btnNew_Click and
        /// btnDelete_Click compare items with this exact string instance by reference, while
        /// IsTaskNotScheduled compares text.
        /// </summary>
        private string notSched = Language.GetString("Scheduling.Task_not_scheduled");

        public bool IsTaskNotScheduled
        {
            get
            {
                // True only in visible multiple mode with the placeholder selected.
                return chkMultiple.Checked && chkMultiple.Visible && (notSched == cmbMultiple.SelectedItem.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Turning a trigger off drops its item from cmbTask and shifts the indexes of the items
        /// after it; GetCtrlNumber reads the same flags.
        /// </summary>
        public bool IsUseWhenIdle
        {
            get
            {
                return m_isUseWhenIdle;
            }
            set
            {
                m_isUseWhenIdle = value;
                SetTaskTypes();
            }
        }

        public bool IsUseWhenStartup
        {
            get
            {
                return m_isUseWhenStartup;
            }
            set
            {
                m_isUseWhenStartup = value;
                SetTaskTypes();
            }
        }

        public bool IsUseWhenLogon
        {
            get
            {
                return m_isUseWhenLogon;
            }
            set
            {
                m_isUseWhenLogon = value;
                SetTaskTypes();
            }
        }

        /// <summary>
        /// Multiple mode is the checkbox state itself; setting it raises
        /// chkMultiple_CheckedChanged.
        /// </summary>
        public bool IsMultiply
        {
            get
            {
                return chkMultiple.Checked;
            }
            set
            {
                chkMultiple.Checked = value;
            }
        }

        /// <summary>
        /// Only hides or shows the checkbox and leaves its checked state alone; IsTaskNotScheduled
        /// also needs the box to be visible.
        /// </summary>
        public bool IsMultiplyVisible
        {
            get
            {
                return m_IsMultiply;
            }
            set
            {
                chkMultiple.Visible = value;
                m_IsMultiply = value;
            }
        }

        /// <summary>
        /// Shows or hides the button. CreateBanner tests the button's Enabled state, not this flag.
        /// </summary>
        public bool IsAdvanced
        {
            get
            {
                return m_IsAdvanced;
            }
            set
            {
                btnAdvanced.Visible = value;
                m_IsAdvanced = value;
            }
        }

        /// <summary>
        /// Checks only the editor now in the panel and shows a warning box for the problem it
        /// finds; kinds other than weekly and monthly always pass. The warning caption comes from
        /// FindForm(), so the control must sit on a form whenever a warning is shown.
        /// </summary>
        public bool IsValid
        {
            get
            {
                bool val = true;
                ValueType buf = ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule;
                if (buf is Weekly)
                {
                    // The schedule is wrapped in a SchedulerTime and read back through TimePeriod
                    // before its days are counted; a weekly schedule needs at least one day.
                    SchedulerTime buff = new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced);
                    if (((Weekly)buff.TimePeriod).Days.Length < 1)
                    {
                        MessageBox.Show(Quest.PinaColada.Utils.Language.GetString("Scheduling.Invalid_weekly_task", null), FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        val = false;
                    }
                }
                else if (buf is Monthly)
                {
                    SchedulerTime buff = new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced);
                    Monthly buffMonthly = (Monthly)buff.TimePeriod;
                    // Only date mode compares DayNumber with month lengths; when IsDate is false
                    // nothing is tested.
                    if (buffMonthly.IsDate)
                    {
                        // DayInMonth ends as the length of the longest selected month. A 31-day
                        // month sets 31 and stops the loop, a 30-day month raises it to 30, and
                        // February leaves the starting 29. Example: February and April give 30, so
                        // day 31 fails and day 30 passes.
                        int DayInMonth = 29;
                        foreach (Months enm in buffMonthly.Months)
                        {
                            switch (enm)
                            {
                                case Months.January:
                                case Months.March:
                                case Months.May:
                                case Months.July:
                                case Months.August:
                                case Months.October:
                                case Months.December:
                                    DayInMonth = 31;
                                    break;
                                case Months.April:
                                case Months.June:
                                case Months.September:
                                case Months.November:
                                    if (DayInMonth < 31)
                                    {
                                        DayInMonth = 30;
                                    }
                                    break;
                            }
                            if (DayInMonth == 31)
                            {
                                break;
                            }
                        }
                        if (buffMonthly.DayNumber > DayInMonth)
                        {
                            MessageBox.Show(Quest.PinaColada.Utils.Language.GetString("Scheduling.WrongDay.", null), FindForm().Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            val = false;
                        }
                    }
                }
                return val;
            }
        }

        /// <summary>
        /// The label gets a leading "&amp;", so the first character of the name becomes its
        /// keyboard mnemonic, and a trailing colon.
        /// </summary>
        public string TaskName
        {
            get
            {
                return m_taskName;
            }
            set
            {
                m_taskName = value;
                lblTask.Text = "&" + m_taskName + ":";
                // pnlControl holds one editor at a time, so only that one is renamed; editors
                // swapped in later keep their earlier name.
                foreach (Control cnt in pnlControl.Controls)
                {
                    ((IScheduleCtrl)cnt).GroupBoxName = m_taskName;
                }
            }
        }

        /// <summary>
        /// In single mode the result is built fresh from the picker, the current editor and
        /// m_SetAdvanced, so it includes edits that were never stored. In multiple mode it returns
        /// the stored entries as last written.
        /// </summary>
        public ICollection Schedules
        {
            get
            {
                ICollection rslt;
                if (!IsMultiply)
                {
                    // A one-element array holding the current editor state.
                    rslt = new object[1];
                    ((object[])rslt)[0] = new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced);
                }
                else
                {
                    rslt = new object[m_schedules.Count];
                    for (int i = 0; i < m_schedules.Count; i++)
                    {
                        ((object[])rslt)[i] = (SchedulerTime)m_schedules[i];
                    }
                }
                return rslt;
            }
            // Loads the entries in order, each along the path a user edit takes: pick the task
            // type, push the period and start time into the editor, set the advanced settings,
            // then append the entry with AddItem. In single mode only the first value is loaded.
            // At least one value is expected, since entry 0 is read after the loop.
            set
            {
                m_IsInit = true;
                m_schedules.Clear();
                // With more than one value, multiple mode cannot be switched off.
                if (value.Count > 1)
                {
                    chkMultiple.Enabled = false;
                }
                foreach (ValueType i in value)
                {
                    // Set before each task-type change so cmbTask_SelectedIndexChanged does not
                    // overwrite the selected entry with a half-loaded editor.
                    m_IsLocking = true;
                    SchedulerTime schTime = (SchedulerTime)i;
                    cmbTask.SelectedIndex = GetCtrlNumber(schTime.TimePeriod);
                    ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule = ((SchedulerTime)i).TimePeriod;
                    ((IScheduleCtrl)(pnlControl.Controls[0])).StartTime = dtpStartTime.Value = ((SchedulerTime)i).StartTime;
                    m_dlgAdvanced.Settings = m_SetAdvanced = ((SchedulerTime)i).Advanced;
                    // The picker takes its date from the advanced StartDate and its hour and
                    // minute from the entry's start time, with seconds dropped. Example: StartDate
                    // on day D and a start time of 08:30:45 give day D at 08:30:00.
                    dtpStartTime.Value = new DateTime(m_SetAdvanced.StartDate.Year, m_SetAdvanced.StartDate.Month, m_SetAdvanced.StartDate.Day, dtpStartTime.Value.Hour, dtpStartTime.Value.Minute, 0);
                    AddItem();
                    if (!IsMultiply)
                    {
                        break;
                    }
                }
                // After the loop the editor is returned to entry 0: first its advanced settings,
                // then its task type under the lock, then its start time.
                m_IsLocking = false;
                m_SetAdvanced = m_dlgAdvanced.Settings = ((SchedulerTime)m_schedules[0]).Advanced;
                m_IsLocking = true;
                cmbTask.SelectedIndex = GetCtrlNumber(((SchedulerTime)m_schedules[0]).TimePeriod);
                m_IsLocking = false;
                dtpStartTime.Value = ((SchedulerTime)m_schedules[0]).StartTime;
                // If this changes the selection, the lock is clear and
                // cmbMultiple_SelectedIndexChanged loads entry 0 into the editor.
                cmbMultiple.SelectedIndex = 0;
                m_IsInit = false;
                // Runs the change handler that the child editors and the dialog are subscribed to,
                // once, after loading.
                CtrlValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// In multiple mode these are the numbered combo texts; in single mode they are the one
        /// unnumbered banner in lblResult.
        /// </summary>
        public ICollection SchedulesStrings
        {
            get
            {
                return IsMultiply ? (ICollection)cmbMultiple.Items : (ICollection)new string[] { lblResult.Text };
            }
        }

        #region Defaults
        private static AdvancedSettings DefaultsAdvancedSettings
        {
            get
            {
                return sDefAdvancedSettings;
            }
        }
        
        private static Once DefaultOnceSettings
        {
            get
            {
                return sDefOnceSettings;
            }
        }
        
        private static Daily DefaultDailySettings
        {
            get
            {
                return sDefDailySettings;
            }
        }

        private static Monthly DefaultMonthlySettings
        {
            get
            {
                return sDefMonthlySettings;
            }
        }

        private static Weekly DefaultWeeklySettings
        {
            get
            {
                return sDefWeeklySettings;
            }
        }

        private static DateTime DefaultStartTime
        {
            get
            {
                return sDefStartTime;
            }
        }
        #endregion
        #endregion

        #region Methods
        #region Windows.Forms

        protected void OnRecurrenceChanged(EventArgs e)
        {
            if (RecurrenceChanged != null)
                RecurrenceChanged(this, e);
        }

        #endregion
        
        #region Additional
        # region Callbacks
        /// <summary>
        /// Every date default reads a single DateTime.Now. The advanced defaults have no repeat, no
        /// end date and a Duration of 10. Daily repeats Every 1, weekly is Monday with NumberOfWeek
        /// 1, and monthly is date mode on day 1 of all twelve months, with first Monday stored for
        /// the week-day form.
        /// </summary>
        private static void InitDefaults()
        {
        	sDefOnceSettings.Date = sDefStartTime = sDefAdvancedSettings.StartDate
        		= sDefAdvancedSettings.EndDate = DateTime.Now;
        	
            sDefAdvancedSettings.Duration = 10;
            sDefAdvancedSettings.StopIfStillRunning = false;
            sDefAdvancedSettings.RepeatTimeIsMinutes = true;
            sDefAdvancedSettings.RepeatTime = 1;
            sDefAdvancedSettings.IsRepeatTask = false;
            sDefAdvancedSettings.IsEndDate = false;
            sDefDailySettings.Every = 1;
            sDefWeeklySettings.Days = new DayOfWeek[] { DayOfWeek.Monday };
            sDefWeeklySettings.NumberOfWeek = 1;
            sDefMonthlySettings.IsDate = true;
            sDefMonthlySettings.weekNumber = WeekNumber.First;
            sDefMonthlySettings.DayNumber = 1;
            sDefMonthlySettings.WeekDay = DayOfWeek.Monday;
            sDefMonthlySettings.Months = new Months[12] { Months.January, Months.February, Months.March, Months.April, Months.May, 
                Months.June, Months.July, Months.August, Months.September, Months.October, Months.November, Months.December };
        }

        /// <summary>
        /// Nothing here assigns this field, so it stays null and Dispose only passes on to the base
        /// class.
        /// </summary>
        private Container components = null;

        /// <summary>
        /// Fills the shared defaults before any instance is built.
        /// </summary>
        static RecurrenceScheduler()
        {
            InitDefaults();
        }
        #endregion Callbacks
        #region InitializeComponents()

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Nearly every property is read from this type's resource manager, so layout, text and
        /// visibility come from resources per culture. The event wiring here links the buttons,
        /// combos, checkbox and Load to the handlers below; cmbMultiple's handler is attached in
        /// the constructor instead.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RecurrenceScheduler));
        	this.picImage = new System.Windows.Forms.PictureBox();
        	this.lblResult = new System.Windows.Forms.Label();
        	this.lblLine1 = new System.Windows.Forms.Label();
        	this.lblTask = new System.Windows.Forms.Label();
        	this.lblStartTime = new System.Windows.Forms.Label();
        	this.btnAdvanced = new System.Windows.Forms.Button();
        	this.cmbTask = new System.Windows.Forms.ComboBox();
        	this.chkMultiple = new System.Windows.Forms.CheckBox();
        	this.dtpStartTime = new Quest.SharePoint.UI.Controls.DateTimePickerEx();
        	this.pnlControl = new System.Windows.Forms.Panel();
        	this.cmbMultiple = new System.Windows.Forms.ComboBox();
        	this.btnNew = new System.Windows.Forms.Button();
        	this.btnDelete = new System.Windows.Forms.Button();
        	this.pnlMultiple = new System.Windows.Forms.Panel();
        	this.pnlMultiple.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// picImage
        	// 
        	this.picImage.AccessibleDescription = resources.GetString("picImage.AccessibleDescription");
        	this.picImage.AccessibleName = resources.GetString("picImage.AccessibleName");
        	this.picImage.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("picImage.Anchor")));
        	this.picImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("picImage.BackgroundImage")));
        	this.picImage.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("picImage.Dock")));
        	this.picImage.Enabled = ((bool)(resources.GetObject("picImage.Enabled")));
        	this.picImage.Font = ((System.Drawing.Font)(resources.GetObject("picImage.Font")));
        	this.picImage.Image = ((System.Drawing.Image)(resources.GetObject("picImage.Image")));
        	this.picImage.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("picImage.ImeMode")));
        	this.picImage.Location = ((System.Drawing.Point)(resources.GetObject("picImage.Location")));
        	this.picImage.Name = "picImage";
        	this.picImage.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("picImage.RightToLeft")));
        	this.picImage.Size = ((System.Drawing.Size)(resources.GetObject("picImage.Size")));
        	this.picImage.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("picImage.SizeMode")));
        	this.picImage.TabIndex = ((int)(resources.GetObject("picImage.TabIndex")));
        	this.picImage.TabStop = false;
        	this.picImage.Text = resources.GetString("picImage.Text");
        	this.picImage.Visible = ((bool)(resources.GetObject("picImage.Visible")));
        	// 
        	// lblResult
        	// 
        	this.lblResult.AccessibleDescription = resources.GetString("lblResult.AccessibleDescription");
        	this.lblResult.AccessibleName = resources.GetString("lblResult.AccessibleName");
        	this.lblResult.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblResult.Anchor")));
        	this.lblResult.AutoSize = ((bool)(resources.GetObject("lblResult.AutoSize")));
        	this.lblResult.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblResult.Dock")));
        	this.lblResult.Enabled = ((bool)(resources.GetObject("lblResult.Enabled")));
        	this.lblResult.Font = ((System.Drawing.Font)(resources.GetObject("lblResult.Font")));
        	this.lblResult.Image = ((System.Drawing.Image)(resources.GetObject("lblResult.Image")));
        	this.lblResult.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblResult.ImageAlign")));
        	this.lblResult.ImageIndex = ((int)(resources.GetObject("lblResult.ImageIndex")));
        	this.lblResult.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblResult.ImeMode")));
        	this.lblResult.Location = ((System.Drawing.Point)(resources.GetObject("lblResult.Location")));
        	this.lblResult.Name = "lblResult";
        	this.lblResult.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblResult.RightToLeft")));
        	this.lblResult.Size = ((System.Drawing.Size)(resources.GetObject("lblResult.Size")));
        	this.lblResult.TabIndex = ((int)(resources.GetObject("lblResult.TabIndex")));
        	this.lblResult.Text = resources.GetString("lblResult.Text");
        	this.lblResult.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblResult.TextAlign")));
        	this.lblResult.Visible = ((bool)(resources.GetObject("lblResult.Visible")));
        	// 
        	// lblLine1
        	// 
        	this.lblLine1.AccessibleDescription = resources.GetString("lblLine1.AccessibleDescription");
        	this.lblLine1.AccessibleName = resources.GetString("lblLine1.AccessibleName");
        	this.lblLine1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblLine1.Anchor")));
        	this.lblLine1.AutoSize = ((bool)(resources.GetObject("lblLine1.AutoSize")));
        	this.lblLine1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        	this.lblLine1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblLine1.Dock")));
        	this.lblLine1.Enabled = ((bool)(resources.GetObject("lblLine1.Enabled")));
        	this.lblLine1.Font = ((System.Drawing.Font)(resources.GetObject("lblLine1.Font")));
        	this.lblLine1.Image = ((System.Drawing.Image)(resources.GetObject("lblLine1.Image")));
        	this.lblLine1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLine1.ImageAlign")));
        	this.lblLine1.ImageIndex = ((int)(resources.GetObject("lblLine1.ImageIndex")));
        	this.lblLine1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblLine1.ImeMode")));
        	this.lblLine1.Location = ((System.Drawing.Point)(resources.GetObject("lblLine1.Location")));
        	this.lblLine1.Name = "lblLine1";
        	this.lblLine1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblLine1.RightToLeft")));
        	this.lblLine1.Size = ((System.Drawing.Size)(resources.GetObject("lblLine1.Size")));
        	this.lblLine1.TabIndex = ((int)(resources.GetObject("lblLine1.TabIndex")));
        	this.lblLine1.Text = resources.GetString("lblLine1.Text");
        	this.lblLine1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblLine1.TextAlign")));
        	this.lblLine1.Visible = ((bool)(resources.GetObject("lblLine1.Visible")));
        	// 
        	// lblTask
        	// 
        	this.lblTask.AccessibleDescription = resources.GetString("lblTask.AccessibleDescription");
        	this.lblTask.AccessibleName = resources.GetString("lblTask.AccessibleName");
        	this.lblTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblTask.Anchor")));
        	this.lblTask.AutoSize = ((bool)(resources.GetObject("lblTask.AutoSize")));
        	this.lblTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblTask.Dock")));
        	this.lblTask.Enabled = ((bool)(resources.GetObject("lblTask.Enabled")));
        	this.lblTask.Font = ((System.Drawing.Font)(resources.GetObject("lblTask.Font")));
        	this.lblTask.Image = ((System.Drawing.Image)(resources.GetObject("lblTask.Image")));
        	this.lblTask.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTask.ImageAlign")));
        	this.lblTask.ImageIndex = ((int)(resources.GetObject("lblTask.ImageIndex")));
        	this.lblTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblTask.ImeMode")));
        	this.lblTask.Location = ((System.Drawing.Point)(resources.GetObject("lblTask.Location")));
        	this.lblTask.Name = "lblTask";
        	this.lblTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblTask.RightToLeft")));
        	this.lblTask.Size = ((System.Drawing.Size)(resources.GetObject("lblTask.Size")));
        	this.lblTask.TabIndex = ((int)(resources.GetObject("lblTask.TabIndex")));
        	this.lblTask.Text = resources.GetString("lblTask.Text");
        	this.lblTask.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblTask.TextAlign")));
        	this.lblTask.Visible = ((bool)(resources.GetObject("lblTask.Visible")));
        	// 
        	// lblStartTime
        	// 
        	this.lblStartTime.AccessibleDescription = resources.GetString("lblStartTime.AccessibleDescription");
        	this.lblStartTime.AccessibleName = resources.GetString("lblStartTime.AccessibleName");
        	this.lblStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblStartTime.Anchor")));
        	this.lblStartTime.AutoSize = ((bool)(resources.GetObject("lblStartTime.AutoSize")));
        	this.lblStartTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblStartTime.Dock")));
        	this.lblStartTime.Enabled = ((bool)(resources.GetObject("lblStartTime.Enabled")));
        	this.lblStartTime.Font = ((System.Drawing.Font)(resources.GetObject("lblStartTime.Font")));
        	this.lblStartTime.Image = ((System.Drawing.Image)(resources.GetObject("lblStartTime.Image")));
        	this.lblStartTime.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStartTime.ImageAlign")));
        	this.lblStartTime.ImageIndex = ((int)(resources.GetObject("lblStartTime.ImageIndex")));
        	this.lblStartTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblStartTime.ImeMode")));
        	this.lblStartTime.Location = ((System.Drawing.Point)(resources.GetObject("lblStartTime.Location")));
        	this.lblStartTime.Name = "lblStartTime";
        	this.lblStartTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblStartTime.RightToLeft")));
        	this.lblStartTime.Size = ((System.Drawing.Size)(resources.GetObject("lblStartTime.Size")));
        	this.lblStartTime.TabIndex = ((int)(resources.GetObject("lblStartTime.TabIndex")));
        	this.lblStartTime.Text = resources.GetString("lblStartTime.Text");
        	this.lblStartTime.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblStartTime.TextAlign")));
        	this.lblStartTime.Visible = ((bool)(resources.GetObject("lblStartTime.Visible")));
        	// 
        	// btnAdvanced
        	// 
        	this.btnAdvanced.AccessibleDescription = resources.GetString("btnAdvanced.AccessibleDescription");
        	this.btnAdvanced.AccessibleName = resources.GetString("btnAdvanced.AccessibleName");
        	this.btnAdvanced.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnAdvanced.Anchor")));
        	this.btnAdvanced.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnAdvanced.BackgroundImage")));
        	this.btnAdvanced.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnAdvanced.Dock")));
        	this.btnAdvanced.Enabled = ((bool)(resources.GetObject("btnAdvanced.Enabled")));
        	this.btnAdvanced.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnAdvanced.FlatStyle")));
        	this.btnAdvanced.Font = ((System.Drawing.Font)(resources.GetObject("btnAdvanced.Font")));
        	this.btnAdvanced.Image = ((System.Drawing.Image)(resources.GetObject("btnAdvanced.Image")));
        	this.btnAdvanced.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnAdvanced.ImageAlign")));
        	this.btnAdvanced.ImageIndex = ((int)(resources.GetObject("btnAdvanced.ImageIndex")));
        	this.btnAdvanced.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnAdvanced.ImeMode")));
        	this.btnAdvanced.Location = ((System.Drawing.Point)(resources.GetObject("btnAdvanced.Location")));
        	this.btnAdvanced.Name = "btnAdvanced";
        	this.btnAdvanced.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnAdvanced.RightToLeft")));
        	this.btnAdvanced.Size = ((System.Drawing.Size)(resources.GetObject("btnAdvanced.Size")));
        	this.btnAdvanced.TabIndex = ((int)(resources.GetObject("btnAdvanced.TabIndex")));
        	this.btnAdvanced.Text = resources.GetString("btnAdvanced.Text");
        	this.btnAdvanced.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnAdvanced.TextAlign")));
        	this.btnAdvanced.Visible = ((bool)(resources.GetObject("btnAdvanced.Visible")));
        	this.btnAdvanced.Click += new System.EventHandler(this.btnAdvanced_Click);
        	// 
        	// cmbTask
        	// 
        	this.cmbTask.AccessibleDescription = resources.GetString("cmbTask.AccessibleDescription");
        	this.cmbTask.AccessibleName = resources.GetString("cmbTask.AccessibleName");
        	this.cmbTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbTask.Anchor")));
        	this.cmbTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbTask.BackgroundImage")));
        	this.cmbTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbTask.Dock")));
        	this.cmbTask.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.cmbTask.Enabled = ((bool)(resources.GetObject("cmbTask.Enabled")));
        	this.cmbTask.Font = ((System.Drawing.Font)(resources.GetObject("cmbTask.Font")));
        	this.cmbTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbTask.ImeMode")));
        	this.cmbTask.IntegralHeight = ((bool)(resources.GetObject("cmbTask.IntegralHeight")));
        	this.cmbTask.ItemHeight = ((int)(resources.GetObject("cmbTask.ItemHeight")));
        	this.cmbTask.Location = ((System.Drawing.Point)(resources.GetObject("cmbTask.Location")));
        	this.cmbTask.MaxDropDownItems = ((int)(resources.GetObject("cmbTask.MaxDropDownItems")));
        	this.cmbTask.MaxLength = ((int)(resources.GetObject("cmbTask.MaxLength")));
        	this.cmbTask.Name = "cmbTask";
        	this.cmbTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbTask.RightToLeft")));
        	this.cmbTask.Size = ((System.Drawing.Size)(resources.GetObject("cmbTask.Size")));
        	this.cmbTask.TabIndex = ((int)(resources.GetObject("cmbTask.TabIndex")));
        	this.cmbTask.Text = resources.GetString("cmbTask.Text");
        	this.cmbTask.Visible = ((bool)(resources.GetObject("cmbTask.Visible")));
        	this.cmbTask.SelectedIndexChanged += new System.EventHandler(this.cmbTask_SelectedIndexChanged);
        	// 
        	// chkMultiple
        	// 
        	this.chkMultiple.AccessibleDescription = resources.GetString("chkMultiple.AccessibleDescription");
        	this.chkMultiple.AccessibleName = resources.GetString("chkMultiple.AccessibleName");
        	this.chkMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkMultiple.Anchor")));
        	this.chkMultiple.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkMultiple.Appearance")));
        	this.chkMultiple.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkMultiple.BackgroundImage")));
        	this.chkMultiple.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkMultiple.CheckAlign")));
        	this.chkMultiple.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkMultiple.Dock")));
        	this.chkMultiple.Enabled = ((bool)(resources.GetObject("chkMultiple.Enabled")));
        	this.chkMultiple.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkMultiple.FlatStyle")));
        	this.chkMultiple.Font = ((System.Drawing.Font)(resources.GetObject("chkMultiple.Font")));
        	this.chkMultiple.Image = ((System.Drawing.Image)(resources.GetObject("chkMultiple.Image")));
        	this.chkMultiple.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkMultiple.ImageAlign")));
        	this.chkMultiple.ImageIndex = ((int)(resources.GetObject("chkMultiple.ImageIndex")));
        	this.chkMultiple.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkMultiple.ImeMode")));
        	this.chkMultiple.Location = ((System.Drawing.Point)(resources.GetObject("chkMultiple.Location")));
        	this.chkMultiple.Name = "chkMultiple";
        	this.chkMultiple.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkMultiple.RightToLeft")));
        	this.chkMultiple.Size = ((System.Drawing.Size)(resources.GetObject("chkMultiple.Size")));
        	this.chkMultiple.TabIndex = ((int)(resources.GetObject("chkMultiple.TabIndex")));
        	this.chkMultiple.Text = resources.GetString("chkMultiple.Text");
        	this.chkMultiple.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkMultiple.TextAlign")));
        	this.chkMultiple.Visible = ((bool)(resources.GetObject("chkMultiple.Visible")));
        	this.chkMultiple.CheckedChanged += new System.EventHandler(this.chkMultiple_CheckedChanged);
        	// 
        	// dtpStartTime
        	// 
        	this.dtpStartTime.AccessibleDescription = resources.GetString("dtpStartTime.AccessibleDescription");
        	this.dtpStartTime.AccessibleName = resources.GetString("dtpStartTime.AccessibleName");
        	this.dtpStartTime.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("dtpStartTime.Anchor")));
        	this.dtpStartTime.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("dtpStartTime.BackgroundImage")));
        	this.dtpStartTime.CalendarFont = ((System.Drawing.Font)(resources.GetObject("dtpStartTime.CalendarFont")));
        	this.dtpStartTime.CustomFormat = "HH:mm";
        	this.dtpStartTime.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("dtpStartTime.Dock")));
        	this.dtpStartTime.DropDownAlign = ((System.Windows.Forms.LeftRightAlignment)(resources.GetObject("dtpStartTime.DropDownAlign")));
        	this.dtpStartTime.Enabled = ((bool)(resources.GetObject("dtpStartTime.Enabled")));
        	this.dtpStartTime.Font = ((System.Drawing.Font)(resources.GetObject("dtpStartTime.Font")));
        	this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
        	this.dtpStartTime.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("dtpStartTime.ImeMode")));
        	this.dtpStartTime.Location = ((System.Drawing.Point)(resources.GetObject("dtpStartTime.Location")));
        	this.dtpStartTime.Name = "dtpStartTime";
        	this.dtpStartTime.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("dtpStartTime.RightToLeft")));
        	this.dtpStartTime.ShowUpDown = true;
        	this.dtpStartTime.Size = ((System.Drawing.Size)(resources.GetObject("dtpStartTime.Size")));
        	this.dtpStartTime.TabIndex = ((int)(resources.GetObject("dtpStartTime.TabIndex")));
        	this.dtpStartTime.Visible = ((bool)(resources.GetObject("dtpStartTime.Visible")));
        	// 
        	// pnlControl
        	// 
        	this.pnlControl.AccessibleDescription = resources.GetString("pnlControl.AccessibleDescription");
        	this.pnlControl.AccessibleName = resources.GetString("pnlControl.AccessibleName");
        	this.pnlControl.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlControl.Anchor")));
        	this.pnlControl.AutoScroll = ((bool)(resources.GetObject("pnlControl.AutoScroll")));
        	this.pnlControl.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlControl.AutoScrollMargin")));
        	this.pnlControl.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlControl.AutoScrollMinSize")));
        	this.pnlControl.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlControl.BackgroundImage")));
        	this.pnlControl.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlControl.Dock")));
        	this.pnlControl.Enabled = ((bool)(resources.GetObject("pnlControl.Enabled")));
        	this.pnlControl.Font = ((System.Drawing.Font)(resources.GetObject("pnlControl.Font")));
        	this.pnlControl.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlControl.ImeMode")));
        	this.pnlControl.Location = ((System.Drawing.Point)(resources.GetObject("pnlControl.Location")));
        	this.pnlControl.Name = "pnlControl";
        	this.pnlControl.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlControl.RightToLeft")));
        	this.pnlControl.Size = ((System.Drawing.Size)(resources.GetObject("pnlControl.Size")));
        	this.pnlControl.TabIndex = ((int)(resources.GetObject("pnlControl.TabIndex")));
        	this.pnlControl.Text = resources.GetString("pnlControl.Text");
        	this.pnlControl.Visible = ((bool)(resources.GetObject("pnlControl.Visible")));
        	// 
        	// cmbMultiple
        	// 
        	this.cmbMultiple.AccessibleDescription = resources.GetString("cmbMultiple.AccessibleDescription");
        	this.cmbMultiple.AccessibleName = resources.GetString("cmbMultiple.AccessibleName");
        	this.cmbMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cmbMultiple.Anchor")));
        	this.cmbMultiple.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cmbMultiple.BackgroundImage")));
        	this.cmbMultiple.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cmbMultiple.Dock")));
        	this.cmbMultiple.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this.cmbMultiple.Enabled = ((bool)(resources.GetObject("cmbMultiple.Enabled")));
        	this.cmbMultiple.Font = ((System.Drawing.Font)(resources.GetObject("cmbMultiple.Font")));
        	this.cmbMultiple.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cmbMultiple.ImeMode")));
        	this.cmbMultiple.IntegralHeight = ((bool)(resources.GetObject("cmbMultiple.IntegralHeight")));
        	this.cmbMultiple.ItemHeight = ((int)(resources.GetObject("cmbMultiple.ItemHeight")));
        	this.cmbMultiple.Location = ((System.Drawing.Point)(resources.GetObject("cmbMultiple.Location")));
        	this.cmbMultiple.MaxDropDownItems = ((int)(resources.GetObject("cmbMultiple.MaxDropDownItems")));
        	this.cmbMultiple.MaxLength = ((int)(resources.GetObject("cmbMultiple.MaxLength")));
        	this.cmbMultiple.Name = "cmbMultiple";
        	this.cmbMultiple.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cmbMultiple.RightToLeft")));
        	this.cmbMultiple.Size = ((System.Drawing.Size)(resources.GetObject("cmbMultiple.Size")));
        	this.cmbMultiple.TabIndex = ((int)(resources.GetObject("cmbMultiple.TabIndex")));
        	this.cmbMultiple.Text = resources.GetString("cmbMultiple.Text");
        	this.cmbMultiple.Visible = ((bool)(resources.GetObject("cmbMultiple.Visible")));
        	// 
        	// btnNew
        	// 
        	this.btnNew.AccessibleDescription = resources.GetString("btnNew.AccessibleDescription");
        	this.btnNew.AccessibleName = resources.GetString("btnNew.AccessibleName");
        	this.btnNew.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnNew.Anchor")));
        	this.btnNew.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnNew.BackgroundImage")));
        	this.btnNew.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnNew.Dock")));
        	this.btnNew.Enabled = ((bool)(resources.GetObject("btnNew.Enabled")));
        	this.btnNew.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnNew.FlatStyle")));
        	this.btnNew.Font = ((System.Drawing.Font)(resources.GetObject("btnNew.Font")));
        	this.btnNew.Image = ((System.Drawing.Image)(resources.GetObject("btnNew.Image")));
        	this.btnNew.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNew.ImageAlign")));
        	this.btnNew.ImageIndex = ((int)(resources.GetObject("btnNew.ImageIndex")));
        	this.btnNew.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnNew.ImeMode")));
        	this.btnNew.Location = ((System.Drawing.Point)(resources.GetObject("btnNew.Location")));
        	this.btnNew.Name = "btnNew";
        	this.btnNew.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnNew.RightToLeft")));
        	this.btnNew.Size = ((System.Drawing.Size)(resources.GetObject("btnNew.Size")));
        	this.btnNew.TabIndex = ((int)(resources.GetObject("btnNew.TabIndex")));
        	this.btnNew.Text = resources.GetString("btnNew.Text");
        	this.btnNew.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnNew.TextAlign")));
        	this.btnNew.Visible = ((bool)(resources.GetObject("btnNew.Visible")));
        	this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
        	// 
        	// btnDelete
        	// 
        	this.btnDelete.AccessibleDescription = resources.GetString("btnDelete.AccessibleDescription");
        	this.btnDelete.AccessibleName = resources.GetString("btnDelete.AccessibleName");
        	this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnDelete.Anchor")));
        	this.btnDelete.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnDelete.BackgroundImage")));
        	this.btnDelete.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnDelete.Dock")));
        	this.btnDelete.Enabled = ((bool)(resources.GetObject("btnDelete.Enabled")));
        	this.btnDelete.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnDelete.FlatStyle")));
        	this.btnDelete.Font = ((System.Drawing.Font)(resources.GetObject("btnDelete.Font")));
        	this.btnDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnDelete.Image")));
        	this.btnDelete.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelete.ImageAlign")));
        	this.btnDelete.ImageIndex = ((int)(resources.GetObject("btnDelete.ImageIndex")));
        	this.btnDelete.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnDelete.ImeMode")));
        	this.btnDelete.Location = ((System.Drawing.Point)(resources.GetObject("btnDelete.Location")));
        	this.btnDelete.Name = "btnDelete";
        	this.btnDelete.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnDelete.RightToLeft")));
        	this.btnDelete.Size = ((System.Drawing.Size)(resources.GetObject("btnDelete.Size")));
        	this.btnDelete.TabIndex = ((int)(resources.GetObject("btnDelete.TabIndex")));
        	this.btnDelete.Text = resources.GetString("btnDelete.Text");
        	this.btnDelete.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnDelete.TextAlign")));
        	this.btnDelete.Visible = ((bool)(resources.GetObject("btnDelete.Visible")));
        	this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
        	// 
        	// pnlMultiple
        	// 
        	this.pnlMultiple.AccessibleDescription = resources.GetString("pnlMultiple.AccessibleDescription");
        	this.pnlMultiple.AccessibleName = resources.GetString("pnlMultiple.AccessibleName");
        	this.pnlMultiple.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlMultiple.Anchor")));
        	this.pnlMultiple.AutoScroll = ((bool)(resources.GetObject("pnlMultiple.AutoScroll")));
        	this.pnlMultiple.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlMultiple.AutoScrollMargin")));
        	this.pnlMultiple.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlMultiple.AutoScrollMinSize")));
        	this.pnlMultiple.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlMultiple.BackgroundImage")));
        	this.pnlMultiple.Controls.Add(this.cmbMultiple);
        	this.pnlMultiple.Controls.Add(this.btnDelete);
        	this.pnlMultiple.Controls.Add(this.btnNew);
        	this.pnlMultiple.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlMultiple.Dock")));
        	this.pnlMultiple.Enabled = ((bool)(resources.GetObject("pnlMultiple.Enabled")));
        	this.pnlMultiple.Font = ((System.Drawing.Font)(resources.GetObject("pnlMultiple.Font")));
        	this.pnlMultiple.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlMultiple.ImeMode")));
        	this.pnlMultiple.Location = ((System.Drawing.Point)(resources.GetObject("pnlMultiple.Location")));
        	this.pnlMultiple.Name = "pnlMultiple";
        	this.pnlMultiple.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlMultiple.RightToLeft")));
        	this.pnlMultiple.Size = ((System.Drawing.Size)(resources.GetObject("pnlMultiple.Size")));
        	this.pnlMultiple.TabIndex = ((int)(resources.GetObject("pnlMultiple.TabIndex")));
        	this.pnlMultiple.Text = resources.GetString("pnlMultiple.Text");
        	this.pnlMultiple.Visible = ((bool)(resources.GetObject("pnlMultiple.Visible")));
        	// 
        	// RecurrenceScheduler
        	// 
        	this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        	this.AccessibleName = resources.GetString("$this.AccessibleName");
        	this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        	this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        	this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        	this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        	this.Controls.Add(this.pnlMultiple);
        	this.Controls.Add(this.pnlControl);
        	this.Controls.Add(this.dtpStartTime);
        	this.Controls.Add(this.chkMultiple);
        	this.Controls.Add(this.cmbTask);
        	this.Controls.Add(this.btnAdvanced);
        	this.Controls.Add(this.lblStartTime);
        	this.Controls.Add(this.lblTask);
        	this.Controls.Add(this.lblLine1);
        	this.Controls.Add(this.lblResult);
        	this.Controls.Add(this.picImage);
        	this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        	this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        	this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        	this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        	this.Name = "RecurrenceScheduler";
        	this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        	this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        	this.Load += new System.EventHandler(this.RecurrenceScheduler_Load);
        	this.pnlMultiple.ResumeLayout(false);
        	this.ResumeLayout(false);

        }
        #endregion
        #endregion

        #region Windows component callbacks
        /// <summary>
        /// Delete is offered only when more than one entry exists.
        /// </summary>
        private void RecurrenceScheduler_Load(object sender, EventArgs e)
        {
            btnDelete.Enabled = cmbMultiple.Items.Count > 1;
        }
        #endregion
        #region Task Types

        /// <summary>
        /// Items are rebuilt in a fixed order: the four time-based types, then startup, logon and
        /// idle when their flags are set. GetCtrlNumber maps a schedule to an index in this list,
        /// so the two must change together.
        /// </summary>
        private void SetTaskTypes()
        {
            cmbTask.Items.Clear();

            cmbTask.Items.Add(Language.GetString("Scheduling.Daily"));
            cmbTask.Items.Add(Language.GetString("Scheduling.Weekly"));
            cmbTask.Items.Add(Language.GetString("Scheduling.Monthly"));
            cmbTask.Items.Add(Language.GetString("Scheduling.Once"));

            if (m_isUseWhenStartup)
                cmbTask.Items.Add(Language.GetString("Scheduling.At_System_Startup"));
            if (m_isUseWhenLogon)
                cmbTask.Items.Add(Language.GetString("Scheduling.At_Logon"));
            if (m_isUseWhenIdle)
                cmbTask.Items.Add(Language.GetString("Scheduling.When_idle"));
        }
        #endregion

        #region New, Delete, Multiple Methods
        /// <summary>
        /// Shows the entry panel only in multiple mode and copies the selected entry's text into
        /// lblResult, cutting everything up to and including the first space. Example: "2. Every
        /// day" becomes "Every day".
        /// </summary>
        private void chkMultiple_CheckedChanged(object sender, EventArgs e)
        {
            pnlMultiple.Visible = chkMultiple.Checked;
            if (cmbMultiple.SelectedIndex >= 0)
            {
                lblResult.Text = (string)cmbMultiple.Items[cmbMultiple.SelectedIndex];
                int i = 0;
                while (lblResult.Text[i] != ' ')
                    ++i;
                lblResult.Text = lblResult.Text.Remove(0, i + 1);
            }
            if (pnlMultiple.Visible)
            {
                if (cmbMultiple.Items.Count > 1)
                {
                    btnDelete.Enabled = true;
                }
                else
                {
                    btnDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Matches the selected text against the localized type names, clears the panel and adds
        /// the matching editor. Startup and logon also hide the panel, those two and idle disable
        /// the start time and Advanced, and once turns on DisableDates in the dialog.
        /// </summary>
        private void cmbTask_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reset on every switch; only the once branch sets it again.
            m_dlgAdvanced.DisableDates = false;
            pnlControl.Controls.Clear();
            if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.Daily"))
            {
                pnlControl.Visible = true;
                btnAdvanced.Enabled = true;
                dtpStartTime.Enabled = true;
                pnlControl.Controls.Add(m_DailyCtrl);
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.Weekly"))
            {
                pnlControl.Visible = true;
                btnAdvanced.Enabled = true;
                dtpStartTime.Enabled = true;
                pnlControl.Controls.Add(m_WeeklyCtrl);
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.Monthly"))
            {
                pnlControl.Visible = true;
                btnAdvanced.Enabled = true;
                dtpStartTime.Enabled = true;
                pnlControl.Controls.Add(m_MonthlyCtrl);
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.Once"))
            {
                pnlControl.Visible = true;
                btnAdvanced.Enabled = true;
                dtpStartTime.Enabled = true;
                pnlControl.Controls.Add(m_OnceCtrl);
                m_dlgAdvanced.DisableDates = true;
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.At_System_Startup"))
            {
                pnlControl.Controls.Add(m_StartupCtrl);
                pnlControl.Visible = false;
                btnAdvanced.Enabled = false;
                dtpStartTime.Enabled = false;
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.At_Logon"))
            {
                pnlControl.Controls.Add(m_LogonCtrl);
                pnlControl.Visible = false;
                btnAdvanced.Enabled = false;
                dtpStartTime.Enabled = false;
            }
            else if (cmbTask.SelectedItem.ToString() == Language.GetString("Scheduling.When_idle"))
            {
                pnlControl.Controls.Add(m_WhenIdle);
                pnlControl.Visible = true;
                btnAdvanced.Enabled = false;
                dtpStartTime.Enabled = false;
            }
            // Rebuilt after the swap so the banner reads the new editor.
            lblResult.Text = CreateBanner();
            // Unless locked, the selected entry is replaced in both lists by new text and a
            // SchedulerTime from the current editor. Example: changing entry 2 to weekly removes
            // index 1 and inserts "2. " plus the new banner there.
            if (0 != cmbMultiple.Items.Count && !m_IsLocking)
            {
                int ind = cmbMultiple.SelectedIndex;
                cmbMultiple.Items.RemoveAt(ind);
                cmbMultiple.Items.Insert(ind, (ind + 1).ToString() + ". " + CreateBanner());
                m_schedules.RemoveAt(ind);
                m_schedules.Insert(ind, new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced));
                // Setting SelectedIndex raises cmbMultiple_SelectedIndexChanged again; the lock
                // makes it return instead of reloading the entry just written.
                m_IsLocking = true;
                cmbMultiple.SelectedIndex = ind;
            }
            // Always cleared here, so a caller's lock covers a single task-type change.
            m_IsLocking = false;
            OnRecurrenceChanged(e);
        }

        /// <summary>
        /// Starts a new entry from the defaults. If only the placeholder remains, it is removed and
        /// the editing controls are enabled again first.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            // A reference comparison with the placeholder instance added by btnDelete_Click.
            if (cmbMultiple.Items.Count != 0 && cmbMultiple.Items[0] == (object)notSched)
            {

                pnlControl.Controls[0].Enabled = true;
                chkMultiple.Enabled = true;
                dtpStartTime.Enabled = true;
                cmbTask.Enabled = true;
                // Advanced is enabled again only when the task-type index is below 5.
                if (cmbTask.SelectedIndex < 5)
                {
                    btnAdvanced.Enabled = true;
                }
                cmbMultiple.Items.RemoveAt(0);
            }
            // The defaults and the task type are reset under the lock so the entry selected until
            // now is not overwritten with them.
            m_IsLocking = true;
            dtpStartTime.Value = DefaultStartTime;
            m_SetAdvanced = m_dlgAdvanced.Settings = DefaultsAdvancedSettings;
            cmbTask.SelectedIndex = 0;
            m_IsLocking = false;
            AddItem();
            // Multiple mode can be turned off only while exactly one entry exists.
            if (1 == cmbMultiple.Items.Count)
            {
                chkMultiple.Enabled = true;
            }
            else
            {
                chkMultiple.Enabled = false;
            }
            btnDelete.Enabled = cmbMultiple.Items.Count > 1;
        }

        /// <summary>
        /// The new number is one more than the leading digits of the last item, not the item count.
        /// Example: a last item "4. ..." gives "5. ...". The entry is built from the current
        /// picker, editor and m_SetAdvanced and becomes the selection.
        /// </summary>
        private void AddItem()
        {
            string buff;
            if (cmbMultiple.Items.Count > 0)
            {
                Regex rgx = new Regex(@"^([0-9]*)");
                Match m = rgx.Match(((string)cmbMultiple.Items[cmbMultiple.Items.Count - 1]));
                buff = (Convert.ToInt32(m.Value) + 1).ToString();
            }
            else
            {
                buff = "1";
            }
            cmbMultiple.Items.Add(buff + ". " + CreateBanner());
            // The lock stops the selection change below from loading the new entry back into the
            // editor.
            m_IsLocking = true;
            m_schedules.Add(new SchedulerTime(dtpStartTime.Value, ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule, m_SetAdvanced));
            cmbMultiple.SelectedIndex = cmbMultiple.Items.Count - 1;
            m_IsLocking = false;
        }

        /// <summary>
        /// Removes the selected entry from both lists at the same index. When none remain, the
        /// editor is disabled and the placeholder becomes the only item.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            if (cmbMultiple.Items.Count != 0 && cmbMultiple.Items[0] != (object)notSched)
            {
                m_schedules.RemoveAt(cmbMultiple.SelectedIndex);
                cmbMultiple.Items.RemoveAt(cmbMultiple.SelectedIndex);
            }
            if (cmbMultiple.Items.Count == 0)
            {
                // The lock makes the selection of the placeholder return early; m_schedules is
                // empty, so there is no entry 0 to load.
                m_IsLocking = true;
                pnlControl.Controls[0].Enabled = false;
                dtpStartTime.Enabled = false;
                btnAdvanced.Enabled = false;
                cmbTask.Enabled = false;
                chkMultiple.Enabled = false;
                cmbMultiple.Items.Add(notSched);
                cmbMultiple.SelectedIndex = 0;
                m_IsLocking = true;
            }
            else
            {
                // If this changes the selection, entry 0 is loaded into the editor because the
                // lock is not set.
                cmbMultiple.SelectedIndex = 0;
            }
            // Multiple mode can be turned off only when a single real entry remains.
            if (1 == cmbMultiple.Items.Count && cmbMultiple.Items[0] != (object)notSched)
            {
                chkMultiple.Enabled = true;
            }
            else
            {
                chkMultiple.Enabled = false;
            }
            btnDelete.Enabled = cmbMultiple.Items.Count > 1;
        }

        /// <summary>
        /// Loads the selected entry into the editor. If the lock is set, the handler instead clears
        /// it and returns.
        /// </summary>
        private void cmbMultiple_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mono's combo box also reports the selection lost when the selected entry is removed.
            if (cmbMultiple.SelectedIndex < 0)
            {
                return;
            }
            if (m_IsLocking)
            {
                m_IsLocking = false;
                return;
            }
            m_IsLocking = true;
            // The task type is set before the period, because cmbTask_SelectedIndexChanged swaps
            // the editor in pnlControl and Controls[0] is the right editor only after that. The
            // lock set above keeps that handler from writing the old editor state over this entry.
            SchedulerTime buff = ((SchedulerTime)m_schedules[cmbMultiple.SelectedIndex]);
            dtpStartTime.Value = buff.StartTime;
            m_SetAdvanced = buff.Advanced;
            cmbTask.SelectedIndex = GetCtrlNumber(buff.TimePeriod);
            ((IScheduleCtrl)(pnlControl.Controls[0])).Schedule = buff.TimePeriod;
            m_IsLocking = false;
        }
        #endregion

        #region Advanced
        private void btnAdvanced_Click(object sender, EventArgs e)
        {
            // The dialog always opens with the stored settings of the current entry. In single
            // mode this is entry 0, when one exists.
            if (IsMultiply)
            {
                m_dlgAdvanced.Settings = ((SchedulerTime)m_schedules[cmbMultiple.SelectedIndex]).Advanced;
            }
            else if (m_schedules.Count > 0)
            {
                m_dlgAdvanced.Settings = ((SchedulerTime)m_schedules[0]).Advanced;
            }
            // Saved so that a cancelled dialog can be put back to these settings.
            m_SetAdvanced = m_dlgAdvanced.Settings;
            if (DialogResult.OK == m_dlgAdvanced.ShowDialog(FindForm()))
            {
                m_SetAdvanced = m_dlgAdvanced.Settings;
                // In single mode the new settings go to entry 0 when one exists. SchedulerTime is
                // a value type, so it is copied, changed and stored back.
                if (IsMultiply || m_schedules.Count > 0)
                {
                    int idx = IsMultiply ? cmbMultiple.SelectedIndex : 0;
                    SchedulerTime buff = ((SchedulerTime)m_schedules[idx]);
                    buff.Advanced = m_SetAdvanced;
                    m_schedules[idx] = buff;
                }
            }
            else
            {
                // On cancel, the dialog gets back the settings it opened with.
                m_dlgAdvanced.Settings = m_SetAdvanced;
            }
            // The shared change handler runs whether or not the dialog was accepted.
            CtrlValueChanged(this, new EventArgs());
        }
        #endregion

        #region Banner
        /// <summary>
        /// Builds the summary text from the editor's banner, wrapped in the dialog's begin and end
        /// text when Advanced is enabled. The picker's time is pushed into the editor before its
        /// banner is read. An empty editor banner makes the whole result empty, with no advanced
        /// text.
        /// </summary>
        private string CreateBanner()
        {
            IScheduleCtrl schCtrl;
            string ret = string.Empty;
            string ctrlBanner = string.Empty;
            schCtrl = (IScheduleCtrl)(pnlControl.Controls[0]);
            schCtrl.StartTime = dtpStartTime.Value;
            if (btnAdvanced.Enabled)
            {
                ret = m_dlgAdvanced.BeginBanner;
            }
            ctrlBanner = schCtrl.Banner;
            if (string.Empty == ctrlBanner)
            {
                return string.Empty;
            }
            ret += ctrlBanner;
            if (btnAdvanced.Enabled && string.Empty != ret)
            {
                ret += m_dlgAdvanced.EndBanner;
            }
            return ret;
        }

        /// <summary>
        /// Maps a schedule kind to its index in cmbTask, in the order SetTaskTypes uses. Logon and
        /// idle follow the four fixed types, each shifted by the optional types enabled before it.
        /// Example: startup off and logon on give idle 4 + 0 + 1 = 5. An unknown kind gives -1.
        /// </summary>
        private int GetCtrlNumber(ValueType val)
        {
            if (val is Daily)
            {
                return 0;
            }
            if (val is Weekly)
            {
                return 1;
            }
            if (val is Monthly)
            {
                return 2;
            }
            if (val is Once)
            {
                return 3;
            }
            if (val is SystemStartup)
            {
                return 4;
            }
            if (val is Logon)
            {
                return 4 + (m_isUseWhenStartup ? 1 : 0);
            }
            if (val is Idle)
            {
                return 4 + (m_isUseWhenStartup ? 1 : 0) + (m_isUseWhenLogon ? 1 : 0);
            }
            return -1;
        }
        #endregion

        #endregion
    }
}
