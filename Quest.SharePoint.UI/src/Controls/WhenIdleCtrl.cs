/*
 * Edits an idle-based schedule through one numeric box limited to 1–999 minutes, with 10 as the
 * default. Schedule reads the box into an Idle value and writes one back. While it writes,
 * m_IsInit is raised so the box's change event is not forwarded, which leaves ValueChanged for
 * user edits only.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.UI.Controls
{
	public class WhenIdleCtrl : UserControl, IScheduleCtrl
	{
		private GroupBox m_grpIdle;
		private Label m_lblWhen;
		private NumericUpDownEx m_numIdleMinutes;

		private DateTime m_StartTime;
		private Label label1;
		private bool m_IsInit;

		private EventHandler ValueChangedEvent;

		private Container components;

		public WhenIdleCtrl()
		{
			InitializeComponent();
			m_numIdleMinutes.ValueChanged += m_numIdleMinutes_ValueChanged;
		}

		public string Banner => Language.GetString("Scheduling.Run_when_idle", null);

		public string GroupBoxName
		{
			set => m_grpIdle.Text = value + Language.GetString("Scheduling._When_Idle", null);
		}

		public DateTime StartTime
		{
			get => m_StartTime;
			set => m_StartTime = value;
		}

		public ValueType Schedule
		{
			get => new Idle
				   {
					   IdleMinutes = (int) m_numIdleMinutes.Value
				   };
			set
			{
				m_IsInit = true;
				// Unboxing throws InvalidCastException unless value is an Idle; an out-of-range
				// count such as 0 or 1000 is replaced by 10 so it fits the box's 1–999 bounds.
				int idleMinutes = ((Idle) value).IdleMinutes;
				if (idleMinutes < 1 || idleMinutes > 999)
					idleMinutes = 10;
				m_numIdleMinutes.Value = idleMinutes;
				m_IsInit = false;
			}
		}

		public event EventHandler ValueChanged
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add => ValueChangedEvent += value;
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove => ValueChangedEvent -= value;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new System.Resources.ResourceManager(typeof(WhenIdleCtrl));
			m_grpIdle = new GroupBox();
			label1 = new Label();
			m_numIdleMinutes = new NumericUpDownEx();
			m_lblWhen = new Label();
			m_grpIdle.SuspendLayout();
			((ISupportInitialize) m_numIdleMinutes).BeginInit();
			SuspendLayout();

			m_grpIdle.AccessibleDescription = resources.GetString("m_grpIdle.AccessibleDescription");
			m_grpIdle.AccessibleName = resources.GetString("m_grpIdle.AccessibleName");
			m_grpIdle.Anchor = (AnchorStyles) resources.GetObject("m_grpIdle.Anchor");
			m_grpIdle.BackgroundImage = (Image) resources.GetObject("m_grpIdle.BackgroundImage");
			m_grpIdle.Controls.Add(label1);
			m_grpIdle.Controls.Add(m_numIdleMinutes);
			m_grpIdle.Controls.Add(m_lblWhen);
			m_grpIdle.Dock = (DockStyle) resources.GetObject("m_grpIdle.Dock");
			m_grpIdle.Enabled = (bool) resources.GetObject("m_grpIdle.Enabled");
			m_grpIdle.Font = (Font) resources.GetObject("m_grpIdle.Font");
			m_grpIdle.ImeMode = (ImeMode) resources.GetObject("m_grpIdle.ImeMode");
			m_grpIdle.Location = (Point) resources.GetObject("m_grpIdle.Location");
			m_grpIdle.Name = "m_grpIdle";
			m_grpIdle.RightToLeft = (RightToLeft) resources.GetObject("m_grpIdle.RightToLeft");
			m_grpIdle.Size = (Size) resources.GetObject("m_grpIdle.Size");
			m_grpIdle.TabIndex = (int) resources.GetObject("m_grpIdle.TabIndex");
			m_grpIdle.TabStop = false;
			m_grpIdle.Text = resources.GetString("m_grpIdle.Text");
			m_grpIdle.Visible = (bool) resources.GetObject("m_grpIdle.Visible");

			label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			label1.AccessibleName = resources.GetString("label1.AccessibleName");
			label1.Anchor = (AnchorStyles) resources.GetObject("label1.Anchor");
			label1.AutoSize = (bool) resources.GetObject("label1.AutoSize");
			label1.Dock = (DockStyle) resources.GetObject("label1.Dock");
			label1.Enabled = (bool) resources.GetObject("label1.Enabled");
			label1.Font = (Font) resources.GetObject("label1.Font");
			label1.Image = (Image) resources.GetObject("label1.Image");
			label1.ImageAlign = (ContentAlignment) resources.GetObject("label1.ImageAlign");
			label1.ImageIndex = (int) resources.GetObject("label1.ImageIndex");
			label1.ImeMode = (ImeMode) resources.GetObject("label1.ImeMode");
			label1.Location = (Point) resources.GetObject("label1.Location");
			label1.Name = "label1";
			label1.RightToLeft = (RightToLeft) resources.GetObject("label1.RightToLeft");
			label1.Size = (Size) resources.GetObject("label1.Size");
			label1.TabIndex = (int) resources.GetObject("label1.TabIndex");
			label1.Text = resources.GetString("label1.Text");
			label1.TextAlign = (ContentAlignment) resources.GetObject("label1.TextAlign");
			label1.Visible = (bool) resources.GetObject("label1.Visible");

			m_numIdleMinutes.AccessibleDescription = resources.GetString("m_numIdleMinutes.AccessibleDescription");
			m_numIdleMinutes.AccessibleName = resources.GetString("m_numIdleMinutes.AccessibleName");
			m_numIdleMinutes.Anchor = (AnchorStyles) resources.GetObject("m_numIdleMinutes.Anchor");
			m_numIdleMinutes.Dock = (DockStyle) resources.GetObject("m_numIdleMinutes.Dock");
			m_numIdleMinutes.Enabled = (bool) resources.GetObject("m_numIdleMinutes.Enabled");
			m_numIdleMinutes.Font = (Font) resources.GetObject("m_numIdleMinutes.Font");
			m_numIdleMinutes.ImeMode = (ImeMode) resources.GetObject("m_numIdleMinutes.ImeMode");
			m_numIdleMinutes.Location = (Point) resources.GetObject("m_numIdleMinutes.Location");
			m_numIdleMinutes.Maximum = new decimal(new[]
												   {
													   999,
													   0,
													   0,
													   0
												   });
			m_numIdleMinutes.Minimum = new decimal(new[]
												   {
													   1,
													   0,
													   0,
													   0
												   });
			m_numIdleMinutes.Name = "m_numIdleMinutes";
			m_numIdleMinutes.RightToLeft = (RightToLeft) resources.GetObject("m_numIdleMinutes.RightToLeft");
			m_numIdleMinutes.Size = (Size) resources.GetObject("m_numIdleMinutes.Size");
			m_numIdleMinutes.TabIndex = (int) resources.GetObject("m_numIdleMinutes.TabIndex");
			m_numIdleMinutes.TextAlign = (HorizontalAlignment) resources.GetObject("m_numIdleMinutes.TextAlign");
			m_numIdleMinutes.ThousandsSeparator = (bool) resources.GetObject("m_numIdleMinutes.ThousandsSeparator");
			m_numIdleMinutes.UpDownAlign = (LeftRightAlignment) resources.GetObject("m_numIdleMinutes.UpDownAlign");
			m_numIdleMinutes.Value = new decimal(new[]
												 {
													 10,
													 0,
													 0,
													 0
												 });
			m_numIdleMinutes.Visible = (bool) resources.GetObject("m_numIdleMinutes.Visible");

			m_lblWhen.AccessibleDescription = resources.GetString("m_lblWhen.AccessibleDescription");
			m_lblWhen.AccessibleName = resources.GetString("m_lblWhen.AccessibleName");
			m_lblWhen.Anchor = (AnchorStyles) resources.GetObject("m_lblWhen.Anchor");
			m_lblWhen.AutoSize = (bool) resources.GetObject("m_lblWhen.AutoSize");
			m_lblWhen.Dock = (DockStyle) resources.GetObject("m_lblWhen.Dock");
			m_lblWhen.Enabled = (bool) resources.GetObject("m_lblWhen.Enabled");
			m_lblWhen.Font = (Font) resources.GetObject("m_lblWhen.Font");
			m_lblWhen.Image = (Image) resources.GetObject("m_lblWhen.Image");
			m_lblWhen.ImageAlign = (ContentAlignment) resources.GetObject("m_lblWhen.ImageAlign");
			m_lblWhen.ImageIndex = (int) resources.GetObject("m_lblWhen.ImageIndex");
			m_lblWhen.ImeMode = (ImeMode) resources.GetObject("m_lblWhen.ImeMode");
			m_lblWhen.Location = (Point) resources.GetObject("m_lblWhen.Location");
			m_lblWhen.Name = "m_lblWhen";
			m_lblWhen.RightToLeft = (RightToLeft) resources.GetObject("m_lblWhen.RightToLeft");
			m_lblWhen.Size = (Size) resources.GetObject("m_lblWhen.Size");
			m_lblWhen.TabIndex = (int) resources.GetObject("m_lblWhen.TabIndex");
			m_lblWhen.Text = resources.GetString("m_lblWhen.Text");
			m_lblWhen.TextAlign = (ContentAlignment) resources.GetObject("m_lblWhen.TextAlign");
			m_lblWhen.Visible = (bool) resources.GetObject("m_lblWhen.Visible");

			AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			AccessibleName = resources.GetString("$this.AccessibleName");
			AutoScroll = (bool) resources.GetObject("$this.AutoScroll");
			AutoScrollMargin = (Size) resources.GetObject("$this.AutoScrollMargin");
			AutoScrollMinSize = (Size) resources.GetObject("$this.AutoScrollMinSize");
			BackgroundImage = (Image) resources.GetObject("$this.BackgroundImage");
			Controls.Add(m_grpIdle);
			Enabled = (bool) resources.GetObject("$this.Enabled");
			Font = (Font) resources.GetObject("$this.Font");
			ImeMode = (ImeMode) resources.GetObject("$this.ImeMode");
			Location = (Point) resources.GetObject("$this.Location");
			Name = "WhenIdleCtrl";
			RightToLeft = (RightToLeft) resources.GetObject("$this.RightToLeft");
			Size = (Size) resources.GetObject("$this.Size");
			m_grpIdle.ResumeLayout(false);
			((ISupportInitialize) m_numIdleMinutes).EndInit();
			ResumeLayout(false);
		}

		private void m_numIdleMinutes_ValueChanged(object sender, EventArgs e)
		{
			// Forwards only when a handler is attached and the change did not come from the
			// Schedule setter.
			if (ValueChangedEvent != null && !m_IsInit)
				ValueChangedEvent(this, e);
		}
	}
}
