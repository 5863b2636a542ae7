/*
 * Base for wizard pages that adds lookups of localized strings through Language and holds a table
 * of existing servers that callers assign.
 */
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Quest.PinaColada.Utils;
using Quest.WizardProcess.WizardApplication.Windows.UI;

namespace Quest.SharePoint.UI.Pages
{
	public class WizardPageBase : DataEditorBase
	{
		private Hashtable m_ExistsServers;

		public WizardPageBase() : base()
		{
		}

		internal Hashtable ExistsServers
		{
			get => m_ExistsServers;
			set => m_ExistsServers = value;
		}

		protected string GetString(string val)
		{
			return Language.GetString(val, null);
		}

		private void InitializeComponent()
		{
			var resources = new System.Resources.ResourceManager(typeof(WizardPageBase));
			AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			AccessibleName = resources.GetString("$this.AccessibleName");
			AutoScroll = (bool)resources.GetObject("$this.AutoScroll");
			AutoScrollMargin = (Size)resources.GetObject("$this.AutoScrollMargin");
			AutoScrollMinSize = (Size)resources.GetObject("$this.AutoScrollMinSize");
			BackgroundImage = (Image)resources.GetObject("$this.BackgroundImage");
			Enabled = (bool)resources.GetObject("$this.Enabled");
			Font = (Font)resources.GetObject("$this.Font");
			ImeMode = (ImeMode)resources.GetObject("$this.ImeMode");
			Location = (Point)resources.GetObject("$this.Location");
			Name = "WizardPageBase";
			RightToLeft = (RightToLeft)resources.GetObject("$this.RightToLeft");
			Size = (Size)resources.GetObject("$this.Size");
		}

		/// <summary>
		/// Looks up the localized pattern first, then fills its placeholders from args in order.
		/// </summary>
		protected string GetString(string formatVal, params object[] args)
		{
			return string.Format(Language.GetString(formatVal, null), args);
		}
	}
}
