using System;
using System.ComponentModel;
using System.Windows.Forms;
using Quest.PinaColada.Utils;

namespace Quest.SharePoint.Reporting.UI.Controls
{
	/// <summary>
	/// Asks for a job name. OK asks ValidateEvent whether the name may be used, and stays open
	/// when it may not.
	/// </summary>
	public class JobNameDialog : Form
	{
		public delegate void ValidateHandler(string name, ref bool isValid);

		/// <summary>
		/// Raised on OK with isValid false; a handler sets it to true to accept the name.
		/// </summary>
		public event ValidateHandler ValidateEvent;

		private TextBox txtJobName;

		public JobNameDialog()
		{
			txtJobName = DialogLayout.AddField(this, Language.GetString("RPS_WIZ_DESCR_JOBINFO_LBLJOB"), 0, false);
			DialogLayout.AddButtons(this, 1);
		}

		public string DialogName
		{
			set { Text = value; }
		}

		public string JobName
		{
			get { return txtJobName.Text.Trim(); }
			set { txtJobName.Text = value; }
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			if (DialogResult == DialogResult.OK && ValidateEvent != null)
			{
				bool isValid = false;
				ValidateEvent(JobName, ref isValid);
				if (!isValid)
				{
					e.Cancel = true;
					MessageBox.Show(this, Language.GetString("Wizard.GJ.JobNameWrong"), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}
	}
}
