using System;
using System.Collections;
using System.Drawing;
using Quest.MMC.External;

namespace Quest.MMC.Toolbar
{
	/// <summary>
	/// A snap-in's toolbar: a strip of 16x16 button images and its buttons. The framework hands it
	/// to the console's toolbar (ToolbarCtrl) when the console offers one.
	/// </summary>
	public class SnapinToolbar
	{
		private Bitmap m_image = null;
		private ArrayList m_buttons = new ArrayList();
		private Color m_mask = Color.Black;
		private IToolbar m_toolbarCtrl = null;

		public Bitmap Image
		{
			get { return m_image; }
			set { m_image = value; }
		}

		/// <summary>
		/// The ToolbarButton objects.
		/// </summary>
		public IList Buttons
		{
			get { return m_buttons; }
		}

		/// <summary>
		/// The colour of the strip that shows as transparent.
		/// </summary>
		public Color Mask
		{
			get { return m_mask; }
			set { m_mask = value; }
		}

		public IToolbar ToolbarCtrl
		{
			get { return m_toolbarCtrl; }
			set { m_toolbarCtrl = value; }
		}
	}

	/// <summary>
	/// A toolbar button: its place (and image) in the strip, and the command id it raises.
	/// </summary>
	public class ToolbarButton
	{
		private int m_index;
		private int m_commandId;
		private string m_text;
		private string m_toolTip;

		public ToolbarButton(int index, int commandId, string text, string toolTip)
		{
			m_index = index;
			m_commandId = commandId;
			m_text = text;
			m_toolTip = toolTip;
		}

		public int Index
		{
			get { return m_index; }
		}

		public MMCBUTTON GetNative()
		{
			MMCBUTTON button = new MMCBUTTON();
			button.nBitmap = m_index;
			button.idCommand = m_commandId;
			button.fsState = (byte)Constants.TBSTATE_ENABLED;
			button.fsType = (byte)Constants.TBSTYLE_BUTTON;
			button.lpButtonText = m_text;
			button.lpTooltipText = m_toolTip;
			return button;
		}
	}

	/// <summary>
	/// The command id of the clicked button and the console toolbar it is on.
	/// </summary>
	public class SnapinToolbarEventArgs : EventArgs
	{
		private int m_commandId;
		private IToolbar m_toolbar;

		public SnapinToolbarEventArgs(int commandId, IToolbar toolbar)
		{
			m_commandId = commandId;
			m_toolbar = toolbar;
		}

		public int CommandId
		{
			get { return m_commandId; }
		}

		public IToolbar Toolbar
		{
			get { return m_toolbar; }
		}
	}
}
