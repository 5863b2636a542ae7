/*
 * Runs a SQL script against a database only when the database still needs it. The constructor
 * reads the script at once and splits it into batches on lines holding only GO. It also strips dbo
 * schema prefixes and doubles the quotes so each batch fits inside an N'...' literal. Create runs
 * the first batch as a probe. If the probe returns no rows, Create runs every batch, the probe
 * included, in one transaction.
 */
using System;
using System.Collections;
using System.IO;
using System.Data.SqlClient;
using System.Text;
using System.Text.RegularExpressions;

namespace Quest.PinaColada.Utils
{
	public class DBCreator
	{
		private string m_QueryFileName;
		private string m_ConnectionString;
		private ArrayList m_Querys;

		public DBCreator(string queryFileName, string connectionString)
		{
			m_QueryFileName = queryFileName;
			m_ConnectionString = connectionString;
			m_Querys = GetSqriptQuerys(queryFileName);
		}

		public void Create()
		{
			// The script's first batch must be a query whose rows show that the objects already
			// exist; any row skips the whole script.
			if (CreatingNeeded(((string)m_Querys[0])))
			{
				using (SqlConnection connection = new SqlConnection(m_ConnectionString))
				{
					connection.Open();

					SqlTransaction trans = connection.BeginTransaction();

					try
					{
						foreach (string query in m_Querys)
						{
							// Each batch goes through sp_executesql so it runs as its own batch
							// inside the shared transaction. The first failure rolls back every
							// earlier batch and rethrows.
							using (SqlCommand command = new SqlCommand(String.Format("sp_executesql N'{0}'", query), connection, trans))
							{
								command.ExecuteNonQuery();
							}
						}
					}
					catch (Exception)
					{                        
						trans.Rollback();    

						throw;
					}

					trans.Commit();
				}
			}
		}


		private ArrayList GetSqriptQuerys(string queryFileName)
		{
			ArrayList result = new ArrayList();

			using (StreamReader reader = new StreamReader(queryFileName))
			{
				StringBuilder builder = new StringBuilder();

				while (reader.Peek() > 0)
				{
					string curString = reader.ReadLine();

					// A line that trims to "GO", in any case, ends a batch and is not itself sent.
					// Two GO lines in a row add an empty batch.
					if (String.Compare(curString.Trim(),
						"GO", true) != 0)
					{
						// Removes "dbo." and "[dbo]." in any case, so "CREATE TABLE [dbo].T"
						// becomes "CREATE TABLE T" and the object is created in the connection's
						// default schema.
						Regex regexDboSchema = new Regex(@"(\[)?dbo(\])?\.", 
							RegexOptions.IgnoreCase);
						curString = regexDboSchema.Replace(curString, String.Empty);
						// Quotes are doubled and N prefixes are kept, e.g. N'a' becomes
						// N''a''.
						curString = curString.Replace(@"'", @"''");
						builder.AppendFormat("{0}\r\n", curString);
					}
					else
					{
						result.Add(builder.ToString());
						builder.Remove(0, builder.Length);
					}
				}

				// The text after the last GO becomes the final batch; a script ending in GO adds
				// nothing more.
				if(builder.Length != 0)
				{
					result.Add(builder.ToString());
				}
			}

			return result;
		}


		/// <summary>
		/// Runs the batch on its own connection, outside the creating transaction. No rows means
		/// creation is needed.
		/// </summary>
		private bool CreatingNeeded(string commandText)
		{
			bool bRetVal = false;

			using (SqlConnection connection = new SqlConnection(m_ConnectionString))
			{
				connection.Open();
                
				using (SqlCommand cmd = new SqlCommand(String.Format("sp_executesql N'{0}'", commandText), connection))
				{
					SqlDataReader  dr = cmd.ExecuteReader();
					bRetVal = !dr.HasRows;
				}
			}

			return bRetVal;
		}
	}
}
