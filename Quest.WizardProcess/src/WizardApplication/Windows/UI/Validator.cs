namespace Quest.WizardProcess.WizardApplication.Windows.UI
{
	using System.Runtime.InteropServices;
	using System.Windows.Forms;
	using Quest.WizardProcess.Wizard.UI;

	/// <summary>
	/// Runs a wizard's validation rules on a page and shows the first failure on the page
	/// </summary>
	[ComVisible(false)]
	public class Validator
	{
		private ValidationRuleBase[] m_Rules;

		/// <summary>
		/// Creates the validator
		/// </summary>
		/// <param name="rules">The rules, in the order they run; may be null</param>
		public Validator(ValidationRuleBase[] rules)
		{
			m_Rules = rules == null ? new ValidationRuleBase[0] : rules;
		}

		/// <summary>
		/// Runs the rules on a page. A page that a jump skips is not validated.
		/// </summary>
		/// <param name="editor">The page</param>
		/// <returns>False if a rule failed: its message is shown on the page</returns>
		public bool Validate(DataEditorBase editor)
		{
			WizardForm form = editor.WizardForm as WizardForm;
			if (form != null && form.Jumping)
			{
				return true;
			}
			foreach (ValidationRuleBase rule in m_Rules)
			{
				ValidationMessage message = rule.GetValidationMessage(editor);
				if (message != null)
				{
					// A rule may leave the wait cursor on.
					Cursor.Current = Cursors.Default;
					if (form != null)
					{
						form.ShowMessage(message);
					}
					return false;
				}
			}
			return true;
		}
	}
}
