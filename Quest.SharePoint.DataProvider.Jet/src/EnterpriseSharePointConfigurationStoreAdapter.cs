/*
 * Reads and changes SharePoint server records through OLE DB stored procedures, using the
 * m_Connection and m_Logger members inherited from DataProviderConfigurationStoreBase. Each method
 * opens the shared connection, runs its procedures and closes the connection in a finally block.
 * Calls on one instance must therefore not overlap, and the connection has to be closed when a
 * method starts. Writes that take several steps share one transaction, which is rolled back before
 * the exception is rethrown. Data-server passwords are decrypted on read and encrypted on write
 * through CryptoWrapper.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Runtime.InteropServices;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Management;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada;

namespace Quest.SharePoint.DataProvider.Jet
{
    public class EnterpriseSharePointConfigurationStoreAdapter :
    DataProviderConfigurationStoreBase,
    IEnterpriseSharePointConfigurationStore
    {
        public EnterpriseSharePointConfigurationStoreAdapter()
        {
        }

        /// <summary>
        /// id must be a GUID string; otherwise new Guid throws FormatException inside the try, and
        /// the exception is logged and rethrown. Each row becomes an SPServerInfo filled by
        /// FillServerObjectFromDataReader and then given a port, a URL and an optional alias. A
        /// result with no rows gives an empty Servers, not null.
        /// </summary>
        public Servers LoadFrontEndServersById(string id)
        {
            Servers servers = new Servers();
            OleDbDataReader reader = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetFrontEndServers", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Guid", new Guid(id));
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        SPServerInfo server = new SPServerInfo();
                        FillServerObjectFromDataReader(server, reader);
                        server.Port = reader.GetInt32(reader.GetOrdinal(SERVER_I_PORT));
                        server.Url = string.Format("{0}{1}:{2}", (server.Port != 443 ? "http://" : "https://"), server.ServerName, server.Port);
                        // A null alias column leaves Alias at whatever value the new SPServerInfo
                        // holds.
                        if (!reader.IsDBNull(reader.GetOrdinal(E_SP_VS_ALIAS)))
                            server.Alias = reader.GetString(reader.GetOrdinal(E_SP_VS_ALIAS));
                        servers.Add(server);
                    }
                }
                // On success the reader is closed here, and on failure in the catch block. The
                // finally block closes only the connection.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                m_Logger.LogError(ex, SeverityEnum.Exception, true);
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return servers;
        }

        public Servers LoadAllServers()
        {
            return LoadAvailableSPServers();
        }   

        /// <summary>
        /// Logs and rethrows any failure, as the other loaders in this class do.
        /// </summary>
        public int GetVirtualServersCount()
        {
            int count = 0;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetVirtualServersCount", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                // The type id is GetServerType with an empty migration type and false, converted
                // to an integer. DeleteServer passes the same value, so the count and the delete
                // work on the same server type.
                command.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(string.Empty, false)));

                // ExecuteScalar returns object, and this unboxing cast succeeds only when the
                // procedure yields an Int32.
                count = (int)command.ExecuteScalar();
            }
            catch (Exception ex)
            {
                m_Logger.LogError(ex, SeverityEnum.Exception, true);
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return count;
        }

        /// <summary>
        /// Deletes by name, type and domain rather than by id. On failure the transaction is rolled
        /// back and the exception is rethrown without logging, unlike in the loaders.
        /// </summary>
        public void DeleteServer(IServer server)
        {
            OleDbTransaction transaction = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgDeleteServerFromDB", m_Connection);
                command.CommandType = CommandType.StoredProcedure;

                // OLE DB requires a command to carry the connection's pending transaction, so it
                // is attached before ExecuteNonQuery.
                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;

                command.Parameters.Add("@Name", server.ServerName);
                command.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(string.Empty, false)));
                command.Parameters.Add("@Domain", server.Domain);
                
                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch(Exception ex)
            {
                if(transaction != null)
                    transaction.Rollback();
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        /// <summary>
        /// Removes the server instance found by the virtual server's GUID. If no instances remain
        /// on its physical server, that server is removed too, in the same transaction. When the
        /// GUID matches no row, nothing is deleted and no error is raised.
        /// </summary>
        public void DeleteVirtualServer(IServer server)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader reader = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetPhisicalServerIdByVSGuid";
                command.Parameters.Add("@VirtualServerID", OleDbType.Guid);
                command.Parameters["@VirtualServerID"].Value = new Guid(server.ID);
                reader = command.ExecuteReader();

                // This lookup runs before the transaction begins, so it is not part of it.
                if (reader.HasRows && reader.Read())
                {
                    int serverId = reader.GetInt32(reader.GetOrdinal("ServerId"));
                    int serverInstanceId = reader.GetInt32(reader.GetOrdinal("Id"));
                    // An open reader occupies the connection, so it must be closed before the same
                    // command is executed again.
                    reader.Close();

                    command.CommandText = "ShgDeleteServerInstance";
                    command.Parameters.Clear();
                    command.Parameters.Add("@Id", Convert.ToInt32(serverInstanceId));
                    transaction = m_Connection.BeginTransaction();
                    command.Transaction = transaction;                    
                    command.ExecuteNonQuery();

                    command.CommandText = "ShgGetNumberVSOnServer";
                    command.Parameters.Clear();
                    command.Parameters.Add("@ServerId", Convert.ToInt32(serverId));
                    // The count runs inside the transaction, after the instance was deleted. A
                    // server that had two instances therefore reports 1 and keeps its row, while
                    // one that had a single instance reports 0 and is deleted.
                    reader = command.ExecuteReader();
                    int numVirtualServersOnServer = 0;
                    if (reader.HasRows && reader.Read())
                    {
                        numVirtualServersOnServer = reader.GetInt32(reader.GetOrdinal("NumVirtualServersOnServer"));
                    }
                    reader.Close();

                    if (numVirtualServersOnServer == 0)
                    {
                        command.CommandText = "ShgDeletePhisicalServer";
                        command.Parameters.Clear();
                        command.Parameters.Add("@Id", Convert.ToInt32(serverId));
                        command.ExecuteNonQuery();
                    }

                    transaction.Commit();
                }
            }
            catch (OleDbException ex)
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (transaction != null)
                    transaction.Rollback();
                // An OleDbException with this error code is wrapped in
                // SPServerAccessViolationException, with the localized ERR_SPSERVER_DELETE_ERROR
                // message and the original as inner exception. Any other code is rethrown as it
                // is.
                if (ex.ErrorCode == -2147467259)
                {
                    throw new SPServerAccessViolationException(Language.GetString("ERR_SPSERVER_DELETE_ERROR"), ex);
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                // Failures other than OleDbException, such as a FormatException from a non-GUID
                // ID, get the same cleanup and are rethrown unchanged.
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                if (transaction != null)
                    transaction.Rollback();
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        /// <summary>
        /// Keys are the GUID strings in lower case, so callers must lower-case a GUID before
        /// looking it up. Hashtable.Add throws ArgumentException on a duplicate key, which is
        /// logged and rethrown. Name stays unset when the alias column is null.
        /// </summary>
        public Hashtable LoadExistSPVirtualServerInfos()
        {
            Hashtable infos = new Hashtable();
            OleDbDataReader reader = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetSPVirtualServerInfos", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        SPVirtualServerInfo info = new SPVirtualServerInfo();
                        info.ID = reader.GetValue(reader.GetOrdinal("Guid")).ToString();
                        if (!reader.IsDBNull(reader.GetOrdinal(E_SP_VS_ALIAS)))
                            info.Name = reader.GetString(reader.GetOrdinal(E_SP_VS_ALIAS));
                        infos.Add(info.ID.ToLower(), info);
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                m_Logger.LogError(ex, SeverityEnum.Exception, true);
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return infos;
        }

        /// <summary>
        /// Forwards unchanged to the base class implementation.
        /// </summary>
        public void SaveServers(Servers servers)
        {
            base.SaveServers(servers);
        }

        /// <summary>
        /// Returns null when the GUID matches no row. ID holds the row's integer Id as a string,
        /// and UpdateVirtualServerProperties passes it back as the instance id. Failures are
        /// rethrown without logging.
        /// </summary>
        public SPServerInfo GetVirtualServerProperties(SPVirtualServer virtualServerInfo)
        {
            OleDbDataReader reader = null;
            SPServerInfo instance = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgEnterpriseGetServerInfoByVirtualServerGuid";
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(virtualServerInfo.ID);
                reader = command.ExecuteReader();
                if (reader.HasRows && reader.Read())
                {
                    instance = new SPServerInfo();
                    instance.ID = reader.GetInt32(reader.GetOrdinal("Id")).ToString();
                    instance.ServerName = reader.GetString(reader.GetOrdinal(SERVER_HOST_NAME));
                    instance.Port = reader.GetInt32(reader.GetOrdinal(SERVER_I_PORT));
                    instance.DataServerUseCurrentCredentials = reader.GetBoolean(reader.GetOrdinal(SERVER_DATA_SERVER_USE_CURRENT_CREDENTIALS));
                    // User name and password are read only when current credentials are not used;
                    // otherwise they keep their default values. The stored password is decrypted
                    // here, which matches the EncryptString call in UpdateVirtualServerProperties.
                    if (!instance.DataServerUseCurrentCredentials)
                    {
                        instance.DataServerUserName = reader.GetString(reader.GetOrdinal(SERVER_DATA_SERVER_USER_NAME));
                        using (CryptoWrapper crypto = new CryptoWrapper())
                        {
                            instance.DataServerUserPsw = crypto.DecryptString(reader.GetString(reader.GetOrdinal(SERVER_DATA_SERVER_USER_PSW)));
                        }
                    }
                    instance.NeedEncryption = reader.GetBoolean(reader.GetOrdinal(SERVER_I_NEEDUSESSL));
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return instance;
        }

        /// <summary>
        /// Writes the port and SSL flag to the instance row and the credentials to its parent
        /// server row. Both lookups run before the transaction, so a failure there writes nothing.
        /// The two updates commit or roll back together. A non-numeric ID makes Convert.ToInt32
        /// throw FormatException before any write.
        /// </summary>
        public void UpdateVirtualServerProperties(SPServerInfo virtualServerInfo)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader reader = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetServerIdByServerInstanceId";
                command.Parameters.Add("@Id", Convert.ToInt32(virtualServerInfo.ID));
                reader = command.ExecuteReader();
                // The result of Read is not checked; if no row exists, GetInt32 throws before
                // anything is written.
                reader.Read();
                int serverId = reader.GetInt32(reader.GetOrdinal("ServerId"));
                reader.Close();

                command.Parameters.Clear();
                // Looks for an instance on the same physical server with the requested port and
                // host name. For example, keeping port 80 on instance 5 finds instance 5 itself
                // and goes ahead, while an instance 7 already on port 80 blocks the change.
                command.CommandText = "ShgGetServerInstanceByPortAndServerId";
                command.Parameters.Add("@Port", Convert.ToInt32(virtualServerInfo.Port));
                command.Parameters.Add("@ServerId", Convert.ToInt32(serverId));
                command.Parameters.Add("@AccessHostName", virtualServerInfo.ServerName);
                reader = command.ExecuteReader();
                // Another instance of the server with this port and host name rejects the update
                // before anything is written.
                if (reader.Read() && reader.GetInt32(reader.GetOrdinal("Id")) != Convert.ToInt32(virtualServerInfo.ID))
                {
                    reader.Close();
                    throw new Exception("Another server with the same port already registered.");
                }
                else
                {
                    reader.Close();
                }

                command.Parameters.Clear();
                command.CommandText = "ShgUpdateServerInstance";
                // OLE DB binds parameters by position, not by name, so the order in which they are
                // added must match the procedure's parameter list.
                command.Parameters.Add("@Id", Convert.ToInt32(virtualServerInfo.ID));
                command.Parameters.Add("@Port", Convert.ToInt32(virtualServerInfo.Port));
                command.Parameters.Add("@NeedUseSSL", OleDbType.Boolean);
                command.Parameters["@NeedUseSSL"].Value = virtualServerInfo.NeedEncryption;

                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();

                command.Parameters.Clear();
                command.CommandText = "ShgUpdateServerCredentials";
                // The credentials are written against serverId from the first lookup, not against
                // the instance id.
                command.Parameters.Add("@Id", Convert.ToInt32(serverId));
                command.Parameters.Add("@DataServerUseCurrentCredentials", Convert.ToBoolean(virtualServerInfo.DataServerUseCurrentCredentials));
                if (!virtualServerInfo.DataServerUseCurrentCredentials)
                {
                    command.Parameters.Add("@DataServerUserName", Convert.ToString(virtualServerInfo.DataServerUserName));
                    using (CryptoWrapper crypto = new CryptoWrapper())
                    {
                        string encryptedPass = crypto.EncryptString(virtualServerInfo.DataServerUserPsw);
                        command.Parameters.Add("@DataServerUserPsw", encryptedPass);
                    }
                }
                else
                {
                    // With current credentials, both columns are passed as DBNull so the procedure
                    // still receives all four parameters in order.
                    command.Parameters.Add("@DataServerUserName", DBNull.Value);
                    command.Parameters.Add("@DataServerUserPsw", DBNull.Value);
                }
                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (reader != null && !reader.IsClosed)
                {
                    reader.Close();
                }

                // transaction is still null when the failure came from a lookup or from the
                // duplicate-port check, so in that case only the reader and connection are closed.
                if (transaction != null)
                    transaction.Rollback();
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }
    }
}
