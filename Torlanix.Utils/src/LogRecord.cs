/*
 * Holds one log entry's fields and formats them as one line, with each stack line added below it,
 * indented.
 */
using System;
using System.Text.RegularExpressions;
namespace Torlanix.Utils
{
	public class LogRecord
	{
		/// <summary>
		/// All fields start as empty strings, and the Prefix and Stack setters ignore null, so
		/// ToString can pad and split those two without null checks.
		/// </summary>
		private string m_sErrorName = "";
		private string m_sDescription = "";
		private string m_sStack = "";
		private string m_sPrefix = "";
		private DateTime m_PostDate;
		private int m_iProcessId;

		public string Prefix
		{
			get
			{
				return m_sPrefix;
			}
			set
			{
				if( value != null )
				{
					m_sPrefix = value;
				}
			}
		}

		public string Stack
		{
			get
			{
				return m_sStack;
			}
			set
			{
				if( value != null )
				{
					m_sStack = value;
				}
			}
		}

		public string Description
		{
			get
			{
				return m_sDescription;
			}
			set
			{
				m_sDescription = value;
			}
		}

		public string ErrorName
		{
			get
			{
				return m_sErrorName;
			}
			set
			{
				m_sErrorName = value;
			}
		}

		public DateTime PostDate
		{
			get
			{
				return m_PostDate;
			}
			set
			{
				m_PostDate = value;
			}
		}
		public int ProcessId
		{
			get
			{
				return m_iProcessId;
			}
			set
			{
				m_iProcessId = value;
			}
		}
		public override string ToString()
		{

			string sResult;

			// Fields are joined with " - ", and ErrorName is padded to 30 characters and the
			// prefix to 20 so that the columns line up.
			sResult = this.PostDate.ToString();
			sResult += " - ";
			// The ProcessId value is printed under the label ThreadID.
			sResult += "ThreadID: " + this.ProcessId.ToString();
			sResult += " - ";
			sResult += this.ErrorName.PadRight(30);
			sResult += " - ";
			sResult += this.m_sPrefix.PadRight(20);
			sResult += " - ";
			sResult += this.Description;
			// The stack is split on CRLF, and each non-empty piece goes on a new line after 94
			// spaces; empty pieces, such as one left by a trailing CRLF, are skipped.
			string[] lines=Regex.Split(this.m_sStack,"\r\n");
			foreach(string str in lines)
			{
				if(str!="")
				{
					sResult += "\r\n"+"".PadLeft(94)+str;
				}
			}
			return sResult;
		}
	}
}
