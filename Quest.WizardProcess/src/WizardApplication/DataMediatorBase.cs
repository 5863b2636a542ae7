namespace Quest.WizardProcess.WizardApplication
{
	using System;
	using System.ComponentModel;
	using System.Runtime.InteropServices;
	using Quest.WizardProcess.Wizard.UI;
	using Quest.WizardProcess.WizardApplication.Windows.UI;

	/// <summary>
	/// Moves the data into the pages and back, and answers the pages' events
	/// </summary>
	[ComVisible(false)]
	public abstract class DataMediatorBase
	{
		/// <summary>
		/// The pages: Welcome, the wizard's pages, Finish
		/// </summary>
		protected DataEditorBase[] m_Editors;

		/// <summary>
		/// The wizard's data
		/// </summary>
		protected DataBase m_Data;

		/// <summary>
		/// The wizard frame
		/// </summary>
		protected IWizardForm m_WizardForm;

		/// <summary>
		/// Runs the validation rules on a page
		/// </summary>
		protected Validator m_Validator;

		/// <summary>
		/// The wizard frame
		/// </summary>
		public IWizardForm WizardForm
		{
			get { return m_WizardForm; }
		}

		/// <summary>
		/// Takes the data from the pages
		/// </summary>
		public abstract void DownloadDataFromEditors();

		/// <summary>
		/// Puts the data into the pages before the wizard is shown
		/// </summary>
		/// <returns>False if the wizard cannot be shown</returns>
		public abstract bool UploadDataToEditors();

		/// <summary>
		/// Gives the mediator its frame, pages, data and validator, and hooks the pages' events
		/// </summary>
		internal void Attach(IWizardForm form, DataEditorBase[] editors, DataBase data, Validator validator)
		{
			m_WizardForm = form;
			m_Editors = editors;
			m_Data = data;
			m_Validator = validator;
			foreach (DataEditorBase editor in editors)
			{
				editor.Selected += new WizardControlEventHandler(EditorSelected);
				editor.Deselecting += new WizardControlEventHandler(EditorDeselecting);
				editor.StateChanged += new WizardControlEventHandler(EditorChanged);
			}
		}

		/// <summary>
		/// Called when a page changed
		/// </summary>
		protected virtual void EditorChanged(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called when a page is left backward
		/// </summary>
		protected virtual void EditorMovePrev(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Called when a page is left forward: runs the validation rules; Cancel keeps the page
		/// </summary>
		protected virtual void EditorMoveNext(object sender, CancelEventArgs e)
		{
			if (m_Validator != null && !m_Validator.Validate((DataEditorBase)sender))
			{
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Called when a page has been shown; Cancel gives the page before back
		/// </summary>
		protected virtual void EditorSelected(object sender, WizardControlEventArgs e)
		{
		}

		private void EditorDeselecting(object sender, WizardControlEventArgs e)
		{
			if (e.Direction == WizardDirection.Forward)
			{
				EditorMoveNext(sender, e);
			}
			else if (e.Direction == WizardDirection.Backward)
			{
				EditorMovePrev(sender, e);
			}
		}
	}
}
