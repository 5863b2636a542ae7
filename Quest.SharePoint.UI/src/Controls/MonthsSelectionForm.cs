/*
 * Shows a dialog with twelve month check boxes plus OK and Cancel buttons. A caller assigns
 * SelectedMonths to preset the boxes, shows the form, and then reads SelectedMonths back as an
 * ascending Months array, or reads Banner as a short text summary. The constructor builds
 * m_CheckBoxArray so that index 0 to 11 stands for month values 1 to 12, and every member relies
 * on that order. Any box toggle is forwarded as ValueChanged. Pressing OK with no box checked
 * shows a warning and keeps the dialog open.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Reflection; // For Reflection.Assembly.

using Quest.PinaColada.Utils;
using Quest.PinaColada.ConfigurationStorage;

namespace Quest.SharePoint.UI.Controls
{
	/// <summary>
	/// Summary description for MonthsSelectionForm.
	/// </summary>
	public class MonthsSelectionForm : System.Windows.Forms.Form
	{

        /// <summary>
        /// Raised by AnyValueChanged on every CheckedChanged of a month box, including changes made
        /// by the SelectedMonths setter.
        /// </summary>
        public event EventHandler ValueChanged;


        // constant number of months
        private const int m_MONTHS_COUNT = 12;

        private System.Windows.Forms.CheckBox m_JanuaryCheckBox;
        private System.Windows.Forms.CheckBox m_FebruaryCheckBox;
        private System.Windows.Forms.CheckBox m_MarchCheckBox;
        private System.Windows.Forms.CheckBox m_AprilCheckBox;
        private System.Windows.Forms.CheckBox m_MayCheckBox;
        private System.Windows.Forms.CheckBox m_JuneCheckBox;
        private System.Windows.Forms.CheckBox m_JulyCheckBox;
        private System.Windows.Forms.CheckBox m_AugustCheckBox;
        private System.Windows.Forms.CheckBox m_SeptemberCheckBox;
        private System.Windows.Forms.CheckBox m_OctoberCheckBox;
        private System.Windows.Forms.CheckBox m_NovemberCheckBox;
        private System.Windows.Forms.CheckBox m_DecemberCheckBox;
        private System.Windows.Forms.Label m_Label;
        private System.Windows.Forms.Button m_CancelBtn;
        private System.Windows.Forms.Button m_OKBtn;

        // array of months checkboxes
        private CheckBox[] m_CheckBoxArray;

        // bits of checked months
        private int m_CheckBits;

        // error shown when no month selected
        private string m_sSelectionError;

        /// <summary>
        /// Gets and sets months.
        /// </summary>
        public Months[] SelectedMonths
        {
            // Gets selected months.
            get
            {
                // The first pass counts checked boxes so the result array can be sized exactly. If
                // nothing is checked, the result is an empty array.
                int nMonthsSelected = 0;
                Months[] MonthArray;

                // calc the number of monts select.
                for (int iMon = 0; iMon < m_CheckBoxArray.Length; iMon++)
                {
                    if (m_CheckBoxArray[iMon].Checked)
                    {
                        nMonthsSelected++;
                    }
                }

                // init months array.
                MonthArray = new Months[nMonthsSelected];
                nMonthsSelected = 0;

                // init the array
                for (int iMon = 0; iMon < m_CheckBoxArray.Length; iMon++)
                {
                    if (m_CheckBoxArray[iMon].Checked)
                    {
                        // Box index plus one is parsed as a numeric string into Months, so with
                        // March and May checked the result is [3, 5].
                        MonthArray[nMonthsSelected++] = (Months)Enum.Parse(typeof(Months), (iMon + 1).ToString());
                    }
                }
                return MonthArray;
            }
            
            // Sets sected months.
            set
            {
                // Builds m_CheckBits by shifting left once per month and setting the low bit for
                // selected ones, so January lands in bit 11 and December in bit 0. For example,
                // {1, 12} gives binary 100000000001, which is 2049.
                m_CheckBits = 0;
                int MonthIndex = 0;

                // Sorts the caller's array in place, because the loop below consumes values in
                // ascending order with a single cursor. A null value makes Array.Sort throw.
                Array.Sort(value);

                // loop through each of months.
                for (int iMon = 0; iMon < m_MONTHS_COUNT; iMon++)
                {
                    m_CheckBits <<= 1;

                    // A value is only matched when the cursor reaches it. A duplicate, or a value
                    // outside 1 to 12, stays at the cursor and never matches, so every later month
                    // is left unchecked.
                    if ((MonthIndex < value.Length) && (Convert.ToInt32(value[MonthIndex]) - 1) == iMon)
                    {
                        m_CheckBoxArray[iMon].Checked = true;
                        m_CheckBits |= 1;
                        MonthIndex++;
                    }
                    else
                    {
                        m_CheckBoxArray[iMon].Checked = false;
                    }
                }
            }
        }

        /// <summary>
		/// Sets an error message which should be shown in
		/// case Ok button clicked, but no month selected.
		/// </summary>
		public string SetMonthsSelectionErrorString
		{
			set
			{
				// Replaces the default text loaded in the constructor. It only takes effect for OK
				// clicks that happen after this assignment.
				m_sSelectionError = value;
			}
		}

        /// <summary>
        /// Gets banner string for months
        /// </summary>
        public string Banner
        {
            get
            {
                // Loaded up front, but returned only when all twelve months are checked.
                string strBanner = Language.GetString("Scheduling.every_month", (Assembly)null);

                // get the selected months.
                StringBuilder Months = new StringBuilder();
                for (int iMon = 0; iMon < m_CheckBoxArray.Length; iMon++)
                {
                    if (m_CheckBoxArray[iMon].Checked)
                    {
                        string strMonth = m_CheckBoxArray[iMon].Text;
                        // Strips '&' mnemonic markers, then copies exactly the first three
                        // characters. A caption shorter than three characters after stripping
                        // makes Insert throw.
                        strMonth = strMonth.Replace("&", string.Empty);
                        Months.Insert(Months.Length, strMonth.ToCharArray(), 0, 3);
                        Months.Append(", ");
                    }
                }

                // if all months are in months string builder...
                if (Months.Length == 3 * m_MONTHS_COUNT + m_MONTHS_COUNT * 2)
                {
                    return strBanner;
                }

                if (Months.Length != 0)
                {
                    // Drops the trailing ", ", so January and March give "Jan, Mar". With nothing
                    // checked the result is an empty string.
                    Months.Remove(Months.Length - 2, 2);
                }

                return Months.ToString();
            }
        }

        public MonthsSelectionForm()
        {
            
            InitializeComponent();

            // Sets the default warning before any caller can override it through
            // SetMonthsSelectionErrorString.
            m_sSelectionError = Language.GetString("Scheduling.Invalid_monthly_task", (Assembly)null);

            // init the array of checkboxes
            m_CheckBoxArray = new CheckBox[m_MONTHS_COUNT];
            m_CheckBoxArray[0] = m_JanuaryCheckBox;
            m_CheckBoxArray[1] = m_FebruaryCheckBox;
            m_CheckBoxArray[2] = m_MarchCheckBox;
            m_CheckBoxArray[3] = m_AprilCheckBox;
            m_CheckBoxArray[4] = m_MayCheckBox;
            m_CheckBoxArray[5] = m_JuneCheckBox;
            m_CheckBoxArray[6] = m_JulyCheckBox;
            m_CheckBoxArray[7] = m_AugustCheckBox;
            m_CheckBoxArray[8] = m_SeptemberCheckBox;
            m_CheckBoxArray[9] = m_OctoberCheckBox;
            m_CheckBoxArray[10] = m_NovemberCheckBox;
            m_CheckBoxArray[11] = m_DecemberCheckBox;

            // Starts with twelve set bits (4095), matching the designer, which creates every box
            // checked.
            m_CheckBits = 0;
            for (int i = 0; i < m_MONTHS_COUNT; i++)
            {
                m_CheckBits <<= 1;
                m_CheckBits |= 1;
            }

            // adding event handlers    
            foreach(CheckBox cb in m_CheckBoxArray)
            {
                // Handlers are attached after InitializeComponent, so the designer's initial
                // Checked = true settings raise no ValueChanged.
                cb.CheckedChanged += new EventHandler(AnyValueChanged);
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
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(MonthsSelectionForm));
            this.m_JanuaryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_FebruaryCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MarchCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AprilCheckBox = new System.Windows.Forms.CheckBox();
            this.m_MayCheckBox = new System.Windows.Forms.CheckBox();
            this.m_JuneCheckBox = new System.Windows.Forms.CheckBox();
            this.m_JulyCheckBox = new System.Windows.Forms.CheckBox();
            this.m_AugustCheckBox = new System.Windows.Forms.CheckBox();
            this.m_SeptemberCheckBox = new System.Windows.Forms.CheckBox();
            this.m_OctoberCheckBox = new System.Windows.Forms.CheckBox();
            this.m_NovemberCheckBox = new System.Windows.Forms.CheckBox();
            this.m_DecemberCheckBox = new System.Windows.Forms.CheckBox();
            this.m_Label = new System.Windows.Forms.Label();
            this.m_CancelBtn = new System.Windows.Forms.Button();
            this.m_OKBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // m_JanuaryCheckBox
            // 
            this.m_JanuaryCheckBox.AccessibleDescription = resources.GetString("m_JanuaryCheckBox.AccessibleDescription");
            this.m_JanuaryCheckBox.AccessibleName = resources.GetString("m_JanuaryCheckBox.AccessibleName");
            this.m_JanuaryCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_JanuaryCheckBox.Anchor")));
            this.m_JanuaryCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_JanuaryCheckBox.Appearance")));
            this.m_JanuaryCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_JanuaryCheckBox.BackgroundImage")));
            this.m_JanuaryCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JanuaryCheckBox.CheckAlign")));
            this.m_JanuaryCheckBox.Checked = true;
            this.m_JanuaryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_JanuaryCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_JanuaryCheckBox.Dock")));
            this.m_JanuaryCheckBox.Enabled = ((bool)(resources.GetObject("m_JanuaryCheckBox.Enabled")));
            this.m_JanuaryCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_JanuaryCheckBox.FlatStyle")));
            this.m_JanuaryCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_JanuaryCheckBox.Font")));
            this.m_JanuaryCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_JanuaryCheckBox.Image")));
            this.m_JanuaryCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JanuaryCheckBox.ImageAlign")));
            this.m_JanuaryCheckBox.ImageIndex = ((int)(resources.GetObject("m_JanuaryCheckBox.ImageIndex")));
            this.m_JanuaryCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_JanuaryCheckBox.ImeMode")));
            this.m_JanuaryCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_JanuaryCheckBox.Location")));
            this.m_JanuaryCheckBox.Name = "m_JanuaryCheckBox";
            this.m_JanuaryCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_JanuaryCheckBox.RightToLeft")));
            this.m_JanuaryCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_JanuaryCheckBox.Size")));
            this.m_JanuaryCheckBox.TabIndex = ((int)(resources.GetObject("m_JanuaryCheckBox.TabIndex")));
            this.m_JanuaryCheckBox.Text = resources.GetString("m_JanuaryCheckBox.Text");
            this.m_JanuaryCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JanuaryCheckBox.TextAlign")));
            this.m_JanuaryCheckBox.Visible = ((bool)(resources.GetObject("m_JanuaryCheckBox.Visible")));
            // 
            // m_FebruaryCheckBox
            // 
            this.m_FebruaryCheckBox.AccessibleDescription = resources.GetString("m_FebruaryCheckBox.AccessibleDescription");
            this.m_FebruaryCheckBox.AccessibleName = resources.GetString("m_FebruaryCheckBox.AccessibleName");
            this.m_FebruaryCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_FebruaryCheckBox.Anchor")));
            this.m_FebruaryCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_FebruaryCheckBox.Appearance")));
            this.m_FebruaryCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_FebruaryCheckBox.BackgroundImage")));
            this.m_FebruaryCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_FebruaryCheckBox.CheckAlign")));
            this.m_FebruaryCheckBox.Checked = true;
            this.m_FebruaryCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_FebruaryCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_FebruaryCheckBox.Dock")));
            this.m_FebruaryCheckBox.Enabled = ((bool)(resources.GetObject("m_FebruaryCheckBox.Enabled")));
            this.m_FebruaryCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_FebruaryCheckBox.FlatStyle")));
            this.m_FebruaryCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_FebruaryCheckBox.Font")));
            this.m_FebruaryCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_FebruaryCheckBox.Image")));
            this.m_FebruaryCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_FebruaryCheckBox.ImageAlign")));
            this.m_FebruaryCheckBox.ImageIndex = ((int)(resources.GetObject("m_FebruaryCheckBox.ImageIndex")));
            this.m_FebruaryCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_FebruaryCheckBox.ImeMode")));
            this.m_FebruaryCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_FebruaryCheckBox.Location")));
            this.m_FebruaryCheckBox.Name = "m_FebruaryCheckBox";
            this.m_FebruaryCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_FebruaryCheckBox.RightToLeft")));
            this.m_FebruaryCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_FebruaryCheckBox.Size")));
            this.m_FebruaryCheckBox.TabIndex = ((int)(resources.GetObject("m_FebruaryCheckBox.TabIndex")));
            this.m_FebruaryCheckBox.Text = resources.GetString("m_FebruaryCheckBox.Text");
            this.m_FebruaryCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_FebruaryCheckBox.TextAlign")));
            this.m_FebruaryCheckBox.Visible = ((bool)(resources.GetObject("m_FebruaryCheckBox.Visible")));
            // 
            // m_MarchCheckBox
            // 
            this.m_MarchCheckBox.AccessibleDescription = resources.GetString("m_MarchCheckBox.AccessibleDescription");
            this.m_MarchCheckBox.AccessibleName = resources.GetString("m_MarchCheckBox.AccessibleName");
            this.m_MarchCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_MarchCheckBox.Anchor")));
            this.m_MarchCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_MarchCheckBox.Appearance")));
            this.m_MarchCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_MarchCheckBox.BackgroundImage")));
            this.m_MarchCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MarchCheckBox.CheckAlign")));
            this.m_MarchCheckBox.Checked = true;
            this.m_MarchCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_MarchCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_MarchCheckBox.Dock")));
            this.m_MarchCheckBox.Enabled = ((bool)(resources.GetObject("m_MarchCheckBox.Enabled")));
            this.m_MarchCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_MarchCheckBox.FlatStyle")));
            this.m_MarchCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_MarchCheckBox.Font")));
            this.m_MarchCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_MarchCheckBox.Image")));
            this.m_MarchCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MarchCheckBox.ImageAlign")));
            this.m_MarchCheckBox.ImageIndex = ((int)(resources.GetObject("m_MarchCheckBox.ImageIndex")));
            this.m_MarchCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_MarchCheckBox.ImeMode")));
            this.m_MarchCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_MarchCheckBox.Location")));
            this.m_MarchCheckBox.Name = "m_MarchCheckBox";
            this.m_MarchCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_MarchCheckBox.RightToLeft")));
            this.m_MarchCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_MarchCheckBox.Size")));
            this.m_MarchCheckBox.TabIndex = ((int)(resources.GetObject("m_MarchCheckBox.TabIndex")));
            this.m_MarchCheckBox.Text = resources.GetString("m_MarchCheckBox.Text");
            this.m_MarchCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MarchCheckBox.TextAlign")));
            this.m_MarchCheckBox.Visible = ((bool)(resources.GetObject("m_MarchCheckBox.Visible")));
            // 
            // m_AprilCheckBox
            // 
            this.m_AprilCheckBox.AccessibleDescription = resources.GetString("m_AprilCheckBox.AccessibleDescription");
            this.m_AprilCheckBox.AccessibleName = resources.GetString("m_AprilCheckBox.AccessibleName");
            this.m_AprilCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AprilCheckBox.Anchor")));
            this.m_AprilCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_AprilCheckBox.Appearance")));
            this.m_AprilCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AprilCheckBox.BackgroundImage")));
            this.m_AprilCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AprilCheckBox.CheckAlign")));
            this.m_AprilCheckBox.Checked = true;
            this.m_AprilCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_AprilCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AprilCheckBox.Dock")));
            this.m_AprilCheckBox.Enabled = ((bool)(resources.GetObject("m_AprilCheckBox.Enabled")));
            this.m_AprilCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_AprilCheckBox.FlatStyle")));
            this.m_AprilCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_AprilCheckBox.Font")));
            this.m_AprilCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_AprilCheckBox.Image")));
            this.m_AprilCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AprilCheckBox.ImageAlign")));
            this.m_AprilCheckBox.ImageIndex = ((int)(resources.GetObject("m_AprilCheckBox.ImageIndex")));
            this.m_AprilCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AprilCheckBox.ImeMode")));
            this.m_AprilCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_AprilCheckBox.Location")));
            this.m_AprilCheckBox.Name = "m_AprilCheckBox";
            this.m_AprilCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AprilCheckBox.RightToLeft")));
            this.m_AprilCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_AprilCheckBox.Size")));
            this.m_AprilCheckBox.TabIndex = ((int)(resources.GetObject("m_AprilCheckBox.TabIndex")));
            this.m_AprilCheckBox.Text = resources.GetString("m_AprilCheckBox.Text");
            this.m_AprilCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AprilCheckBox.TextAlign")));
            this.m_AprilCheckBox.Visible = ((bool)(resources.GetObject("m_AprilCheckBox.Visible")));
            // 
            // m_MayCheckBox
            // 
            this.m_MayCheckBox.AccessibleDescription = resources.GetString("m_MayCheckBox.AccessibleDescription");
            this.m_MayCheckBox.AccessibleName = resources.GetString("m_MayCheckBox.AccessibleName");
            this.m_MayCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_MayCheckBox.Anchor")));
            this.m_MayCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_MayCheckBox.Appearance")));
            this.m_MayCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_MayCheckBox.BackgroundImage")));
            this.m_MayCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MayCheckBox.CheckAlign")));
            this.m_MayCheckBox.Checked = true;
            this.m_MayCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_MayCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_MayCheckBox.Dock")));
            this.m_MayCheckBox.Enabled = ((bool)(resources.GetObject("m_MayCheckBox.Enabled")));
            this.m_MayCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_MayCheckBox.FlatStyle")));
            this.m_MayCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_MayCheckBox.Font")));
            this.m_MayCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_MayCheckBox.Image")));
            this.m_MayCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MayCheckBox.ImageAlign")));
            this.m_MayCheckBox.ImageIndex = ((int)(resources.GetObject("m_MayCheckBox.ImageIndex")));
            this.m_MayCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_MayCheckBox.ImeMode")));
            this.m_MayCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_MayCheckBox.Location")));
            this.m_MayCheckBox.Name = "m_MayCheckBox";
            this.m_MayCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_MayCheckBox.RightToLeft")));
            this.m_MayCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_MayCheckBox.Size")));
            this.m_MayCheckBox.TabIndex = ((int)(resources.GetObject("m_MayCheckBox.TabIndex")));
            this.m_MayCheckBox.Text = resources.GetString("m_MayCheckBox.Text");
            this.m_MayCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_MayCheckBox.TextAlign")));
            this.m_MayCheckBox.Visible = ((bool)(resources.GetObject("m_MayCheckBox.Visible")));
            // 
            // m_JuneCheckBox
            // 
            this.m_JuneCheckBox.AccessibleDescription = resources.GetString("m_JuneCheckBox.AccessibleDescription");
            this.m_JuneCheckBox.AccessibleName = resources.GetString("m_JuneCheckBox.AccessibleName");
            this.m_JuneCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_JuneCheckBox.Anchor")));
            this.m_JuneCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_JuneCheckBox.Appearance")));
            this.m_JuneCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_JuneCheckBox.BackgroundImage")));
            this.m_JuneCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JuneCheckBox.CheckAlign")));
            this.m_JuneCheckBox.Checked = true;
            this.m_JuneCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_JuneCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_JuneCheckBox.Dock")));
            this.m_JuneCheckBox.Enabled = ((bool)(resources.GetObject("m_JuneCheckBox.Enabled")));
            this.m_JuneCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_JuneCheckBox.FlatStyle")));
            this.m_JuneCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_JuneCheckBox.Font")));
            this.m_JuneCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_JuneCheckBox.Image")));
            this.m_JuneCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JuneCheckBox.ImageAlign")));
            this.m_JuneCheckBox.ImageIndex = ((int)(resources.GetObject("m_JuneCheckBox.ImageIndex")));
            this.m_JuneCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_JuneCheckBox.ImeMode")));
            this.m_JuneCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_JuneCheckBox.Location")));
            this.m_JuneCheckBox.Name = "m_JuneCheckBox";
            this.m_JuneCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_JuneCheckBox.RightToLeft")));
            this.m_JuneCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_JuneCheckBox.Size")));
            this.m_JuneCheckBox.TabIndex = ((int)(resources.GetObject("m_JuneCheckBox.TabIndex")));
            this.m_JuneCheckBox.Text = resources.GetString("m_JuneCheckBox.Text");
            this.m_JuneCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JuneCheckBox.TextAlign")));
            this.m_JuneCheckBox.Visible = ((bool)(resources.GetObject("m_JuneCheckBox.Visible")));
            // 
            // m_JulyCheckBox
            // 
            this.m_JulyCheckBox.AccessibleDescription = resources.GetString("m_JulyCheckBox.AccessibleDescription");
            this.m_JulyCheckBox.AccessibleName = resources.GetString("m_JulyCheckBox.AccessibleName");
            this.m_JulyCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_JulyCheckBox.Anchor")));
            this.m_JulyCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_JulyCheckBox.Appearance")));
            this.m_JulyCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_JulyCheckBox.BackgroundImage")));
            this.m_JulyCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JulyCheckBox.CheckAlign")));
            this.m_JulyCheckBox.Checked = true;
            this.m_JulyCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_JulyCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_JulyCheckBox.Dock")));
            this.m_JulyCheckBox.Enabled = ((bool)(resources.GetObject("m_JulyCheckBox.Enabled")));
            this.m_JulyCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_JulyCheckBox.FlatStyle")));
            this.m_JulyCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_JulyCheckBox.Font")));
            this.m_JulyCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_JulyCheckBox.Image")));
            this.m_JulyCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JulyCheckBox.ImageAlign")));
            this.m_JulyCheckBox.ImageIndex = ((int)(resources.GetObject("m_JulyCheckBox.ImageIndex")));
            this.m_JulyCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_JulyCheckBox.ImeMode")));
            this.m_JulyCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_JulyCheckBox.Location")));
            this.m_JulyCheckBox.Name = "m_JulyCheckBox";
            this.m_JulyCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_JulyCheckBox.RightToLeft")));
            this.m_JulyCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_JulyCheckBox.Size")));
            this.m_JulyCheckBox.TabIndex = ((int)(resources.GetObject("m_JulyCheckBox.TabIndex")));
            this.m_JulyCheckBox.Text = resources.GetString("m_JulyCheckBox.Text");
            this.m_JulyCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_JulyCheckBox.TextAlign")));
            this.m_JulyCheckBox.Visible = ((bool)(resources.GetObject("m_JulyCheckBox.Visible")));
            // 
            // m_AugustCheckBox
            // 
            this.m_AugustCheckBox.AccessibleDescription = resources.GetString("m_AugustCheckBox.AccessibleDescription");
            this.m_AugustCheckBox.AccessibleName = resources.GetString("m_AugustCheckBox.AccessibleName");
            this.m_AugustCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_AugustCheckBox.Anchor")));
            this.m_AugustCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_AugustCheckBox.Appearance")));
            this.m_AugustCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_AugustCheckBox.BackgroundImage")));
            this.m_AugustCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AugustCheckBox.CheckAlign")));
            this.m_AugustCheckBox.Checked = true;
            this.m_AugustCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_AugustCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_AugustCheckBox.Dock")));
            this.m_AugustCheckBox.Enabled = ((bool)(resources.GetObject("m_AugustCheckBox.Enabled")));
            this.m_AugustCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_AugustCheckBox.FlatStyle")));
            this.m_AugustCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_AugustCheckBox.Font")));
            this.m_AugustCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_AugustCheckBox.Image")));
            this.m_AugustCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AugustCheckBox.ImageAlign")));
            this.m_AugustCheckBox.ImageIndex = ((int)(resources.GetObject("m_AugustCheckBox.ImageIndex")));
            this.m_AugustCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_AugustCheckBox.ImeMode")));
            this.m_AugustCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_AugustCheckBox.Location")));
            this.m_AugustCheckBox.Name = "m_AugustCheckBox";
            this.m_AugustCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_AugustCheckBox.RightToLeft")));
            this.m_AugustCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_AugustCheckBox.Size")));
            this.m_AugustCheckBox.TabIndex = ((int)(resources.GetObject("m_AugustCheckBox.TabIndex")));
            this.m_AugustCheckBox.Text = resources.GetString("m_AugustCheckBox.Text");
            this.m_AugustCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_AugustCheckBox.TextAlign")));
            this.m_AugustCheckBox.Visible = ((bool)(resources.GetObject("m_AugustCheckBox.Visible")));
            // 
            // m_SeptemberCheckBox
            // 
            this.m_SeptemberCheckBox.AccessibleDescription = resources.GetString("m_SeptemberCheckBox.AccessibleDescription");
            this.m_SeptemberCheckBox.AccessibleName = resources.GetString("m_SeptemberCheckBox.AccessibleName");
            this.m_SeptemberCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_SeptemberCheckBox.Anchor")));
            this.m_SeptemberCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_SeptemberCheckBox.Appearance")));
            this.m_SeptemberCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_SeptemberCheckBox.BackgroundImage")));
            this.m_SeptemberCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_SeptemberCheckBox.CheckAlign")));
            this.m_SeptemberCheckBox.Checked = true;
            this.m_SeptemberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_SeptemberCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_SeptemberCheckBox.Dock")));
            this.m_SeptemberCheckBox.Enabled = ((bool)(resources.GetObject("m_SeptemberCheckBox.Enabled")));
            this.m_SeptemberCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_SeptemberCheckBox.FlatStyle")));
            this.m_SeptemberCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_SeptemberCheckBox.Font")));
            this.m_SeptemberCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_SeptemberCheckBox.Image")));
            this.m_SeptemberCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_SeptemberCheckBox.ImageAlign")));
            this.m_SeptemberCheckBox.ImageIndex = ((int)(resources.GetObject("m_SeptemberCheckBox.ImageIndex")));
            this.m_SeptemberCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_SeptemberCheckBox.ImeMode")));
            this.m_SeptemberCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_SeptemberCheckBox.Location")));
            this.m_SeptemberCheckBox.Name = "m_SeptemberCheckBox";
            this.m_SeptemberCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_SeptemberCheckBox.RightToLeft")));
            this.m_SeptemberCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_SeptemberCheckBox.Size")));
            this.m_SeptemberCheckBox.TabIndex = ((int)(resources.GetObject("m_SeptemberCheckBox.TabIndex")));
            this.m_SeptemberCheckBox.Text = resources.GetString("m_SeptemberCheckBox.Text");
            this.m_SeptemberCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_SeptemberCheckBox.TextAlign")));
            this.m_SeptemberCheckBox.Visible = ((bool)(resources.GetObject("m_SeptemberCheckBox.Visible")));
            // 
            // m_OctoberCheckBox
            // 
            this.m_OctoberCheckBox.AccessibleDescription = resources.GetString("m_OctoberCheckBox.AccessibleDescription");
            this.m_OctoberCheckBox.AccessibleName = resources.GetString("m_OctoberCheckBox.AccessibleName");
            this.m_OctoberCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_OctoberCheckBox.Anchor")));
            this.m_OctoberCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_OctoberCheckBox.Appearance")));
            this.m_OctoberCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_OctoberCheckBox.BackgroundImage")));
            this.m_OctoberCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OctoberCheckBox.CheckAlign")));
            this.m_OctoberCheckBox.Checked = true;
            this.m_OctoberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_OctoberCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_OctoberCheckBox.Dock")));
            this.m_OctoberCheckBox.Enabled = ((bool)(resources.GetObject("m_OctoberCheckBox.Enabled")));
            this.m_OctoberCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_OctoberCheckBox.FlatStyle")));
            this.m_OctoberCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_OctoberCheckBox.Font")));
            this.m_OctoberCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_OctoberCheckBox.Image")));
            this.m_OctoberCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OctoberCheckBox.ImageAlign")));
            this.m_OctoberCheckBox.ImageIndex = ((int)(resources.GetObject("m_OctoberCheckBox.ImageIndex")));
            this.m_OctoberCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_OctoberCheckBox.ImeMode")));
            this.m_OctoberCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_OctoberCheckBox.Location")));
            this.m_OctoberCheckBox.Name = "m_OctoberCheckBox";
            this.m_OctoberCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_OctoberCheckBox.RightToLeft")));
            this.m_OctoberCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_OctoberCheckBox.Size")));
            this.m_OctoberCheckBox.TabIndex = ((int)(resources.GetObject("m_OctoberCheckBox.TabIndex")));
            this.m_OctoberCheckBox.Text = resources.GetString("m_OctoberCheckBox.Text");
            this.m_OctoberCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OctoberCheckBox.TextAlign")));
            this.m_OctoberCheckBox.Visible = ((bool)(resources.GetObject("m_OctoberCheckBox.Visible")));
            // 
            // m_NovemberCheckBox
            // 
            this.m_NovemberCheckBox.AccessibleDescription = resources.GetString("m_NovemberCheckBox.AccessibleDescription");
            this.m_NovemberCheckBox.AccessibleName = resources.GetString("m_NovemberCheckBox.AccessibleName");
            this.m_NovemberCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_NovemberCheckBox.Anchor")));
            this.m_NovemberCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_NovemberCheckBox.Appearance")));
            this.m_NovemberCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_NovemberCheckBox.BackgroundImage")));
            this.m_NovemberCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_NovemberCheckBox.CheckAlign")));
            this.m_NovemberCheckBox.Checked = true;
            this.m_NovemberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_NovemberCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_NovemberCheckBox.Dock")));
            this.m_NovemberCheckBox.Enabled = ((bool)(resources.GetObject("m_NovemberCheckBox.Enabled")));
            this.m_NovemberCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_NovemberCheckBox.FlatStyle")));
            this.m_NovemberCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_NovemberCheckBox.Font")));
            this.m_NovemberCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_NovemberCheckBox.Image")));
            this.m_NovemberCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_NovemberCheckBox.ImageAlign")));
            this.m_NovemberCheckBox.ImageIndex = ((int)(resources.GetObject("m_NovemberCheckBox.ImageIndex")));
            this.m_NovemberCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_NovemberCheckBox.ImeMode")));
            this.m_NovemberCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_NovemberCheckBox.Location")));
            this.m_NovemberCheckBox.Name = "m_NovemberCheckBox";
            this.m_NovemberCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_NovemberCheckBox.RightToLeft")));
            this.m_NovemberCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_NovemberCheckBox.Size")));
            this.m_NovemberCheckBox.TabIndex = ((int)(resources.GetObject("m_NovemberCheckBox.TabIndex")));
            this.m_NovemberCheckBox.Text = resources.GetString("m_NovemberCheckBox.Text");
            this.m_NovemberCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_NovemberCheckBox.TextAlign")));
            this.m_NovemberCheckBox.Visible = ((bool)(resources.GetObject("m_NovemberCheckBox.Visible")));
            // 
            // m_DecemberCheckBox
            // 
            this.m_DecemberCheckBox.AccessibleDescription = resources.GetString("m_DecemberCheckBox.AccessibleDescription");
            this.m_DecemberCheckBox.AccessibleName = resources.GetString("m_DecemberCheckBox.AccessibleName");
            this.m_DecemberCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_DecemberCheckBox.Anchor")));
            this.m_DecemberCheckBox.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_DecemberCheckBox.Appearance")));
            this.m_DecemberCheckBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_DecemberCheckBox.BackgroundImage")));
            this.m_DecemberCheckBox.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_DecemberCheckBox.CheckAlign")));
            this.m_DecemberCheckBox.Checked = true;
            this.m_DecemberCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_DecemberCheckBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_DecemberCheckBox.Dock")));
            this.m_DecemberCheckBox.Enabled = ((bool)(resources.GetObject("m_DecemberCheckBox.Enabled")));
            this.m_DecemberCheckBox.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_DecemberCheckBox.FlatStyle")));
            this.m_DecemberCheckBox.Font = ((System.Drawing.Font)(resources.GetObject("m_DecemberCheckBox.Font")));
            this.m_DecemberCheckBox.Image = ((System.Drawing.Image)(resources.GetObject("m_DecemberCheckBox.Image")));
            this.m_DecemberCheckBox.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_DecemberCheckBox.ImageAlign")));
            this.m_DecemberCheckBox.ImageIndex = ((int)(resources.GetObject("m_DecemberCheckBox.ImageIndex")));
            this.m_DecemberCheckBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_DecemberCheckBox.ImeMode")));
            this.m_DecemberCheckBox.Location = ((System.Drawing.Point)(resources.GetObject("m_DecemberCheckBox.Location")));
            this.m_DecemberCheckBox.Name = "m_DecemberCheckBox";
            this.m_DecemberCheckBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_DecemberCheckBox.RightToLeft")));
            this.m_DecemberCheckBox.Size = ((System.Drawing.Size)(resources.GetObject("m_DecemberCheckBox.Size")));
            this.m_DecemberCheckBox.TabIndex = ((int)(resources.GetObject("m_DecemberCheckBox.TabIndex")));
            this.m_DecemberCheckBox.Text = resources.GetString("m_DecemberCheckBox.Text");
            this.m_DecemberCheckBox.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_DecemberCheckBox.TextAlign")));
            this.m_DecemberCheckBox.Visible = ((bool)(resources.GetObject("m_DecemberCheckBox.Visible")));
            // 
            // m_Label
            // 
            this.m_Label.AccessibleDescription = resources.GetString("m_Label.AccessibleDescription");
            this.m_Label.AccessibleName = resources.GetString("m_Label.AccessibleName");
            this.m_Label.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_Label.Anchor")));
            this.m_Label.AutoSize = ((bool)(resources.GetObject("m_Label.AutoSize")));
            this.m_Label.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_Label.Dock")));
            this.m_Label.Enabled = ((bool)(resources.GetObject("m_Label.Enabled")));
            this.m_Label.Font = ((System.Drawing.Font)(resources.GetObject("m_Label.Font")));
            this.m_Label.Image = ((System.Drawing.Image)(resources.GetObject("m_Label.Image")));
            this.m_Label.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Label.ImageAlign")));
            this.m_Label.ImageIndex = ((int)(resources.GetObject("m_Label.ImageIndex")));
            this.m_Label.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_Label.ImeMode")));
            this.m_Label.Location = ((System.Drawing.Point)(resources.GetObject("m_Label.Location")));
            this.m_Label.Name = "m_Label";
            this.m_Label.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_Label.RightToLeft")));
            this.m_Label.Size = ((System.Drawing.Size)(resources.GetObject("m_Label.Size")));
            this.m_Label.TabIndex = ((int)(resources.GetObject("m_Label.TabIndex")));
            this.m_Label.Text = resources.GetString("m_Label.Text");
            this.m_Label.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Label.TextAlign")));
            this.m_Label.Visible = ((bool)(resources.GetObject("m_Label.Visible")));
            // 
            // m_CancelBtn
            // 
            this.m_CancelBtn.AccessibleDescription = resources.GetString("m_CancelBtn.AccessibleDescription");
            this.m_CancelBtn.AccessibleName = resources.GetString("m_CancelBtn.AccessibleName");
            this.m_CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_CancelBtn.Anchor")));
            this.m_CancelBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_CancelBtn.BackgroundImage")));
            this.m_CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_CancelBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_CancelBtn.Dock")));
            this.m_CancelBtn.Enabled = ((bool)(resources.GetObject("m_CancelBtn.Enabled")));
            this.m_CancelBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_CancelBtn.FlatStyle")));
            this.m_CancelBtn.Font = ((System.Drawing.Font)(resources.GetObject("m_CancelBtn.Font")));
            this.m_CancelBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_CancelBtn.Image")));
            this.m_CancelBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_CancelBtn.ImageAlign")));
            this.m_CancelBtn.ImageIndex = ((int)(resources.GetObject("m_CancelBtn.ImageIndex")));
            this.m_CancelBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_CancelBtn.ImeMode")));
            this.m_CancelBtn.Location = ((System.Drawing.Point)(resources.GetObject("m_CancelBtn.Location")));
            this.m_CancelBtn.Name = "m_CancelBtn";
            this.m_CancelBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_CancelBtn.RightToLeft")));
            this.m_CancelBtn.Size = ((System.Drawing.Size)(resources.GetObject("m_CancelBtn.Size")));
            this.m_CancelBtn.TabIndex = ((int)(resources.GetObject("m_CancelBtn.TabIndex")));
            this.m_CancelBtn.Text = resources.GetString("m_CancelBtn.Text");
            this.m_CancelBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_CancelBtn.TextAlign")));
            this.m_CancelBtn.Visible = ((bool)(resources.GetObject("m_CancelBtn.Visible")));
            // 
            // m_OKBtn
            // 
            this.m_OKBtn.AccessibleDescription = resources.GetString("m_OKBtn.AccessibleDescription");
            this.m_OKBtn.AccessibleName = resources.GetString("m_OKBtn.AccessibleName");
            this.m_OKBtn.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_OKBtn.Anchor")));
            this.m_OKBtn.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_OKBtn.BackgroundImage")));
            this.m_OKBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_OKBtn.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_OKBtn.Dock")));
            this.m_OKBtn.Enabled = ((bool)(resources.GetObject("m_OKBtn.Enabled")));
            this.m_OKBtn.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_OKBtn.FlatStyle")));
            this.m_OKBtn.Font = ((System.Drawing.Font)(resources.GetObject("m_OKBtn.Font")));
            this.m_OKBtn.Image = ((System.Drawing.Image)(resources.GetObject("m_OKBtn.Image")));
            this.m_OKBtn.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OKBtn.ImageAlign")));
            this.m_OKBtn.ImageIndex = ((int)(resources.GetObject("m_OKBtn.ImageIndex")));
            this.m_OKBtn.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_OKBtn.ImeMode")));
            this.m_OKBtn.Location = ((System.Drawing.Point)(resources.GetObject("m_OKBtn.Location")));
            this.m_OKBtn.Name = "m_OKBtn";
            this.m_OKBtn.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_OKBtn.RightToLeft")));
            this.m_OKBtn.Size = ((System.Drawing.Size)(resources.GetObject("m_OKBtn.Size")));
            this.m_OKBtn.TabIndex = ((int)(resources.GetObject("m_OKBtn.TabIndex")));
            this.m_OKBtn.Text = resources.GetString("m_OKBtn.Text");
            this.m_OKBtn.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_OKBtn.TextAlign")));
            this.m_OKBtn.Visible = ((bool)(resources.GetObject("m_OKBtn.Visible")));
            this.m_OKBtn.Click += new System.EventHandler(this.m_OKBtn_Click);
            // 
            // MonthsSelectionForm
            // 
            this.AcceptButton = this.m_OKBtn;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.m_CancelBtn;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.ControlBox = false;
            this.Controls.Add(this.m_OKBtn);
            this.Controls.Add(this.m_CancelBtn);
            this.Controls.Add(this.m_Label);
            this.Controls.Add(this.m_DecemberCheckBox);
            this.Controls.Add(this.m_NovemberCheckBox);
            this.Controls.Add(this.m_OctoberCheckBox);
            this.Controls.Add(this.m_SeptemberCheckBox);
            this.Controls.Add(this.m_AugustCheckBox);
            this.Controls.Add(this.m_JulyCheckBox);
            this.Controls.Add(this.m_JuneCheckBox);
            this.Controls.Add(this.m_MayCheckBox);
            this.Controls.Add(this.m_AprilCheckBox);
            this.Controls.Add(this.m_MarchCheckBox);
            this.Controls.Add(this.m_FebruaryCheckBox);
            this.Controls.Add(this.m_JanuaryCheckBox);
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
            this.Name = "MonthsSelectionForm";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.ResumeLayout(false);

        }
		#endregion

        /// <summary>
        /// The OK button already carries DialogResult.OK, so without intervention the form would
        /// close when clicked.
        /// </summary>
        private void m_OKBtn_Click(object sender, System.EventArgs e)
		{
			bool bAtLeastOneChecked = false;

			foreach (CheckBox chb in m_CheckBoxArray)
			{
				if (chb.Checked)
				{
					bAtLeastOneChecked = true;
					break;
				}
			}

			if (!bAtLeastOneChecked)
			{
				MessageBox.Show(m_sSelectionError, Language.GetString("Scheduling.Task_Scheduler", (Assembly)null), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Resetting DialogResult to None cancels the close, leaving the user on the dialog
				// to pick a month.
				DialogResult = System.Windows.Forms.DialogResult.None;
			}
		}


        private void AnyValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                // Passes the form itself as sender rather than the toggled check box, and forwards
                // the original event args.
                ValueChanged(this, e);
            }
        }
    }
}
