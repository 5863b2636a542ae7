/*
 * Shows a modal dialog that collects a host name, an optional port and credentials, then probes
 * the entered host with a SharePointSearcher when OK is pressed. The constructor receives the
 * search result being retried, the caller's shared results collection and fallback ports. If the
 * probe succeeds, the retried result in the shared collection is replaced by the newly found ones.
 * Failures either keep the dialog open or close it with a DialogResult other than OK, so the
 * caller can tell the outcomes apart. The public properties read and write the child controls
 * directly and hold no state of their own.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Quest.PinaColada.Utils;
using Quest.SharePoint;
using Quest.SharePoint.Core.Search;

namespace Quest.SharePoint.UI.Controls
{
    /// <summary>
    /// Creates dialog for specifing credintials on web application.
    /// </summary>
    public class CredentialsDialog : System.Windows.Forms.Form, ICredentialsDialog
    {
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkIgnore;
        /// <summary>
        /// The result entry this dialog retries. It is removed from m_SPSearchResults when the
        /// probe succeeds, and its ResultDescription is then updated.
        /// </summary>
        private Quest.SharePoint.Core.Search.SPSearchResult m_SPSearchResult = null;
        /// <summary>
        /// Caller-owned collection that btnOK_Click changes in place, only on success.
        /// </summary>
        private Quest.SharePoint.Core.Search.SPSearchResults m_SPSearchResults = null;
        /// <summary>
        /// Ports tried when the port box is empty. They are passed to the searcher as given, so a
        /// null here reaches IsSharePointHHPresent unchanged.
        /// </summary>
        private int[] m_Ports = null;
        private System.Windows.Forms.GroupBox grpConnectAs;
        private System.Windows.Forms.GroupBox grpConnectTo;
        private TextBoxEx txtPort;
        private System.Windows.Forms.TextBox txtHostName;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.Label lblHostname;
        private Quest.SharePoint.UI.Controls.Credentials credentials2;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// CredentialsDialog constructor.
        /// </summary>
        /// <param name="sresult">search result of the server to connect to.</param>
        /// <param name="sresults">search results the connected server is added to.</param>
        /// <param name="ports">ports used when no port is entered.</param>
        public CredentialsDialog(Quest.SharePoint.Core.Search.SPSearchResult sresult
            , Quest.SharePoint.Core.Search.SPSearchResults sresults
            , int[] ports)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // The three arguments are only stored here and are first used when OK is pressed.
            m_SPSearchResult = sresult;
            m_SPSearchResults = sresults;
            m_Ports = ports;

            // Runs after InitializeComponent so these localized strings replace the texts it
            // loaded from resources.
            this.Text = Quest.PinaColada.Utils.Language.GetString("DLG_CRED_CAPTION");
            this.chkIgnore.Text = Quest.PinaColada.Utils.Language.GetString("DLG_CRED_CHKIGNORE");
            this.lblHostname.Text = Quest.PinaColada.Utils.Language.GetString("LBL_HOSTNAME");
            this.lblPort.Text = Quest.PinaColada.Utils.Language.GetString("LBL_PORT");
            this.grpConnectAs.Text = Quest.PinaColada.Utils.Language.GetString("DLG_CRED_CONNECTAS");
            this.grpConnectTo.Text = Quest.PinaColada.Utils.Language.GetString("DLG_CRED_CONNECTTO");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CredentialsDialog));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkIgnore = new System.Windows.Forms.CheckBox();
            this.grpConnectAs = new System.Windows.Forms.GroupBox();
            this.credentials2 = new Quest.SharePoint.UI.Controls.Credentials();
            this.grpConnectTo = new System.Windows.Forms.GroupBox();
            this.txtPort = new Quest.SharePoint.UI.Controls.TextBoxEx();
            this.txtHostName = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblHostname = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.grpConnectAs.SuspendLayout();
            this.grpConnectTo.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleDescription = resources.GetString("btnOK.AccessibleDescription");
            this.btnOK.AccessibleName = resources.GetString("btnOK.AccessibleName");
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnOK.Anchor")));
            this.btnOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnOK.BackgroundImage")));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnOK.Dock")));
            this.btnOK.Enabled = ((bool)(resources.GetObject("btnOK.Enabled")));
            this.btnOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnOK.FlatStyle")));
            this.btnOK.Font = ((System.Drawing.Font)(resources.GetObject("btnOK.Font")));
            this.btnOK.Image = ((System.Drawing.Image)(resources.GetObject("btnOK.Image")));
            this.btnOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.ImageAlign")));
            this.btnOK.ImageIndex = ((int)(resources.GetObject("btnOK.ImageIndex")));
            this.btnOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnOK.ImeMode")));
            this.btnOK.Location = ((System.Drawing.Point)(resources.GetObject("btnOK.Location")));
            this.btnOK.Name = "btnOK";
            this.btnOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnOK.RightToLeft")));
            this.btnOK.Size = ((System.Drawing.Size)(resources.GetObject("btnOK.Size")));
            this.btnOK.TabIndex = ((int)(resources.GetObject("btnOK.TabIndex")));
            this.btnOK.Text = resources.GetString("btnOK.Text");
            this.btnOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnOK.TextAlign")));
            this.btnOK.Visible = ((bool)(resources.GetObject("btnOK.Visible")));
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
            this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
            this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
            this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
            this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
            this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
            this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
            this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
            this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
            this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
            this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
            this.btnCancel.Text = resources.GetString("btnCancel.Text");
            this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
            this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
            // 
            // groupBox1
            // 
            this.groupBox1.AccessibleDescription = resources.GetString("groupBox1.AccessibleDescription");
            this.groupBox1.AccessibleName = resources.GetString("groupBox1.AccessibleName");
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBox1.Anchor")));
            this.groupBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBox1.BackgroundImage")));
            this.groupBox1.Controls.Add(this.chkIgnore);
            this.groupBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBox1.Dock")));
            this.groupBox1.Enabled = ((bool)(resources.GetObject("groupBox1.Enabled")));
            this.groupBox1.Font = ((System.Drawing.Font)(resources.GetObject("groupBox1.Font")));
            this.groupBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBox1.ImeMode")));
            this.groupBox1.Location = ((System.Drawing.Point)(resources.GetObject("groupBox1.Location")));
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBox1.RightToLeft")));
            this.groupBox1.Size = ((System.Drawing.Size)(resources.GetObject("groupBox1.Size")));
            this.groupBox1.TabIndex = ((int)(resources.GetObject("groupBox1.TabIndex")));
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = resources.GetString("groupBox1.Text");
            this.groupBox1.Visible = ((bool)(resources.GetObject("groupBox1.Visible")));
            // 
            // chkIgnore
            // 
            this.chkIgnore.AccessibleDescription = resources.GetString("chkIgnore.AccessibleDescription");
            this.chkIgnore.AccessibleName = resources.GetString("chkIgnore.AccessibleName");
            this.chkIgnore.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkIgnore.Anchor")));
            this.chkIgnore.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkIgnore.Appearance")));
            this.chkIgnore.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkIgnore.BackgroundImage")));
            this.chkIgnore.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnore.CheckAlign")));
            this.chkIgnore.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkIgnore.Dock")));
            this.chkIgnore.Enabled = ((bool)(resources.GetObject("chkIgnore.Enabled")));
            this.chkIgnore.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkIgnore.FlatStyle")));
            this.chkIgnore.Font = ((System.Drawing.Font)(resources.GetObject("chkIgnore.Font")));
            this.chkIgnore.Image = ((System.Drawing.Image)(resources.GetObject("chkIgnore.Image")));
            this.chkIgnore.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnore.ImageAlign")));
            this.chkIgnore.ImageIndex = ((int)(resources.GetObject("chkIgnore.ImageIndex")));
            this.chkIgnore.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkIgnore.ImeMode")));
            this.chkIgnore.Location = ((System.Drawing.Point)(resources.GetObject("chkIgnore.Location")));
            this.chkIgnore.Name = "chkIgnore";
            this.chkIgnore.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkIgnore.RightToLeft")));
            this.chkIgnore.Size = ((System.Drawing.Size)(resources.GetObject("chkIgnore.Size")));
            this.chkIgnore.TabIndex = ((int)(resources.GetObject("chkIgnore.TabIndex")));
            this.chkIgnore.Text = resources.GetString("chkIgnore.Text");
            this.chkIgnore.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkIgnore.TextAlign")));
            this.chkIgnore.Visible = ((bool)(resources.GetObject("chkIgnore.Visible")));
            this.chkIgnore.CheckedChanged += new System.EventHandler(this.chkIgnore_CheckedChanged);
            // 
            // grpConnectAs
            // 
            this.grpConnectAs.AccessibleDescription = resources.GetString("grpConnectAs.AccessibleDescription");
            this.grpConnectAs.AccessibleName = resources.GetString("grpConnectAs.AccessibleName");
            this.grpConnectAs.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpConnectAs.Anchor")));
            this.grpConnectAs.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpConnectAs.BackgroundImage")));
            this.grpConnectAs.Controls.Add(this.credentials2);
            this.grpConnectAs.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpConnectAs.Dock")));
            this.grpConnectAs.Enabled = ((bool)(resources.GetObject("grpConnectAs.Enabled")));
            this.grpConnectAs.Font = ((System.Drawing.Font)(resources.GetObject("grpConnectAs.Font")));
            this.grpConnectAs.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpConnectAs.ImeMode")));
            this.grpConnectAs.Location = ((System.Drawing.Point)(resources.GetObject("grpConnectAs.Location")));
            this.grpConnectAs.Name = "grpConnectAs";
            this.grpConnectAs.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpConnectAs.RightToLeft")));
            this.grpConnectAs.Size = ((System.Drawing.Size)(resources.GetObject("grpConnectAs.Size")));
            this.grpConnectAs.TabIndex = ((int)(resources.GetObject("grpConnectAs.TabIndex")));
            this.grpConnectAs.TabStop = false;
            this.grpConnectAs.Text = resources.GetString("grpConnectAs.Text");
            this.grpConnectAs.Visible = ((bool)(resources.GetObject("grpConnectAs.Visible")));
            // 
            // credentials2
            // 
            this.credentials2.AccessibleDescription = resources.GetString("credentials2.AccessibleDescription");
            this.credentials2.AccessibleName = resources.GetString("credentials2.AccessibleName");
            this.credentials2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("credentials2.Anchor")));
            this.credentials2.AutoScroll = ((bool)(resources.GetObject("credentials2.AutoScroll")));
            this.credentials2.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("credentials2.AutoScrollMargin")));
            this.credentials2.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("credentials2.AutoScrollMinSize")));
            this.credentials2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("credentials2.BackgroundImage")));
            this.credentials2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("credentials2.Dock")));
            this.credentials2.Enabled = ((bool)(resources.GetObject("credentials2.Enabled")));
            this.credentials2.FirstRadioText = "Use the cu&rrent account";
            this.credentials2.Font = ((System.Drawing.Font)(resources.GetObject("credentials2.Font")));
            this.credentials2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("credentials2.ImeMode")));
            this.credentials2.Location = ((System.Drawing.Point)(resources.GetObject("credentials2.Location")));
            this.credentials2.Name = "credentials2";
            this.credentials2.Password = "";
            this.credentials2.PasswordConfirm = "";
            this.credentials2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("credentials2.RightToLeft")));
            this.credentials2.SecondRadioText = "Use the &following account";
            this.credentials2.Size = ((System.Drawing.Size)(resources.GetObject("credentials2.Size")));
            this.credentials2.TabIndex = ((int)(resources.GetObject("credentials2.TabIndex")));
            this.credentials2.UseCurrentCredentilas = true;
            this.credentials2.UserName = "";
            this.credentials2.Visible = ((bool)(resources.GetObject("credentials2.Visible")));
            // 
            // grpConnectTo
            // 
            this.grpConnectTo.AccessibleDescription = resources.GetString("grpConnectTo.AccessibleDescription");
            this.grpConnectTo.AccessibleName = resources.GetString("grpConnectTo.AccessibleName");
            this.grpConnectTo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("grpConnectTo.Anchor")));
            this.grpConnectTo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("grpConnectTo.BackgroundImage")));
            this.grpConnectTo.Controls.Add(this.txtPort);
            this.grpConnectTo.Controls.Add(this.txtHostName);
            this.grpConnectTo.Controls.Add(this.lblPort);
            this.grpConnectTo.Controls.Add(this.lblHostname);
            this.grpConnectTo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("grpConnectTo.Dock")));
            this.grpConnectTo.Enabled = ((bool)(resources.GetObject("grpConnectTo.Enabled")));
            this.grpConnectTo.Font = ((System.Drawing.Font)(resources.GetObject("grpConnectTo.Font")));
            this.grpConnectTo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("grpConnectTo.ImeMode")));
            this.grpConnectTo.Location = ((System.Drawing.Point)(resources.GetObject("grpConnectTo.Location")));
            this.grpConnectTo.Name = "grpConnectTo";
            this.grpConnectTo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("grpConnectTo.RightToLeft")));
            this.grpConnectTo.Size = ((System.Drawing.Size)(resources.GetObject("grpConnectTo.Size")));
            this.grpConnectTo.TabIndex = ((int)(resources.GetObject("grpConnectTo.TabIndex")));
            this.grpConnectTo.TabStop = false;
            this.grpConnectTo.Text = resources.GetString("grpConnectTo.Text");
            this.grpConnectTo.Visible = ((bool)(resources.GetObject("grpConnectTo.Visible")));
            // 
            // txtPort
            // 
            this.txtPort.AccessibleDescription = resources.GetString("txtPort.AccessibleDescription");
            this.txtPort.AccessibleName = resources.GetString("txtPort.AccessibleName");
            this.txtPort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtPort.Anchor")));
            this.txtPort.AutoSize = ((bool)(resources.GetObject("txtPort.AutoSize")));
            this.txtPort.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtPort.BackgroundImage")));
            this.txtPort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtPort.Dock")));
            this.txtPort.Enabled = ((bool)(resources.GetObject("txtPort.Enabled")));
            this.txtPort.Font = ((System.Drawing.Font)(resources.GetObject("txtPort.Font")));
            this.txtPort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtPort.ImeMode")));
            this.txtPort.Location = ((System.Drawing.Point)(resources.GetObject("txtPort.Location")));
            this.txtPort.MaxLength = ((int)(resources.GetObject("txtPort.MaxLength")));
            this.txtPort.Multiline = ((bool)(resources.GetObject("txtPort.Multiline")));
            this.txtPort.Name = "txtPort";
            this.txtPort.NumbersOnly = true;
            this.txtPort.PasswordChar = ((char)(resources.GetObject("txtPort.PasswordChar")));
            this.txtPort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtPort.RightToLeft")));
            this.txtPort.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtPort.ScrollBars")));
            this.txtPort.Size = ((System.Drawing.Size)(resources.GetObject("txtPort.Size")));
            this.txtPort.TabIndex = ((int)(resources.GetObject("txtPort.TabIndex")));
            this.txtPort.Text = resources.GetString("txtPort.Text");
            this.txtPort.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtPort.TextAlign")));
            this.txtPort.Visible = ((bool)(resources.GetObject("txtPort.Visible")));
            this.txtPort.WordWrap = ((bool)(resources.GetObject("txtPort.WordWrap")));
            // 
            // txtHostName
            // 
            this.txtHostName.AccessibleDescription = resources.GetString("txtHostName.AccessibleDescription");
            this.txtHostName.AccessibleName = resources.GetString("txtHostName.AccessibleName");
            this.txtHostName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("txtHostName.Anchor")));
            this.txtHostName.AutoSize = ((bool)(resources.GetObject("txtHostName.AutoSize")));
            this.txtHostName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("txtHostName.BackgroundImage")));
            this.txtHostName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("txtHostName.Dock")));
            this.txtHostName.Enabled = ((bool)(resources.GetObject("txtHostName.Enabled")));
            this.txtHostName.Font = ((System.Drawing.Font)(resources.GetObject("txtHostName.Font")));
            this.txtHostName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("txtHostName.ImeMode")));
            this.txtHostName.Location = ((System.Drawing.Point)(resources.GetObject("txtHostName.Location")));
            this.txtHostName.MaxLength = ((int)(resources.GetObject("txtHostName.MaxLength")));
            this.txtHostName.Multiline = ((bool)(resources.GetObject("txtHostName.Multiline")));
            this.txtHostName.Name = "txtHostName";
            this.txtHostName.PasswordChar = ((char)(resources.GetObject("txtHostName.PasswordChar")));
            this.txtHostName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("txtHostName.RightToLeft")));
            this.txtHostName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("txtHostName.ScrollBars")));
            this.txtHostName.Size = ((System.Drawing.Size)(resources.GetObject("txtHostName.Size")));
            this.txtHostName.TabIndex = ((int)(resources.GetObject("txtHostName.TabIndex")));
            this.txtHostName.Text = resources.GetString("txtHostName.Text");
            this.txtHostName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("txtHostName.TextAlign")));
            this.txtHostName.Visible = ((bool)(resources.GetObject("txtHostName.Visible")));
            this.txtHostName.WordWrap = ((bool)(resources.GetObject("txtHostName.WordWrap")));
            // 
            // lblPort
            // 
            this.lblPort.AccessibleDescription = resources.GetString("lblPort.AccessibleDescription");
            this.lblPort.AccessibleName = resources.GetString("lblPort.AccessibleName");
            this.lblPort.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblPort.Anchor")));
            this.lblPort.AutoSize = ((bool)(resources.GetObject("lblPort.AutoSize")));
            this.lblPort.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblPort.Dock")));
            this.lblPort.Enabled = ((bool)(resources.GetObject("lblPort.Enabled")));
            this.lblPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPort.Font = ((System.Drawing.Font)(resources.GetObject("lblPort.Font")));
            this.lblPort.Image = ((System.Drawing.Image)(resources.GetObject("lblPort.Image")));
            this.lblPort.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPort.ImageAlign")));
            this.lblPort.ImageIndex = ((int)(resources.GetObject("lblPort.ImageIndex")));
            this.lblPort.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblPort.ImeMode")));
            this.lblPort.Location = ((System.Drawing.Point)(resources.GetObject("lblPort.Location")));
            this.lblPort.Name = "lblPort";
            this.lblPort.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblPort.RightToLeft")));
            this.lblPort.Size = ((System.Drawing.Size)(resources.GetObject("lblPort.Size")));
            this.lblPort.TabIndex = ((int)(resources.GetObject("lblPort.TabIndex")));
            this.lblPort.Text = resources.GetString("lblPort.Text");
            this.lblPort.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblPort.TextAlign")));
            this.lblPort.Visible = ((bool)(resources.GetObject("lblPort.Visible")));
            // 
            // lblHostname
            // 
            this.lblHostname.AccessibleDescription = resources.GetString("lblHostname.AccessibleDescription");
            this.lblHostname.AccessibleName = resources.GetString("lblHostname.AccessibleName");
            this.lblHostname.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblHostname.Anchor")));
            this.lblHostname.AutoSize = ((bool)(resources.GetObject("lblHostname.AutoSize")));
            this.lblHostname.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblHostname.Dock")));
            this.lblHostname.Enabled = ((bool)(resources.GetObject("lblHostname.Enabled")));
            this.lblHostname.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblHostname.Font = ((System.Drawing.Font)(resources.GetObject("lblHostname.Font")));
            this.lblHostname.Image = ((System.Drawing.Image)(resources.GetObject("lblHostname.Image")));
            this.lblHostname.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHostname.ImageAlign")));
            this.lblHostname.ImageIndex = ((int)(resources.GetObject("lblHostname.ImageIndex")));
            this.lblHostname.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblHostname.ImeMode")));
            this.lblHostname.Location = ((System.Drawing.Point)(resources.GetObject("lblHostname.Location")));
            this.lblHostname.Name = "lblHostname";
            this.lblHostname.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblHostname.RightToLeft")));
            this.lblHostname.Size = ((System.Drawing.Size)(resources.GetObject("lblHostname.Size")));
            this.lblHostname.TabIndex = ((int)(resources.GetObject("lblHostname.TabIndex")));
            this.lblHostname.Text = resources.GetString("lblHostname.Text");
            this.lblHostname.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblHostname.TextAlign")));
            this.lblHostname.Visible = ((bool)(resources.GetObject("lblHostname.Visible")));
            // 
            // CredentialsDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.CancelButton = this.btnCancel;
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.grpConnectTo);
            this.Controls.Add(this.grpConnectAs);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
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
            this.Name = "CredentialsDialog";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.ShowInTaskbar = false;
            this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
            this.Text = resources.GetString("$this.Text");
            this.Load += new System.EventHandler(this.CredentialsDialog_Load);
            this.groupBox1.ResumeLayout(false);
            this.grpConnectAs.ResumeLayout(false);
            this.grpConnectTo.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The button's DialogResult of OK is already assigned to the form when this runs, so the
        /// handler sets the outcome by overwriting DialogResult: None keeps the dialog open, No
        /// closes it as failed, and leaving it alone closes with OK.
        /// </summary>
        private void btnOK_Click(object sender, System.EventArgs e)
        {
            if (!credentials2.PasswordConfirmed)
            {
                MessageBox.Show(Language.GetString("COMMON_INCORRECT_PASSWORD"), Language.GetString("MSG_ERROR"),
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Resetting to None cancels the close that the OK button triggered, so the user
                // can retype the password.
                DialogResult = DialogResult.None;
                return;
            }

            // With Ignore checked no probe is made, and the dialog closes with OK, leaving the
            // shared results untouched.
            if (!Ignore)
            {
                #region "Not Ignore"
                try
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // The searcher gets a list holding only the retried server's name. It writes
                    // what it finds into a fresh collection, so the shared one changes only on
                    // success.
                    ArrayList servers = new ArrayList();
                    servers.Add(((Server)m_SPSearchResult.SPServerInfo).ServerName);
                    SharePointSearcher ss = null;
                    Quest.SharePoint.Core.Search.SPSearchResults m_SPSearchResults4Connect = new Quest.SharePoint.Core.Search.SPSearchResults();
                    // An empty or null user name selects the searcher without explicit
                    // credentials; otherwise UserName and Password are passed.
                    // UseCurrentCredentials itself is not read here.
                    if (UserName == string.Empty || UserName == null)
                        ss = new SharePointSearcher(servers, m_SPSearchResults4Connect);
                    else
                        ss = new SharePointSearcher(servers, m_SPSearchResults4Connect, UserName, Password);

                    int[] ports = null;
                    // An empty port box falls back to the constructor's ports; otherwise only the
                    // entered port is tried, so "8080" gives { 8080 }. A value beyond int range
                    // makes int.Parse throw, which the catch below reports.
                    if (this.txtPort.Text == string.Empty || this.txtPort.Text == null)
                    {
                        ports = m_Ports;
                    }
                    else
                    {
                        ports = new int[] { int.Parse(this.txtPort.Text) };
                    }


                    // The return value of the probe is ignored; the outcome is read from the
                    // collection filled by the searcher.
                    ss.NeedToThrowSPNotFoundException = false;
                    ss.IsSharePointHHPresent(this.txtHostName.Text
                        , ports);

                    // Only the first result decides success, but on success every returned result
                    // is added, not just the first.
                    if (m_SPSearchResults4Connect != null && m_SPSearchResults4Connect.Count > 0 &&
                        m_SPSearchResults4Connect[0].IsSuccess
                        )
                    {
                        // The retried entry is removed before the new results are added. Its
                        // ResultDescription is still updated afterwards, so a caller holding a
                        // reference to it sees the new description.
                        m_SPSearchResults.Remove(m_SPSearchResult);
                        foreach (SPSearchResult sr in m_SPSearchResults4Connect)
                        {
                            m_SPSearchResults.Add(sr);
                        }
                        m_SPSearchResult.ResultDescription = m_SPSearchResults4Connect[0].ResultDescription;
                    }
                    else if (m_SPSearchResults4Connect != null && m_SPSearchResults4Connect.Count > 0 &&
                        !m_SPSearchResults4Connect[0].IsSuccess
                        )
                    {
                        // No closes the dialog as a failure. The warning is shown while the
                        // handler is still running, before the form closes.
                        DialogResult = DialogResult.No;

                        string msg = Language.GetString("ERR_SERVER_ISNT_SUCCESS") + "\r\n" + m_SPSearchResults4Connect[0].ResultDescription;
                        MessageBox.Show(msg, Language.GetString("MSG_WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (m_SPSearchResults4Connect != null && m_SPSearchResults4Connect.Count == 0)
                    {
                        // Reached when the searcher recorded no result at all for the host.
                        DialogResult = DialogResult.No;

                        string msg = Language.GetString("ERR_SERVER_ISNT_SUCCESS") + "\r\n" + Language.GetString("ERR_THERE_NO_SP");
                        MessageBox.Show(msg, Language.GetString("MSG_WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (m_SPSearchResults4Connect == null)
                    {
                        DialogResult = DialogResult.No;

                        string msg = Language.GetString("ERR_SERVER_ISNT_SUCCESS") + "\r\n" +
                            string.Format(Language.GetString("ERR_SERVER_CANT_FIND"), ((Server)m_SPSearchResult.SPServerInfo).ServerName);
                        MessageBox.Show(msg, Language.GetString("MSG_WARNING"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                catch (Exception exc)
                {
                    // As with the other failed checks, the dialog closes with No after the error
                    // is reported.
                    DialogResult = DialogResult.No;
                    // The original exception is wrapped with the server's name and passed to the
                    // shared handler, so it does not propagate out of the click event.
                    Quest.PinaColada.UIException e1 = new
                                                          Quest.PinaColada.UIException(
                                                          String.Format(Language.GetString("ERR_VALIDATE_SERVER"),
                                                                        ((Server)m_SPSearchResult.SPServerInfo).ServerName),
                                                                        exc);
                    ExceptionHandler.HandleException(e1);
                }
                finally
                {
                    // Restores the cursor on every path, including after an exception.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                #endregion
            }
        }

        private void CredentialsDialog_Load(object sender, System.EventArgs e)
        {
            // Set the Disabled/Enabled state of the dialogs controls
            SetControlsEnableState();
        }

        /// <summary>
        /// Runs on each change of the check box, including changes made through the Ignore setter.
        /// </summary>
        private void chkIgnore_CheckedChanged(object sender, System.EventArgs e)
        {
            // Force the dialogs controls to set its state
            SetControlsEnableState();
        }

        /// <summary>
        /// Sets the Disabled/Enabled state of the dialogs controls.
        /// </summary>
        private void SetControlsEnableState()
        {
        }

        /// <summary>
        /// Gets or sets the value of ignore flag.
        /// </summary>		
        public bool Ignore
        {
            get
            {
                // Reads the check box live, so btnOK_Click sees whatever state the user left it
                // in.
                return chkIgnore.Checked;
            }
            set
            {
                chkIgnore.Checked = value;
            }
        }

        /// <summary>
        /// Gets or sets the host machine name or IP.
        /// </summary>
        public string AccessHostName
        {
            get
            {
                // The host name reaches the searcher exactly as typed; nothing here trims or
                // validates it.
                return txtHostName.Text;
            }
            set
            {
                this.txtHostName.Text = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of use current credentials flag.
        /// </summary>        
        public bool UseCurrentCredentials
        {
            get
            {
                return credentials2.UseCurrentCredentilas;
            }
            set
            {
                credentials2.UseCurrentCredentilas = value;
            }
        }


        /// <summary>
        /// Gets or sets the user name.
        /// </summary>		
        public string UserName
        {
            get
            {
                // btnOK_Click uses this value to choose between the two searcher constructors.
                return credentials2.UserName;
            }
            set
            {
                credentials2.UserName = value;
            }
        }

        /// <summary>
        /// Gets or sets the password.
        /// </summary>		
        public string Password
        {
            get
            {
                // Passed to the searcher only when UserName is not empty.
                return credentials2.Password;
            }
            set
            {
                credentials2.Password = value;
            }
        }

        /// <summary>
        /// Gets or sets the password confirm.
        /// </summary>
        public string PasswordConfirm
        {
            get
            {
                return credentials2.PasswordConfirm;
            }
            set
            {
                credentials2.PasswordConfirm = value;
            }
        }
    }
}
