/*
 * A WinForms user control that edits one task's settings: program path, start folder, comment,
 * run-as user, password and two check boxes. Each property reads or writes its matching control
 * directly, except the password, which lives in a field and is mirrored into a modal password
 * dialog. The browse button fills the path from a file dialog and raises OnBrowseOk, and the
 * password button is enabled only while the user box holds text.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Quest.SharePoint.UI.Controls
{
	public class TaskCtrl
		: System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.PictureBox m_imgTask;
		private System.Windows.Forms.Label m_TaskPath;
		private System.Windows.Forms.Label m_lblStart;
		private System.Windows.Forms.Label m_lblRun;
		private System.Windows.Forms.Label m_lblComment;
		private System.Windows.Forms.Label m_lblRunAs;
		private System.Windows.Forms.Label m_lblSplit1;
		private System.Windows.Forms.Label m_lblSpli2;
		private System.Windows.Forms.TextBox m_txtPath;
		private System.Windows.Forms.TextBox m_txtStartPath;
		private System.Windows.Forms.TextBox m_txtUser;
		private System.Windows.Forms.TextBox m_txtComment;
		private System.Windows.Forms.Button m_btnPass;
		private System.Windows.Forms.Button m_btnBrowseLink;
		private System.Windows.Forms.CheckBox m_chkEnabled;
		private System.Windows.Forms.CheckBox m_chkRunOnly;
		private System.Windows.Forms.OpenFileDialog m_dlgOpenFile;
		private SetPwdDialog m_dlgSetPwd;
		/// <summary>
		/// Last accepted password. The dialog can hold unaccepted edits, which are rolled back to
		/// this value on Cancel.
		/// </summary>
		private string m_strPassword;

		public delegate void TaskCtrlEventHandler();
		/// <summary>
		/// Raised with no arguments after a file chosen through the browse button has been written
		/// into the path box; skipped when there are no subscribers.
		/// </summary>
		public event TaskCtrlEventHandler OnBrowseOk;

        public System.Windows.Forms.PictureBox Picture
        {
            get { return m_imgTask; }
            set { m_imgTask = value; }
        }
		public string JobPath
		{
			get { return m_TaskPath.Text; }
			set { m_TaskPath.Text = value; }
		}
		public string TaskPath
		{
			get { return m_txtPath.Text; }
			set { m_txtPath.Text = value; }
		}
		public string StartTaskPath
		{
			get { return m_txtStartPath.Text; }
			set { m_txtStartPath.Text = value; }
		}
        public string Comments
        {
            get { return m_txtComment.Text; }
            set { m_txtComment.Text = value; }
        }
		public string User
		{
			get { return m_txtUser.Text; }
			set { m_txtUser.Text = value; }
		}
		public bool IsEnabled
		{
			get { return m_chkEnabled.Checked; }
			set { m_chkEnabled.Checked = value; }
		}
		public bool IsRunLoggedOnOnly
		{
			get { return m_chkRunOnly.Checked; }
			set { m_chkRunOnly.Checked = value; }
		}
		public string Password
		{
			get { return m_strPassword; }
			set 
			{
				// Both the dialog and the field are set, so the dialog opens showing this value
				// and a later Cancel restores it.
				m_dlgSetPwd.Password = value;
				m_strPassword = value;
			}
		}

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public TaskCtrl()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// Created once and reused, so its Password persists between openings; the Password
			// setter depends on it existing.
			m_dlgSetPwd = new SetPwdDialog();
			m_dlgSetPwd.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;

			m_strPassword = string.Empty;
			// Called directly with null arguments to set the password button's starting state from
			// the user box text.
			m_txtUser_TextChanged(null, null);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TaskCtrl));
			this.m_imgTask = new System.Windows.Forms.PictureBox();
			this.m_TaskPath = new System.Windows.Forms.Label();
			this.m_lblRun = new System.Windows.Forms.Label();
			this.m_txtPath = new System.Windows.Forms.TextBox();
			this.m_btnBrowseLink = new System.Windows.Forms.Button();
			this.m_txtStartPath = new System.Windows.Forms.TextBox();
			this.m_lblStart = new System.Windows.Forms.Label();
			this.m_txtComment = new System.Windows.Forms.TextBox();
			this.m_lblComment = new System.Windows.Forms.Label();
			this.m_lblRunAs = new System.Windows.Forms.Label();
			this.m_txtUser = new System.Windows.Forms.TextBox();
			this.m_btnPass = new System.Windows.Forms.Button();
			this.m_chkEnabled = new System.Windows.Forms.CheckBox();
			this.m_chkRunOnly = new System.Windows.Forms.CheckBox();
			this.m_dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			this.m_lblSplit1 = new System.Windows.Forms.Label();
			this.m_lblSpli2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// m_imgTask
			// 
			this.m_imgTask.AccessibleDescription = resources.GetString("m_imgTask.AccessibleDescription");
			this.m_imgTask.AccessibleName = resources.GetString("m_imgTask.AccessibleName");
			this.m_imgTask.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_imgTask.Anchor")));
			this.m_imgTask.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_imgTask.BackgroundImage")));
			this.m_imgTask.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_imgTask.Dock")));
			this.m_imgTask.Enabled = ((bool)(resources.GetObject("m_imgTask.Enabled")));
			this.m_imgTask.Font = ((System.Drawing.Font)(resources.GetObject("m_imgTask.Font")));
			this.m_imgTask.Image = ((System.Drawing.Image)(resources.GetObject("m_imgTask.Image")));
			this.m_imgTask.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_imgTask.ImeMode")));
			this.m_imgTask.Location = ((System.Drawing.Point)(resources.GetObject("m_imgTask.Location")));
			this.m_imgTask.Name = "m_imgTask";
			this.m_imgTask.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_imgTask.RightToLeft")));
			this.m_imgTask.Size = ((System.Drawing.Size)(resources.GetObject("m_imgTask.Size")));
			this.m_imgTask.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("m_imgTask.SizeMode")));
			this.m_imgTask.TabIndex = ((int)(resources.GetObject("m_imgTask.TabIndex")));
			this.m_imgTask.TabStop = false;
			this.m_imgTask.Text = resources.GetString("m_imgTask.Text");
			this.m_imgTask.Visible = ((bool)(resources.GetObject("m_imgTask.Visible")));
			// 
			// m_TaskPath
			// 
			this.m_TaskPath.AccessibleDescription = resources.GetString("m_TaskPath.AccessibleDescription");
			this.m_TaskPath.AccessibleName = resources.GetString("m_TaskPath.AccessibleName");
			this.m_TaskPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_TaskPath.Anchor")));
			this.m_TaskPath.AutoSize = ((bool)(resources.GetObject("m_TaskPath.AutoSize")));
			this.m_TaskPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_TaskPath.Dock")));
			this.m_TaskPath.Enabled = ((bool)(resources.GetObject("m_TaskPath.Enabled")));
			this.m_TaskPath.Font = ((System.Drawing.Font)(resources.GetObject("m_TaskPath.Font")));
			this.m_TaskPath.Image = ((System.Drawing.Image)(resources.GetObject("m_TaskPath.Image")));
			this.m_TaskPath.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_TaskPath.ImageAlign")));
			this.m_TaskPath.ImageIndex = ((int)(resources.GetObject("m_TaskPath.ImageIndex")));
			this.m_TaskPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_TaskPath.ImeMode")));
			this.m_TaskPath.Location = ((System.Drawing.Point)(resources.GetObject("m_TaskPath.Location")));
			this.m_TaskPath.Name = "m_TaskPath";
			this.m_TaskPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_TaskPath.RightToLeft")));
			this.m_TaskPath.Size = ((System.Drawing.Size)(resources.GetObject("m_TaskPath.Size")));
			this.m_TaskPath.TabIndex = ((int)(resources.GetObject("m_TaskPath.TabIndex")));
			this.m_TaskPath.Text = resources.GetString("m_TaskPath.Text");
			this.m_TaskPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_TaskPath.TextAlign")));
			this.m_TaskPath.Visible = ((bool)(resources.GetObject("m_TaskPath.Visible")));
			// 
			// m_lblRun
			// 
			this.m_lblRun.AccessibleDescription = resources.GetString("m_lblRun.AccessibleDescription");
			this.m_lblRun.AccessibleName = resources.GetString("m_lblRun.AccessibleName");
			this.m_lblRun.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblRun.Anchor")));
			this.m_lblRun.AutoSize = ((bool)(resources.GetObject("m_lblRun.AutoSize")));
			this.m_lblRun.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblRun.Dock")));
			this.m_lblRun.Enabled = ((bool)(resources.GetObject("m_lblRun.Enabled")));
			this.m_lblRun.Font = ((System.Drawing.Font)(resources.GetObject("m_lblRun.Font")));
			this.m_lblRun.Image = ((System.Drawing.Image)(resources.GetObject("m_lblRun.Image")));
			this.m_lblRun.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRun.ImageAlign")));
			this.m_lblRun.ImageIndex = ((int)(resources.GetObject("m_lblRun.ImageIndex")));
			this.m_lblRun.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblRun.ImeMode")));
			this.m_lblRun.Location = ((System.Drawing.Point)(resources.GetObject("m_lblRun.Location")));
			this.m_lblRun.Name = "m_lblRun";
			this.m_lblRun.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblRun.RightToLeft")));
			this.m_lblRun.Size = ((System.Drawing.Size)(resources.GetObject("m_lblRun.Size")));
			this.m_lblRun.TabIndex = ((int)(resources.GetObject("m_lblRun.TabIndex")));
			this.m_lblRun.Text = resources.GetString("m_lblRun.Text");
			this.m_lblRun.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRun.TextAlign")));
			this.m_lblRun.Visible = ((bool)(resources.GetObject("m_lblRun.Visible")));
			// 
			// m_txtPath
			// 
			this.m_txtPath.AccessibleDescription = resources.GetString("m_txtPath.AccessibleDescription");
			this.m_txtPath.AccessibleName = resources.GetString("m_txtPath.AccessibleName");
			this.m_txtPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_txtPath.Anchor")));
			this.m_txtPath.AutoSize = ((bool)(resources.GetObject("m_txtPath.AutoSize")));
			this.m_txtPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_txtPath.BackgroundImage")));
			this.m_txtPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_txtPath.Dock")));
			this.m_txtPath.Enabled = ((bool)(resources.GetObject("m_txtPath.Enabled")));
			this.m_txtPath.Font = ((System.Drawing.Font)(resources.GetObject("m_txtPath.Font")));
			this.m_txtPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_txtPath.ImeMode")));
			this.m_txtPath.Location = ((System.Drawing.Point)(resources.GetObject("m_txtPath.Location")));
			this.m_txtPath.MaxLength = ((int)(resources.GetObject("m_txtPath.MaxLength")));
			this.m_txtPath.Multiline = ((bool)(resources.GetObject("m_txtPath.Multiline")));
			this.m_txtPath.Name = "m_txtPath";
			this.m_txtPath.PasswordChar = ((char)(resources.GetObject("m_txtPath.PasswordChar")));
			this.m_txtPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_txtPath.RightToLeft")));
			this.m_txtPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_txtPath.ScrollBars")));
			this.m_txtPath.Size = ((System.Drawing.Size)(resources.GetObject("m_txtPath.Size")));
			this.m_txtPath.TabIndex = ((int)(resources.GetObject("m_txtPath.TabIndex")));
			this.m_txtPath.Text = resources.GetString("m_txtPath.Text");
			this.m_txtPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_txtPath.TextAlign")));
			this.m_txtPath.Visible = ((bool)(resources.GetObject("m_txtPath.Visible")));
			this.m_txtPath.WordWrap = ((bool)(resources.GetObject("m_txtPath.WordWrap")));
			// 
			// m_btnBrowseLink
			// 
			this.m_btnBrowseLink.AccessibleDescription = resources.GetString("m_btnBrowseLink.AccessibleDescription");
			this.m_btnBrowseLink.AccessibleName = resources.GetString("m_btnBrowseLink.AccessibleName");
			this.m_btnBrowseLink.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnBrowseLink.Anchor")));
			this.m_btnBrowseLink.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnBrowseLink.BackgroundImage")));
			this.m_btnBrowseLink.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnBrowseLink.Dock")));
			this.m_btnBrowseLink.Enabled = ((bool)(resources.GetObject("m_btnBrowseLink.Enabled")));
			this.m_btnBrowseLink.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnBrowseLink.FlatStyle")));
			this.m_btnBrowseLink.Font = ((System.Drawing.Font)(resources.GetObject("m_btnBrowseLink.Font")));
			this.m_btnBrowseLink.Image = ((System.Drawing.Image)(resources.GetObject("m_btnBrowseLink.Image")));
			this.m_btnBrowseLink.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnBrowseLink.ImageAlign")));
			this.m_btnBrowseLink.ImageIndex = ((int)(resources.GetObject("m_btnBrowseLink.ImageIndex")));
			this.m_btnBrowseLink.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnBrowseLink.ImeMode")));
			this.m_btnBrowseLink.Location = ((System.Drawing.Point)(resources.GetObject("m_btnBrowseLink.Location")));
			this.m_btnBrowseLink.Name = "m_btnBrowseLink";
			this.m_btnBrowseLink.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnBrowseLink.RightToLeft")));
			this.m_btnBrowseLink.Size = ((System.Drawing.Size)(resources.GetObject("m_btnBrowseLink.Size")));
			this.m_btnBrowseLink.TabIndex = ((int)(resources.GetObject("m_btnBrowseLink.TabIndex")));
			this.m_btnBrowseLink.Text = resources.GetString("m_btnBrowseLink.Text");
			this.m_btnBrowseLink.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnBrowseLink.TextAlign")));
			this.m_btnBrowseLink.Visible = ((bool)(resources.GetObject("m_btnBrowseLink.Visible")));
			this.m_btnBrowseLink.Click += new System.EventHandler(this.m_btnBrowseLink_Click);
			// 
			// m_txtStartPath
			// 
			this.m_txtStartPath.AccessibleDescription = resources.GetString("m_txtStartPath.AccessibleDescription");
			this.m_txtStartPath.AccessibleName = resources.GetString("m_txtStartPath.AccessibleName");
			this.m_txtStartPath.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_txtStartPath.Anchor")));
			this.m_txtStartPath.AutoSize = ((bool)(resources.GetObject("m_txtStartPath.AutoSize")));
			this.m_txtStartPath.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_txtStartPath.BackgroundImage")));
			this.m_txtStartPath.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_txtStartPath.Dock")));
			this.m_txtStartPath.Enabled = ((bool)(resources.GetObject("m_txtStartPath.Enabled")));
			this.m_txtStartPath.Font = ((System.Drawing.Font)(resources.GetObject("m_txtStartPath.Font")));
			this.m_txtStartPath.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_txtStartPath.ImeMode")));
			this.m_txtStartPath.Location = ((System.Drawing.Point)(resources.GetObject("m_txtStartPath.Location")));
			this.m_txtStartPath.MaxLength = ((int)(resources.GetObject("m_txtStartPath.MaxLength")));
			this.m_txtStartPath.Multiline = ((bool)(resources.GetObject("m_txtStartPath.Multiline")));
			this.m_txtStartPath.Name = "m_txtStartPath";
			this.m_txtStartPath.PasswordChar = ((char)(resources.GetObject("m_txtStartPath.PasswordChar")));
			this.m_txtStartPath.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_txtStartPath.RightToLeft")));
			this.m_txtStartPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_txtStartPath.ScrollBars")));
			this.m_txtStartPath.Size = ((System.Drawing.Size)(resources.GetObject("m_txtStartPath.Size")));
			this.m_txtStartPath.TabIndex = ((int)(resources.GetObject("m_txtStartPath.TabIndex")));
			this.m_txtStartPath.Text = resources.GetString("m_txtStartPath.Text");
			this.m_txtStartPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_txtStartPath.TextAlign")));
			this.m_txtStartPath.Visible = ((bool)(resources.GetObject("m_txtStartPath.Visible")));
			this.m_txtStartPath.WordWrap = ((bool)(resources.GetObject("m_txtStartPath.WordWrap")));
			// 
			// m_lblStart
			// 
			this.m_lblStart.AccessibleDescription = resources.GetString("m_lblStart.AccessibleDescription");
			this.m_lblStart.AccessibleName = resources.GetString("m_lblStart.AccessibleName");
			this.m_lblStart.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblStart.Anchor")));
			this.m_lblStart.AutoSize = ((bool)(resources.GetObject("m_lblStart.AutoSize")));
			this.m_lblStart.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblStart.Dock")));
			this.m_lblStart.Enabled = ((bool)(resources.GetObject("m_lblStart.Enabled")));
			this.m_lblStart.Font = ((System.Drawing.Font)(resources.GetObject("m_lblStart.Font")));
			this.m_lblStart.Image = ((System.Drawing.Image)(resources.GetObject("m_lblStart.Image")));
			this.m_lblStart.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblStart.ImageAlign")));
			this.m_lblStart.ImageIndex = ((int)(resources.GetObject("m_lblStart.ImageIndex")));
			this.m_lblStart.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblStart.ImeMode")));
			this.m_lblStart.Location = ((System.Drawing.Point)(resources.GetObject("m_lblStart.Location")));
			this.m_lblStart.Name = "m_lblStart";
			this.m_lblStart.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblStart.RightToLeft")));
			this.m_lblStart.Size = ((System.Drawing.Size)(resources.GetObject("m_lblStart.Size")));
			this.m_lblStart.TabIndex = ((int)(resources.GetObject("m_lblStart.TabIndex")));
			this.m_lblStart.Text = resources.GetString("m_lblStart.Text");
			this.m_lblStart.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblStart.TextAlign")));
			this.m_lblStart.Visible = ((bool)(resources.GetObject("m_lblStart.Visible")));
			// 
			// m_txtComment
			// 
			this.m_txtComment.AccessibleDescription = resources.GetString("m_txtComment.AccessibleDescription");
			this.m_txtComment.AccessibleName = resources.GetString("m_txtComment.AccessibleName");
			this.m_txtComment.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_txtComment.Anchor")));
			this.m_txtComment.AutoSize = ((bool)(resources.GetObject("m_txtComment.AutoSize")));
			this.m_txtComment.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_txtComment.BackgroundImage")));
			this.m_txtComment.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_txtComment.Dock")));
			this.m_txtComment.Enabled = ((bool)(resources.GetObject("m_txtComment.Enabled")));
			this.m_txtComment.Font = ((System.Drawing.Font)(resources.GetObject("m_txtComment.Font")));
			this.m_txtComment.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_txtComment.ImeMode")));
			this.m_txtComment.Location = ((System.Drawing.Point)(resources.GetObject("m_txtComment.Location")));
			this.m_txtComment.MaxLength = ((int)(resources.GetObject("m_txtComment.MaxLength")));
			this.m_txtComment.Multiline = ((bool)(resources.GetObject("m_txtComment.Multiline")));
			this.m_txtComment.Name = "m_txtComment";
			this.m_txtComment.PasswordChar = ((char)(resources.GetObject("m_txtComment.PasswordChar")));
			this.m_txtComment.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_txtComment.RightToLeft")));
			this.m_txtComment.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_txtComment.ScrollBars")));
			this.m_txtComment.Size = ((System.Drawing.Size)(resources.GetObject("m_txtComment.Size")));
			this.m_txtComment.TabIndex = ((int)(resources.GetObject("m_txtComment.TabIndex")));
			this.m_txtComment.Text = resources.GetString("m_txtComment.Text");
			this.m_txtComment.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_txtComment.TextAlign")));
			this.m_txtComment.Visible = ((bool)(resources.GetObject("m_txtComment.Visible")));
			this.m_txtComment.WordWrap = ((bool)(resources.GetObject("m_txtComment.WordWrap")));
			// 
			// m_lblComment
			// 
			this.m_lblComment.AccessibleDescription = resources.GetString("m_lblComment.AccessibleDescription");
			this.m_lblComment.AccessibleName = resources.GetString("m_lblComment.AccessibleName");
			this.m_lblComment.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblComment.Anchor")));
			this.m_lblComment.AutoSize = ((bool)(resources.GetObject("m_lblComment.AutoSize")));
			this.m_lblComment.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblComment.Dock")));
			this.m_lblComment.Enabled = ((bool)(resources.GetObject("m_lblComment.Enabled")));
			this.m_lblComment.Font = ((System.Drawing.Font)(resources.GetObject("m_lblComment.Font")));
			this.m_lblComment.Image = ((System.Drawing.Image)(resources.GetObject("m_lblComment.Image")));
			this.m_lblComment.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblComment.ImageAlign")));
			this.m_lblComment.ImageIndex = ((int)(resources.GetObject("m_lblComment.ImageIndex")));
			this.m_lblComment.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblComment.ImeMode")));
			this.m_lblComment.Location = ((System.Drawing.Point)(resources.GetObject("m_lblComment.Location")));
			this.m_lblComment.Name = "m_lblComment";
			this.m_lblComment.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblComment.RightToLeft")));
			this.m_lblComment.Size = ((System.Drawing.Size)(resources.GetObject("m_lblComment.Size")));
			this.m_lblComment.TabIndex = ((int)(resources.GetObject("m_lblComment.TabIndex")));
			this.m_lblComment.Text = resources.GetString("m_lblComment.Text");
			this.m_lblComment.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblComment.TextAlign")));
			this.m_lblComment.Visible = ((bool)(resources.GetObject("m_lblComment.Visible")));
			// 
			// m_lblRunAs
			// 
			this.m_lblRunAs.AccessibleDescription = resources.GetString("m_lblRunAs.AccessibleDescription");
			this.m_lblRunAs.AccessibleName = resources.GetString("m_lblRunAs.AccessibleName");
			this.m_lblRunAs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblRunAs.Anchor")));
			this.m_lblRunAs.AutoSize = ((bool)(resources.GetObject("m_lblRunAs.AutoSize")));
			this.m_lblRunAs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblRunAs.Dock")));
			this.m_lblRunAs.Enabled = ((bool)(resources.GetObject("m_lblRunAs.Enabled")));
			this.m_lblRunAs.Font = ((System.Drawing.Font)(resources.GetObject("m_lblRunAs.Font")));
			this.m_lblRunAs.Image = ((System.Drawing.Image)(resources.GetObject("m_lblRunAs.Image")));
			this.m_lblRunAs.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRunAs.ImageAlign")));
			this.m_lblRunAs.ImageIndex = ((int)(resources.GetObject("m_lblRunAs.ImageIndex")));
			this.m_lblRunAs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblRunAs.ImeMode")));
			this.m_lblRunAs.Location = ((System.Drawing.Point)(resources.GetObject("m_lblRunAs.Location")));
			this.m_lblRunAs.Name = "m_lblRunAs";
			this.m_lblRunAs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblRunAs.RightToLeft")));
			this.m_lblRunAs.Size = ((System.Drawing.Size)(resources.GetObject("m_lblRunAs.Size")));
			this.m_lblRunAs.TabIndex = ((int)(resources.GetObject("m_lblRunAs.TabIndex")));
			this.m_lblRunAs.Text = resources.GetString("m_lblRunAs.Text");
			this.m_lblRunAs.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblRunAs.TextAlign")));
			this.m_lblRunAs.Visible = ((bool)(resources.GetObject("m_lblRunAs.Visible")));
			// 
			// m_txtUser
			// 
			this.m_txtUser.AccessibleDescription = resources.GetString("m_txtUser.AccessibleDescription");
			this.m_txtUser.AccessibleName = resources.GetString("m_txtUser.AccessibleName");
			this.m_txtUser.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_txtUser.Anchor")));
			this.m_txtUser.AutoSize = ((bool)(resources.GetObject("m_txtUser.AutoSize")));
			this.m_txtUser.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_txtUser.BackgroundImage")));
			this.m_txtUser.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_txtUser.Dock")));
			this.m_txtUser.Enabled = ((bool)(resources.GetObject("m_txtUser.Enabled")));
			this.m_txtUser.Font = ((System.Drawing.Font)(resources.GetObject("m_txtUser.Font")));
			this.m_txtUser.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_txtUser.ImeMode")));
			this.m_txtUser.Location = ((System.Drawing.Point)(resources.GetObject("m_txtUser.Location")));
			this.m_txtUser.MaxLength = ((int)(resources.GetObject("m_txtUser.MaxLength")));
			this.m_txtUser.Multiline = ((bool)(resources.GetObject("m_txtUser.Multiline")));
			this.m_txtUser.Name = "m_txtUser";
			this.m_txtUser.PasswordChar = ((char)(resources.GetObject("m_txtUser.PasswordChar")));
			this.m_txtUser.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_txtUser.RightToLeft")));
			this.m_txtUser.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("m_txtUser.ScrollBars")));
			this.m_txtUser.Size = ((System.Drawing.Size)(resources.GetObject("m_txtUser.Size")));
			this.m_txtUser.TabIndex = ((int)(resources.GetObject("m_txtUser.TabIndex")));
			this.m_txtUser.Text = resources.GetString("m_txtUser.Text");
			this.m_txtUser.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("m_txtUser.TextAlign")));
			this.m_txtUser.Visible = ((bool)(resources.GetObject("m_txtUser.Visible")));
			this.m_txtUser.WordWrap = ((bool)(resources.GetObject("m_txtUser.WordWrap")));
			this.m_txtUser.TextChanged += new System.EventHandler(this.m_txtUser_TextChanged);
			// 
			// m_btnPass
			// 
			this.m_btnPass.AccessibleDescription = resources.GetString("m_btnPass.AccessibleDescription");
			this.m_btnPass.AccessibleName = resources.GetString("m_btnPass.AccessibleName");
			this.m_btnPass.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_btnPass.Anchor")));
			this.m_btnPass.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_btnPass.BackgroundImage")));
			this.m_btnPass.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_btnPass.Dock")));
			this.m_btnPass.Enabled = ((bool)(resources.GetObject("m_btnPass.Enabled")));
			this.m_btnPass.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_btnPass.FlatStyle")));
			this.m_btnPass.Font = ((System.Drawing.Font)(resources.GetObject("m_btnPass.Font")));
			this.m_btnPass.Image = ((System.Drawing.Image)(resources.GetObject("m_btnPass.Image")));
			this.m_btnPass.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnPass.ImageAlign")));
			this.m_btnPass.ImageIndex = ((int)(resources.GetObject("m_btnPass.ImageIndex")));
			this.m_btnPass.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_btnPass.ImeMode")));
			this.m_btnPass.Location = ((System.Drawing.Point)(resources.GetObject("m_btnPass.Location")));
			this.m_btnPass.Name = "m_btnPass";
			this.m_btnPass.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_btnPass.RightToLeft")));
			this.m_btnPass.Size = ((System.Drawing.Size)(resources.GetObject("m_btnPass.Size")));
			this.m_btnPass.TabIndex = ((int)(resources.GetObject("m_btnPass.TabIndex")));
			this.m_btnPass.Text = resources.GetString("m_btnPass.Text");
			this.m_btnPass.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_btnPass.TextAlign")));
			this.m_btnPass.Visible = ((bool)(resources.GetObject("m_btnPass.Visible")));
			this.m_btnPass.Click += new System.EventHandler(this.m_btnPass_Click);
			// 
			// m_chkEnabled
			// 
			this.m_chkEnabled.AccessibleDescription = resources.GetString("m_chkEnabled.AccessibleDescription");
			this.m_chkEnabled.AccessibleName = resources.GetString("m_chkEnabled.AccessibleName");
			this.m_chkEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkEnabled.Anchor")));
			this.m_chkEnabled.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkEnabled.Appearance")));
			this.m_chkEnabled.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkEnabled.BackgroundImage")));
			this.m_chkEnabled.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEnabled.CheckAlign")));
			this.m_chkEnabled.Checked = true;
			this.m_chkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.m_chkEnabled.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkEnabled.Dock")));
			this.m_chkEnabled.Enabled = ((bool)(resources.GetObject("m_chkEnabled.Enabled")));
			this.m_chkEnabled.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkEnabled.FlatStyle")));
			this.m_chkEnabled.Font = ((System.Drawing.Font)(resources.GetObject("m_chkEnabled.Font")));
			this.m_chkEnabled.Image = ((System.Drawing.Image)(resources.GetObject("m_chkEnabled.Image")));
			this.m_chkEnabled.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEnabled.ImageAlign")));
			this.m_chkEnabled.ImageIndex = ((int)(resources.GetObject("m_chkEnabled.ImageIndex")));
			this.m_chkEnabled.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkEnabled.ImeMode")));
			this.m_chkEnabled.Location = ((System.Drawing.Point)(resources.GetObject("m_chkEnabled.Location")));
			this.m_chkEnabled.Name = "m_chkEnabled";
			this.m_chkEnabled.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkEnabled.RightToLeft")));
			this.m_chkEnabled.Size = ((System.Drawing.Size)(resources.GetObject("m_chkEnabled.Size")));
			this.m_chkEnabled.TabIndex = ((int)(resources.GetObject("m_chkEnabled.TabIndex")));
			this.m_chkEnabled.Text = resources.GetString("m_chkEnabled.Text");
			this.m_chkEnabled.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkEnabled.TextAlign")));
			this.m_chkEnabled.Visible = ((bool)(resources.GetObject("m_chkEnabled.Visible")));
			// 
			// m_chkRunOnly
			// 
			this.m_chkRunOnly.AccessibleDescription = resources.GetString("m_chkRunOnly.AccessibleDescription");
			this.m_chkRunOnly.AccessibleName = resources.GetString("m_chkRunOnly.AccessibleName");
			this.m_chkRunOnly.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_chkRunOnly.Anchor")));
			this.m_chkRunOnly.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_chkRunOnly.Appearance")));
			this.m_chkRunOnly.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_chkRunOnly.BackgroundImage")));
			this.m_chkRunOnly.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRunOnly.CheckAlign")));
			this.m_chkRunOnly.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_chkRunOnly.Dock")));
			this.m_chkRunOnly.Enabled = ((bool)(resources.GetObject("m_chkRunOnly.Enabled")));
			this.m_chkRunOnly.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_chkRunOnly.FlatStyle")));
			this.m_chkRunOnly.Font = ((System.Drawing.Font)(resources.GetObject("m_chkRunOnly.Font")));
			this.m_chkRunOnly.Image = ((System.Drawing.Image)(resources.GetObject("m_chkRunOnly.Image")));
			this.m_chkRunOnly.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRunOnly.ImageAlign")));
			this.m_chkRunOnly.ImageIndex = ((int)(resources.GetObject("m_chkRunOnly.ImageIndex")));
			this.m_chkRunOnly.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_chkRunOnly.ImeMode")));
			this.m_chkRunOnly.Location = ((System.Drawing.Point)(resources.GetObject("m_chkRunOnly.Location")));
			this.m_chkRunOnly.Name = "m_chkRunOnly";
			this.m_chkRunOnly.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_chkRunOnly.RightToLeft")));
			this.m_chkRunOnly.Size = ((System.Drawing.Size)(resources.GetObject("m_chkRunOnly.Size")));
			this.m_chkRunOnly.TabIndex = ((int)(resources.GetObject("m_chkRunOnly.TabIndex")));
			this.m_chkRunOnly.Text = resources.GetString("m_chkRunOnly.Text");
			this.m_chkRunOnly.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_chkRunOnly.TextAlign")));
			this.m_chkRunOnly.Visible = ((bool)(resources.GetObject("m_chkRunOnly.Visible")));
			// 
			// m_dlgOpenFile
			// 
			this.m_dlgOpenFile.Filter = resources.GetString("m_dlgOpenFile.Filter");
			this.m_dlgOpenFile.Title = resources.GetString("m_dlgOpenFile.Title");
			// 
			// m_lblSplit1
			// 
			this.m_lblSplit1.AccessibleDescription = resources.GetString("m_lblSplit1.AccessibleDescription");
			this.m_lblSplit1.AccessibleName = resources.GetString("m_lblSplit1.AccessibleName");
			this.m_lblSplit1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblSplit1.Anchor")));
			this.m_lblSplit1.AutoSize = ((bool)(resources.GetObject("m_lblSplit1.AutoSize")));
			this.m_lblSplit1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_lblSplit1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblSplit1.Dock")));
			this.m_lblSplit1.Enabled = ((bool)(resources.GetObject("m_lblSplit1.Enabled")));
			this.m_lblSplit1.Font = ((System.Drawing.Font)(resources.GetObject("m_lblSplit1.Font")));
			this.m_lblSplit1.Image = ((System.Drawing.Image)(resources.GetObject("m_lblSplit1.Image")));
			this.m_lblSplit1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblSplit1.ImageAlign")));
			this.m_lblSplit1.ImageIndex = ((int)(resources.GetObject("m_lblSplit1.ImageIndex")));
			this.m_lblSplit1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblSplit1.ImeMode")));
			this.m_lblSplit1.Location = ((System.Drawing.Point)(resources.GetObject("m_lblSplit1.Location")));
			this.m_lblSplit1.Name = "m_lblSplit1";
			this.m_lblSplit1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblSplit1.RightToLeft")));
			this.m_lblSplit1.Size = ((System.Drawing.Size)(resources.GetObject("m_lblSplit1.Size")));
			this.m_lblSplit1.TabIndex = ((int)(resources.GetObject("m_lblSplit1.TabIndex")));
			this.m_lblSplit1.Text = resources.GetString("m_lblSplit1.Text");
			this.m_lblSplit1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblSplit1.TextAlign")));
			this.m_lblSplit1.Visible = ((bool)(resources.GetObject("m_lblSplit1.Visible")));
			// 
			// m_lblSpli2
			// 
			this.m_lblSpli2.AccessibleDescription = resources.GetString("m_lblSpli2.AccessibleDescription");
			this.m_lblSpli2.AccessibleName = resources.GetString("m_lblSpli2.AccessibleName");
			this.m_lblSpli2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_lblSpli2.Anchor")));
			this.m_lblSpli2.AutoSize = ((bool)(resources.GetObject("m_lblSpli2.AutoSize")));
			this.m_lblSpli2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.m_lblSpli2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_lblSpli2.Dock")));
			this.m_lblSpli2.Enabled = ((bool)(resources.GetObject("m_lblSpli2.Enabled")));
			this.m_lblSpli2.Font = ((System.Drawing.Font)(resources.GetObject("m_lblSpli2.Font")));
			this.m_lblSpli2.Image = ((System.Drawing.Image)(resources.GetObject("m_lblSpli2.Image")));
			this.m_lblSpli2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblSpli2.ImageAlign")));
			this.m_lblSpli2.ImageIndex = ((int)(resources.GetObject("m_lblSpli2.ImageIndex")));
			this.m_lblSpli2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_lblSpli2.ImeMode")));
			this.m_lblSpli2.Location = ((System.Drawing.Point)(resources.GetObject("m_lblSpli2.Location")));
			this.m_lblSpli2.Name = "m_lblSpli2";
			this.m_lblSpli2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_lblSpli2.RightToLeft")));
			this.m_lblSpli2.Size = ((System.Drawing.Size)(resources.GetObject("m_lblSpli2.Size")));
			this.m_lblSpli2.TabIndex = ((int)(resources.GetObject("m_lblSpli2.TabIndex")));
			this.m_lblSpli2.Text = resources.GetString("m_lblSpli2.Text");
			this.m_lblSpli2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_lblSpli2.TextAlign")));
			this.m_lblSpli2.Visible = ((bool)(resources.GetObject("m_lblSpli2.Visible")));
			// 
			// TaskCtrl
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.m_lblSpli2);
			this.Controls.Add(this.m_lblSplit1);
			this.Controls.Add(this.m_chkRunOnly);
			this.Controls.Add(this.m_chkEnabled);
			this.Controls.Add(this.m_btnPass);
			this.Controls.Add(this.m_txtUser);
			this.Controls.Add(this.m_lblRunAs);
			this.Controls.Add(this.m_lblComment);
			this.Controls.Add(this.m_txtComment);
			this.Controls.Add(this.m_lblStart);
			this.Controls.Add(this.m_txtStartPath);
			this.Controls.Add(this.m_btnBrowseLink);
			this.Controls.Add(this.m_txtPath);
			this.Controls.Add(this.m_lblRun);
			this.Controls.Add(this.m_TaskPath);
			this.Controls.Add(this.m_imgTask);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "TaskCtrl";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		private void m_btnBrowseLink_Click(object sender, System.EventArgs e)
		{
			if (DialogResult.OK == m_dlgOpenFile.ShowDialog())
			{
				// The chosen name is wrapped in double quotes, so C:\a b\x.exe becomes "C:\a
				// b\x.exe" and TaskPath returns the quoted form.
				m_txtPath.Text = @"""" + m_dlgOpenFile.FileName + @"""";
				if (OnBrowseOk != null)
					OnBrowseOk();
			}
		}

		private void m_btnPass_Click(object sender, System.EventArgs e)
		{
			// On Cancel the dialog is reset to the last accepted password, so discarded edits do
			// not reappear next time.
			if (DialogResult.OK == m_dlgSetPwd.ShowDialog(this.FindForm()))
				m_strPassword = m_dlgSetPwd.Password;
			else
				m_dlgSetPwd.Password = m_strPassword;
		}

		private void m_txtUser_TextChanged(object sender, System.EventArgs e)
		{
			// Any text, even spaces, enables the button; only an empty box disables it.
			m_btnPass.Enabled = (m_txtUser.Text != string.Empty);
		}
	}
}
