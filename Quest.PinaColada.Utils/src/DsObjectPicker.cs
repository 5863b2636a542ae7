using System;
using System.Collections;
using System.DirectoryServices;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.PinaColada.Utils
{
	/// <summary>
	/// Object types the picker looks for.
	/// </summary>
	[Flags]
	public enum UplevelFilter : int
	{
		User = 0x0002,
		Computer = 0x0800
	}

	/// <summary>
	/// Where the picker looks the names up: the domain the machine is in, or the global catalog
	/// (the whole forest).
	/// </summary>
	[Flags]
	public enum ScopeType : int
	{
		UPLEVEL_JOINED_DOMAIN = 0x0004,
		GLOBAL_CATALOG = 0x0010
	}

	/// <summary>
	/// Picks users or computers from the directory: the user types their names, separated by
	/// semicolons. In NtFormat the names are returned as typed; in the other formats InvodeDialog
	/// looks each up in the directory, and a name it does not hold makes it throw.
	/// </summary>
	public class DsObjectPicker : IDisposable
	{
		private ReturnFormat m_ReturnFormat = ReturnFormat.NtFormat;
		private UplevelFilter m_UplevelFilter = UplevelFilter.Computer;
		private Options m_Options = Options.DSOP_FLAG_MULTISELECT;
		private ScopeType m_ScopeType = ScopeType.UPLEVEL_JOINED_DOMAIN;
		private string[] m_ReturnValues = null;

		public ReturnFormat ReturnFormat
		{
			get { return m_ReturnFormat; }
			set { m_ReturnFormat = value; }
		}

		public UplevelFilter UplevelFilter
		{
			get { return m_UplevelFilter; }
			set { m_UplevelFilter = value; }
		}

		public Options Options
		{
			get { return m_Options; }
			set { m_Options = value; }
		}

		public ScopeType ScopeType
		{
			get { return m_ScopeType; }
			set { m_ScopeType = value; }
		}

		public string[] ReturnValues
		{
			get { return m_ReturnValues; }
		}

		/// <summary>
		/// False when the user cancels or picks nothing.
		/// </summary>
		public bool InvodeDialog(IntPtr hwndParent)
		{
			string[] names = AskNames(hwndParent);
			if (names == null || names.Length == 0)
			{
				return false;
			}
			ArrayList values = new ArrayList();
			foreach (string name in names)
			{
				values.Add(m_ReturnFormat == ReturnFormat.NtFormat ? name : Find(name));
			}
			m_ReturnValues = (string[])values.ToArray(typeof(string));
			return true;
		}

		private string[] AskNames(IntPtr hwndParent)
		{
			using (Form form = new Form())
			{
				TextBox names = new TextBox();
				Button ok = new Button();
				Button cancel = new Button();
				form.Text = (m_UplevelFilter & UplevelFilter.User) != 0 ? "Select User" : "Select Computers";
				form.FormBorderStyle = FormBorderStyle.FixedDialog;
				form.ClientSize = new Size(360, 70);
				names.SetBounds(10, 10, 340, 20);
				ok.SetBounds(194, 40, 75, 23);
				ok.Text = "OK";
				ok.DialogResult = DialogResult.OK;
				cancel.SetBounds(275, 40, 75, 23);
				cancel.Text = "Cancel";
				cancel.DialogResult = DialogResult.Cancel;
				form.Controls.AddRange(new Control[] { names, ok, cancel });
				form.AcceptButton = ok;
				form.CancelButton = cancel;
				if (form.ShowDialog(Control.FromHandle(hwndParent)) != DialogResult.OK)
				{
					return null;
				}
				ArrayList list = new ArrayList();
				foreach (string name in names.Text.Split(';'))
				{
					if (name.Trim().Length > 0)
					{
						list.Add(name.Trim());
					}
				}
				if ((m_Options & Options.DSOP_FLAG_MULTISELECT) == 0 && list.Count > 1)
				{
					list.RemoveRange(1, list.Count - 1);
				}
				return (string[])list.ToArray(typeof(string));
			}
		}

		/// <summary>
		/// The object's path, or its userPrincipalName in the UPN format.
		/// </summary>
		private string Find(string name)
		{
			string root = (m_ScopeType & ScopeType.GLOBAL_CATALOG) != 0 ? "GC:" : "LDAP:";
			string category = (m_UplevelFilter & UplevelFilter.User) != 0 ? "person" : "computer";
			using (DirectorySearcher searcher = new DirectorySearcher(new DirectoryEntry(root)))
			{
				searcher.Filter = String.Format("(&(objectCategory={0})(|(sAMAccountName={1})(sAMAccountName={1}$)(cn={1})(userPrincipalName={1})))", category, name);
				SearchResult result = searcher.FindOne();
				if (result == null)
				{
					throw new ArgumentException(name);
				}
				if (m_ReturnFormat == ReturnFormat.UPN)
				{
					return (string)result.Properties["userPrincipalName"][0];
				}
				return result.Path;
			}
		}

		public void Dispose()
		{
		}
	}
}
