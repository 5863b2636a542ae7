// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Mono's OleDb classes throw "not
// implemented"). Only the members that the Jet data provider and the statistics reports call.
// Compiled as source into each part that uses OleDb, so the compiler prefers these types over
// System.Data's (warning CS0436). The work is handed on to SQLite (Mono.Data.Sqlite): the "Data
// Source" of the connection string is a SQLite file made from the schema scripts shipped with the
// Jet data provider. As Jet does, a StoredProcedure command runs the saved query of that name
// (table SavedQueries; a view or table of that name when there is none), its parameters bound by
// position; integers come back as Int32, and every database error is an OleDbException with E_FAIL.
using System.Collections;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		Integer = 3,
		Date = 7,
		Boolean = 11,
		Guid = 72,
		VarChar = 129
	}

	public sealed class OleDbException : System.Runtime.InteropServices.ExternalException
	{
		internal OleDbException(string message, Exception inner) : base(message, inner)
		{
			HResult = -2147467259;
		}
	}

	public class OleDbConnection
	{
		private string m_ConnectionString;
		private SqliteConnection m_Sqlite;
		private ArrayList m_Readers = new ArrayList();

		public OleDbConnection()
		{
		}

		public OleDbConnection(string connectionString)
		{
			m_ConnectionString = connectionString;
		}

		public string ConnectionString
		{
			get { return m_ConnectionString; }
			set { m_ConnectionString = value; }
		}

		public ConnectionState State
		{
			get { return m_Sqlite == null ? ConnectionState.Closed : ConnectionState.Open; }
		}

		internal SqliteConnection Sqlite
		{
			get { return m_Sqlite; }
		}

		internal ArrayList Readers
		{
			get { return m_Readers; }
		}

		public void Open()
		{
			string file = null;
			foreach (string part in m_ConnectionString.Split(';'))
			{
				string[] pair = part.Split(new char[] { '=' }, 2);
				if (pair.Length == 2 && string.Compare(pair[0].Trim(), "Data Source", true) == 0)
				{
					file = pair[1].Trim();
				}
			}
			if (file == null || !File.Exists(file))
			{
				throw new OleDbException(string.Format("Could not find file '{0}'.", file), null);
			}
			SqliteConnection sqlite = new SqliteConnection("Data Source=" + file + ";BinaryGUID=False;Journal Mode=Wal");
			sqlite.Open();
			using (SqliteCommand pragma = new SqliteCommand("PRAGMA foreign_keys=ON", sqlite))
			{
				pragma.ExecuteNonQuery();
			}
			m_Sqlite = sqlite;
		}

		public void Close()
		{
			if (m_Sqlite == null)
				return;
			foreach (OleDbDataReader reader in m_Readers.ToArray())
			{
				reader.Close();
			}
			m_Sqlite.Close();
			m_Sqlite = null;
		}

		public OleDbTransaction BeginTransaction()
		{
			return new OleDbTransaction(m_Sqlite.BeginTransaction());
		}
	}

	public class OleDbTransaction
	{
		private SqliteTransaction m_Transaction;

		internal OleDbTransaction(SqliteTransaction transaction)
		{
			m_Transaction = transaction;
		}

		public void Commit()
		{
			m_Transaction.Commit();
		}

		public void Rollback()
		{
			m_Transaction.Rollback();
		}
	}

	public class OleDbParameter
	{
		private string m_Name;
		private object m_Value;

		internal OleDbParameter(string name, object value)
		{
			m_Name = name;
			m_Value = value;
		}

		public string ParameterName
		{
			get { return m_Name; }
		}

		public object Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}
	}

	public class OleDbParameterCollection
	{
		private ArrayList m_Items = new ArrayList();

		public OleDbParameter Add(string name, object value)
		{
			OleDbParameter parameter = new OleDbParameter(name, value);
			m_Items.Add(parameter);
			return parameter;
		}

		public OleDbParameter Add(string name, OleDbType type)
		{
			return Add(name, (object)null);
		}

		public void Clear()
		{
			m_Items.Clear();
		}

		public OleDbParameter this[string name]
		{
			get
			{
				foreach (OleDbParameter parameter in m_Items)
				{
					if (string.Compare(parameter.ParameterName, name, true) == 0)
						return parameter;
				}
				throw new IndexOutOfRangeException(name);
			}
		}

		internal ArrayList Items
		{
			get { return m_Items; }
		}
	}

	public class OleDbCommand
	{
		internal const char Nul = '\uF8FF';
		private string m_CommandText;
		private CommandType m_CommandType = CommandType.Text;
		private OleDbConnection m_Connection;
		private OleDbTransaction m_Transaction;
		private OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

		public OleDbCommand()
		{
		}

		public OleDbCommand(string commandText, OleDbConnection connection)
		{
			m_CommandText = commandText;
			m_Connection = connection;
		}

		public string CommandText
		{
			get { return m_CommandText; }
			set { m_CommandText = value; }
		}

		public CommandType CommandType
		{
			get { return m_CommandType; }
			set { m_CommandType = value; }
		}

		public OleDbConnection Connection
		{
			get { return m_Connection; }
			set { m_Connection = value; }
		}

		/// <summary>
		/// SQLite keeps one transaction per connection, so the command runs in it either way.
		/// </summary>
		public OleDbTransaction Transaction
		{
			get { return m_Transaction; }
			set { m_Transaction = value; }
		}

		public OleDbParameterCollection Parameters
		{
			get { return m_Parameters; }
		}

		public OleDbDataReader ExecuteReader()
		{
			SqliteCommand command = CreateCommand();
			try
			{
				return new OleDbDataReader(m_Connection, command);
			}
			catch (SqliteException exception)
			{
				command.Dispose();
				throw new OleDbException(exception.Message, exception);
			}
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = CreateCommand())
			{
				try
				{
					return command.ExecuteNonQuery();
				}
				catch (SqliteException exception)
				{
					throw new OleDbException(exception.Message, exception);
				}
			}
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = CreateCommand())
			{
				try
				{
					return OleDbDataReader.JetValue(command.ExecuteScalar());
				}
				catch (SqliteException exception)
				{
					throw new OleDbException(exception.Message, exception);
				}
			}
		}

		/// <summary>
		/// A saved query uses ?1, ?2 ... for the values in the order they were added. In text,
		/// Jet's {guid X} literal becomes the Guid text SQLite holds.
		/// </summary>
		private SqliteCommand CreateCommand()
		{
			string sql = m_CommandText;
			if (m_CommandType == CommandType.StoredProcedure)
			{
				using (SqliteCommand lookup = new SqliteCommand("SELECT Sql FROM SavedQueries WHERE Name=?1", m_Connection.Sqlite))
				{
					lookup.Parameters.Add(new SqliteParameter("1", m_CommandText));
					object saved = lookup.ExecuteScalar();
					sql = (saved == null) ? "SELECT * FROM [" + m_CommandText + "]" : (string)saved;
				}
			}
			else
			{
				sql = Regex.Replace(sql, @"\{guid\s*\{?([0-9A-Fa-f-]{36})\}?\}",
					delegate(Match match) { return "'" + match.Groups[1].Value.ToLower() + "'"; });
			}
			SqliteCommand command = new SqliteCommand(sql, m_Connection.Sqlite);
			for (int i = 0; i < m_Parameters.Items.Count; i++)
			{
				object value = ((OleDbParameter)m_Parameters.Items[i]).Value;
				if (value == null)
					value = DBNull.Value;
				else if (value is Enum)
					value = Convert.ToInt32(value);
				else if (value is string)
					value = ((string)value).Replace('\0', Nul);
				command.Parameters.Add(new SqliteParameter((i + 1).ToString(), value));
			}
			return command;
		}
	}

	public class OleDbDataReader
	{
		private OleDbConnection m_Connection;
		private SqliteCommand m_Command;
		private SqliteDataReader m_Reader;

		internal OleDbDataReader(OleDbConnection connection, SqliteCommand command)
		{
			m_Reader = command.ExecuteReader();
			m_Connection = connection;
			m_Command = command;
			m_Connection.Readers.Add(this);
		}

		/// <summary>
		/// Jet has no 64-bit integers: SQLite's come back as Int32. Jet keeps a NUL inside text
		/// (cipher text holds some), SQLite's text read through Mono.Data.Sqlite ends at it: it is
		/// stored as the private-use character Nul.
		/// </summary>
		internal static object JetValue(object value)
		{
			if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
				return (int)(long)value;
			if (value is string)
				return ((string)value).Replace(OleDbCommand.Nul, '\0');
			return value == null ? DBNull.Value : value;
		}

		public bool HasRows
		{
			get { return m_Reader.HasRows; }
		}

		public bool IsClosed
		{
			get { return m_Reader.IsClosed; }
		}

		public bool Read()
		{
			return m_Reader.Read();
		}

		public void Close()
		{
			m_Reader.Close();
			m_Command.Dispose();
			m_Connection.Readers.Remove(this);
		}

		public int GetOrdinal(string name)
		{
			for (int i = 0; i < m_Reader.FieldCount; i++)
			{
				if (string.Compare(m_Reader.GetName(i), name, true) == 0)
					return i;
			}
			throw new IndexOutOfRangeException(name);
		}

		public object GetValue(int ordinal)
		{
			return JetValue(m_Reader.GetValue(ordinal));
		}

		public object this[string name]
		{
			get { return GetValue(GetOrdinal(name)); }
		}

		public bool IsDBNull(int ordinal)
		{
			return m_Reader.IsDBNull(ordinal);
		}

		public int GetInt32(int ordinal)
		{
			return Convert.ToInt32(GetValue(ordinal));
		}

		public string GetString(int ordinal)
		{
			return (string)GetValue(ordinal);
		}

		public bool GetBoolean(int ordinal)
		{
			return Convert.ToBoolean(GetValue(ordinal));
		}

		public DateTime GetDateTime(int ordinal)
		{
			return Convert.ToDateTime(GetValue(ordinal));
		}
	}
}
