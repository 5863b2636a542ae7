/*
 * Extends the numeric up-down box so that out-of-range values are pulled to the nearest bound
 * instead of rejected, and so that keys pressed with a modifier are swallowed. The Value setter,
 * the ValueChanged handler and every text change all push the value back into the Minimum to
 * Maximum range. The background also switches between window and control colours as the box is
 * enabled or disabled.
 */
using System;
using System.Drawing;
using System.Security.Permissions;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
    public class NumericUpDownEx : NumericUpDown
    {
        /// <summary>
        /// Created in the constructor with this control and kept for the control's lifetime.
        /// </summary>
        FullCtrlDisabler m_ctrlDisabler;
        public NumericUpDownEx()
        {
            // Gives the control an empty context menu.
            ContextMenu = new ContextMenu();
            m_ctrlDisabler = new FullCtrlDisabler(this);
            ValueChanged += new EventHandler(NumericUpDownEx_ValueChanged);
            EnabledChanged += new EventHandler(NumericUpDownEx_EnabledChanged);
        }

        public new decimal Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Clamps where the base setter would reject the value: with Maximum 100, setting
                // 150 stores 100.
                if (value >= Maximum)
                {
                    base.Value = Maximum;
                    return;
                }
                if (value <= Minimum)
                {
                    base.Value = Minimum;
                    return;
                }
                base.Value = value;
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only keys without Ctrl, Shift or Alt reach the base handling; the rest are marked
            // handled and go no further.
            if (e.Modifiers == Keys.None)
            {
                base.OnKeyDown(e);
                return;
            }

            e.Handled = true;
        }

        void NumericUpDownEx_ValueChanged(object sender, EventArgs e)
        {
            if (base.Value > Maximum)
            {
                base.Value = Maximum;
                return;
            }
            if (base.Value < Minimum)
            {
                base.Value = Minimum;
            }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // Reruns the range check on every text edit, not only when a ValueChanged event
            // arrives.
            NumericUpDownEx_ValueChanged(this, e);
        }

        void NumericUpDownEx_EnabledChanged(object sender, EventArgs e)
        {
            BackColor = Enabled ? SystemColors.Window: SystemColors.Control;
        }
    }
}
