using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;

using Quest.SharePoint;
using Quest.SharePoint.Management;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada.Utils;
using Quest.SharePoint.Reporting;

namespace Quest.SharePoint.DataProvider.Jet
{
    public class ReportingConfigurationStore : DataProviderConfigurationStoreBase, IReportingConfigurationStore
    {
        #region Stored Procedure Names

        private const String SHG_GET_GATHERING_TASKS_FOR_JOB = "ShgGetGatheringTasksForJobForCollectorVS";
        private const String SHG_GET_GATHERING_TASKS_FOR_JOB_FOR_COLLECTOR = "ShgGetGatheringTasksForJobForCollectorVB";

        #endregion // Stored Procedure Names

        public ReportingConfigurationStore()
        {
        }

        private String m_GetGatheringTaskProcedureName;

        public void GetUptimeTrackingInfo(out int loggingInterval, out string logPath, out int maxLogSize)
        {
            OleDbDataReader recordset = null;
            loggingInterval = 0;
            logPath = null;
            maxLogSize = 0;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand("ShgGetUptimeTrackingInfo", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                // The column names are passed as parameter values, which lets the procedure look
                // up each setting by its name.
                command.Parameters.Add("@UTLoggingIntervalParameterName", "UTLoggingInterval");
                command.Parameters.Add("@UTLogPathParameterName", "UTLogPath");
                command.Parameters.Add("@UTMaxLogSizeParameterName", "UTMaxLogSize");


                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    // Each field is read on its own, so a missing or non-numeric value leaves only
                    // that output at its default of 0 or null.
                    try
                    {
                        loggingInterval = Convert.ToInt32(recordset["UTLoggingInterval"]);
                    }
                    catch
                    {}
                    try
                    {
                        logPath = recordset["UTLogPath"].ToString();
                    }
                    catch 
                    {}
                    try
                    {
                        maxLogSize = Convert.ToInt32(recordset["UTMaxLogSize"]);
                    }
                    catch 
                    {}
                }

                recordset.Close();
                return;
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public void MarkJobOnFinish(ICollector collector, IGatheringJob gatheringJob)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetCollectorFromDB";
                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collector.ID);
                recordset = command.ExecuteReader();

                // Stays 0 when the collector guid has no row, and 0 is then passed on as the
                // collector Id.
                int collectorId = 0;
                if (recordset.HasRows && recordset.Read())
                {
                    collectorId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                command.CommandText = "ShgUpdateMarkJobOnFinish";
                command.Parameters.Clear();


                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(gatheringJob.ID);
                command.Parameters.Add("@CollectorId", Convert.ToInt32(collectorId));
                command.Parameters.Add("@LastRunState", Convert.ToInt32(gatheringJob.LastRunState));

                // The transaction starts only after the lookup reader is closed, so it covers just
                // the single update.
                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (recordset != null && !recordset.IsClosed)
                {
                    recordset.Close();
                }
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public Collectors GetAllCollectors()
        {
            Collectors collectors = new Collectors();

            OleDbDataReader recordset = null;
            OleDbConnection conn = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetReportingCollectors", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                recordset = command.ExecuteReader();

                if (recordset.HasRows)
                {
                    // A second connection is needed because the collectors reader keeps
                    // m_Connection busy while each server is looked up.
                    conn = new OleDbConnection(GetConnectionString());
                    conn.Open();
                    while (recordset.Read())
                    {
                        ICollector collector = new Collector();
                        collector.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                        collector.Name = recordset.GetString(recordset.GetOrdinal("Name")).ToString();
                        collector.CollectorPath = recordset.GetString(recordset.GetOrdinal(REP_COLLECTOR_COLLECTOR_PATH));
                        // The connection string is passed in along with the open connection.
                        collector.Server = GetServerFromDB(conn, recordset.GetInt32(recordset.GetOrdinal("ServerId")),
                            GetConnectionString());

                        collectors.Add(collector);
                    }
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                if ((conn != null) && (conn.State != ConnectionState.Closed))
                {
                    conn.Close();
                }
                m_Connection.Close();
            }
            return collectors;
        }

        public void SaveReportingConnectionInfo(StorageConnectionInfo reportingConnectionInfo)
        { }

        public Servers GetAllServers()
        {
            Servers servers = new Servers();
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgLoadServersInstances", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                // The server type comes from GetServerType called with an empty name and false.
                // The same value is used when tasks are added.
                command.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(String.Empty, false)));
                recordset = command.ExecuteReader();

                if (recordset.HasRows)
                {
                    while (recordset.Read())
                    {
                        servers.Add(CreateObjectServerFromRecordset(recordset));
                    }
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return servers;
        }

        public void SaveUptimeTrackingInfo(int loggingInterval, string logPath, int maxLogSize)
        {
            OleDbTransaction transaction = null;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgDeleteUpTimeTrakingInfo";


                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;

                // Old uptime settings are deleted in the same transaction, so a failed append
                // brings back the earlier values.
                command.ExecuteNonQuery();

                
                command.CommandText = "ShgAppendGeneralParameter";
                // Component Id 1 groups these general parameters. The three values are written as
                // strings, and GetUptimeTrackingInfo parses them back.
                command.Parameters.Add("@ComponentId", Convert.ToInt32(1));
                command.Parameters.Add("@ParameterName", OleDbType.VarChar);
                command.Parameters.Add("@ParameterValue", OleDbType.VarChar);

                command.Parameters["@ParameterName"].Value = "UTLoggingInterval";
                command.Parameters["@ParameterValue"].Value = loggingInterval.ToString();
                command.ExecuteNonQuery();

                command.Parameters["@ParameterName"].Value = "UTLogPath";
                command.Parameters["@ParameterValue"].Value = logPath;
                command.ExecuteNonQuery();

                command.Parameters["@ParameterName"].Value = "UTMaxLogSize";
                command.Parameters["@ParameterValue"].Value = maxLogSize.ToString();
                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public void DeleteGatheringJob(IGatheringJob gatheringJob)
        {
            OleDbTransaction transaction = null;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand("ShgDeleteGatheringJob", m_Connection);
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.ID);


                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;

                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }

        }

        /// <param name="isAllRegistered">Whether to return all registered databases rather than only the default one</param>
        public StorageConnectionInfos GetReportingConnectionInfos(Boolean isAllRegistered)
        {
            StorageConnectionInfos reportingConnectionInfos = new StorageConnectionInfos();
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetReportingDB", m_Connection);

                command.CommandType = CommandType.StoredProcedure;
                // When isAllRegistered is true, @IsDefault is sent as false.
                command.Parameters.Add("@IsDefault", !isAllRegistered);

                recordset = command.ExecuteReader();

                if (recordset.HasRows)
                {
                    while (recordset.Read())
                    {
                        // A row that cannot be read, for example when decryption fails, is logged
                        // and skipped, and the remaining rows still load.
                        try
                        {
                            StorageConnectionInfo conn = new StorageConnectionInfo();
                            conn.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                            conn.DataHost = recordset.GetString(recordset.GetOrdinal(REP_DB_SERVER_NAME));
                            // A bare file name is turned into a path under the console install
                            // folder.
                            conn.StoreName = GetDatabaseFullPath(recordset.GetString(recordset.GetOrdinal(REP_DB_DB_NAME)));
                            conn.UseCurrentCredentials = recordset.GetBoolean(recordset.GetOrdinal(REP_DB_IS_USE_TRUSTED_CONNECTION));
                            if (!conn.UseCurrentCredentials)
                            {
                                conn.DataUserName = recordset.GetString(recordset.GetOrdinal(REP_DB_DB_USER));
                                using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                                {
                                    conn.DataPassword = cryptoWrapper.DecryptString(recordset.GetString(recordset.GetOrdinal(REP_DB_DB_PASSWORD)));
                                }
                            }
                            reportingConnectionInfos.Add(conn);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.LogError(ex);
                        }
                    }
                }

                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }

                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return reportingConnectionInfos;
        }

        public void SaveWebReportURL(string url)
        {
            OleDbTransaction transaction = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;

                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgDeleteWebReportURL";
                
                command.ExecuteNonQuery();

                command.CommandText = "ShgSetWebReportURL";


                // A null URL is stored as DBNull, and GetWebReportURL turns it back into an empty
                // string.
                if (url == null)
                {
                    command.Parameters.Add("@ParameterValue", DBNull.Value);
                }
                else
                {
                    command.Parameters.Add("@ParameterValue", url);
                }
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                m_Logger.LogError(ex);
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public String GetWebReportURL()
        {
            OleDbDataReader recordset = null;
            String webReportUrl = String.Empty;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetWebReportURL", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                
                recordset = command.ExecuteReader();

                // Without a row or with a null value, an empty string is returned.
                if (recordset.HasRows && recordset.Read() && !recordset.IsDBNull(recordset.GetOrdinal("ParameterValue")))
                {
                    webReportUrl = recordset.GetString(recordset.GetOrdinal("ParameterValue"));
                }

                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                m_Logger.LogError(ex);
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return webReportUrl;
        }

        public void SetTaskStateInformation(ICollector collector, IGatheringJob gatheringJob, IGatheringTask gatheringTask)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetGatheringJobForCollector";

                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collector.ID);

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(gatheringJob.ID);

                recordset = command.ExecuteReader();

                // If no job matches this collector, 0 is passed on as the job Id.
                int jobId = 0;
                if (recordset.HasRows && recordset.Read())
                {
                    jobId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                command.CommandText = "ShgUpdateTaskStateInformation";
                command.Parameters.Clear();

                command.Parameters.Add("@GatheringJobId", Convert.ToInt32(jobId));
                command.Parameters.Add("@GatheringTaskGuid", OleDbType.Guid);
                command.Parameters["@GatheringTaskGuid"].Value = new Guid(gatheringTask.ID);
                command.Parameters.Add("@LastRunDate", OleDbType.Date);
                // Dates are stored in UTC, but they are read back from the database without being
                // converted back to local time.
                command.Parameters["@LastRunDate"].Value = gatheringTask.LastRunDate.ToUniversalTime();
                command.Parameters.Add("@LastRunState", Convert.ToInt32(gatheringTask.LastRunStatus));
                command.Parameters.Add("@LastRunStateDescription", gatheringTask.LastRunStatusDescription);

                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        #region visual studio  data provider methods

        public void MarkJobOnStart(ICollector collector, IGatheringJob gatheringJob)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetCollectorFromDB";
                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collector.ID);
                recordset = command.ExecuteReader();

                int collectorId = 0;
                if (recordset.HasRows && recordset.Read())
                {
                    collectorId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                command.CommandText = "ShgUpdateMarkJobOnStart";

                command.Parameters.Clear();
                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(gatheringJob.ID);
                command.Parameters.Add("@CollectorId", Convert.ToInt32(collectorId));
                command.Parameters.Add("@LastRunDate", OleDbType.Date);
                command.Parameters["@LastRunDate"].Value = DateTime.Now.ToUniversalTime();

                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public GatheringJobs LoadAllJobs()
        {
            m_Logger.LogInfo(String.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS"),
              "LoadAllJobs","<no parameters>"),SeverityEnum.DbgLowStackTrace);

            OleDbDataReader recordset = null;
            OleDbConnection conn = null;
            GatheringJobs collection = new GatheringJobs();
            try
            {
                String userName = null;
                String password = null;
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetAdditionalParameters", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(REPORTING_GUID);
                recordset = command.ExecuteReader();
                if (recordset.HasRows)
                {
                    int idxName = recordset.GetOrdinal("ParameterName");
                    int idxValue = recordset.GetOrdinal("ParameterValue");
                    while (recordset.Read())
                    {
                        // The loop stops early once both default credentials have been found. The
                        // values are kept as stored, with no decryption.
                        if (String.Compare(recordset.GetString(idxName), COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME) == 0)
                        {
                            userName = recordset.GetString(idxValue);
                        }
                        if (String.Compare(recordset.GetString(idxName), COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME) == 0)
                        {
                            password = recordset.GetString(idxValue);
                        }
                        if ((userName != null) && (password != null))
                        {
                            break;
                        }
                    }
                }

                recordset.Close();
                

                command.CommandText = "ShgLoadAllGatheringJobs";
                command.Parameters.Clear();
                recordset = command.ExecuteReader();
                if (recordset.HasRows)
                {
                    conn = new OleDbConnection(GetConnectionString());
                    conn.Open();

                    GatheringJob gatheringJob;
                    // One collector and one parent job object are reused for every row, with only
                    // their IDs rewritten. The lookups below read nothing from them but the ID.
                    ICollector collector = new Collector();
                    IGatheringJob parentGatheringJob = new GatheringJob();
                    while (recordset.Read())
                    {
                        gatheringJob = new GatheringJob();
                        gatheringJob.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                        gatheringJob.Name = recordset.GetString(recordset.GetOrdinal("Name"));
                        if (!recordset.IsDBNull(recordset.GetOrdinal("Description")))
                        {
                            gatheringJob.Description = recordset.GetString(recordset.GetOrdinal("Description"));
                        }
                        gatheringJob.WhatToCollectMask = Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal(REP_G_JOB_WHAT_TO_COLLECT_MASK)));
                        gatheringJob.PreConfigureSPServers = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_PRE_CONFIGURE_SP_SERVERS));
                        gatheringJob.CollectFromAllServers = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_COLLECT_FROM_ALL_SERVERS));
                        gatheringJob.UseDefaultCollectorAccount = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_IS_USE_PARENT_COLLECTOR_ACCOUNT));
                        if (gatheringJob.UseDefaultCollectorAccount)
                        {
                            gatheringJob.CollectorAccountUserName = userName;
                            gatheringJob.CollectorAccountUserPassword = password;
                        }
                        else
                        {
                            gatheringJob.CollectorAccountUserName = recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_USER_NAME));
                            //Decrypt password
                            using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                            {
                                gatheringJob.CollectorAccountUserPassword = cryptoWrapper.DecryptString(recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_PASSWORD)));
                            }
                        }

                        if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunDate")))
                        {
                            gatheringJob.LastRunDate = recordset.GetDateTime(recordset.GetOrdinal("LastRunDate"));
                        }
                        else
                        {
                            gatheringJob.LastRunDate = DateTime.MinValue;
                        }
                        if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunState")))
                        {
                            gatheringJob.LastRunState = (GatheringJobState)Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal("LastRunState")));
                        }

                        collector.ID = recordset.GetValue(recordset.GetOrdinal(QUERY_COLLECTOR_GUID)).ToString();
                        parentGatheringJob.ID = gatheringJob.ID;
                        gatheringJob.ReportingDBInfo = GetStorageConnectionInfo(conn, collector, parentGatheringJob);
                        gatheringJob.DataCollector = GetCollectorFromDB(conn, collector);

                        // The per-job procedure is chosen before every job, so a value left over
                        // from another call cannot change the query.
                        m_GetGatheringTaskProcedureName = SHG_GET_GATHERING_TASKS_FOR_JOB;
                        gatheringJob.GatheringTasks = GetGatheringTasks(conn, collector, parentGatheringJob);
                        
                        collection.Add(gatheringJob);
                    }
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                if ((conn != null) && (conn.State != ConnectionState.Closed))
                {
                    conn.Close();
                }
                m_Connection.Close();
            }
            return collection;
        }

        /// <param name="collector">The Collector Object</param>
        /// <param name="gatheringJob">The Gathering Job Object</param>
        public void MarkJobAsAutoConfigured(ICollector collector, IGatheringJob gatheringJob)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetCollectorFromDB";
                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collector.ID);
                recordset = command.ExecuteReader();

                int collectorId = 0;
                if (recordset.HasRows && recordset.Read())
                {
                    collectorId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                command.CommandText = "ShgUpdateMarkJobAsConfigured";
                command.Parameters.Clear();

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(gatheringJob.ID);
                command.Parameters.Add("@CollectorId", Convert.ToInt32(collectorId));
                command.Parameters.Add("@PreConfigureSPServers", gatheringJob.PreConfigureSPServers);

                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public StatisticDbInfo GetStatisticDbInfo()
        {
            StatisticDbInfo statisticDbInfo = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgGetAllReportingDBs", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                // Every row read overwrites the same object, so with several rows the last
                // readable one wins.
                command.Parameters.Add("@IsDefault", true);


                recordset = command.ExecuteReader();

                if (recordset.HasRows)
                {
                    statisticDbInfo = new StatisticDbInfo();
                    while (recordset.Read())
                    {
                        try
                        {
                            statisticDbInfo.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                            statisticDbInfo.DataHost = recordset.GetString(recordset.GetOrdinal(REP_DB_SERVER_NAME));
                            statisticDbInfo.StoreName = recordset.GetString(recordset.GetOrdinal(REP_DB_DB_NAME));
                            statisticDbInfo.UseCurrentCredentials = recordset.GetBoolean(recordset.GetOrdinal(REP_DB_IS_USE_TRUSTED_CONNECTION));
                            if (!statisticDbInfo.UseCurrentCredentials)
                            {
                                statisticDbInfo.DataUserName = recordset.GetString(recordset.GetOrdinal(REP_DB_DB_USER));
                                // The password is decrypted, as SaveStatisticDBInfo encrypts it.
                                using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                                {
                                    statisticDbInfo.DataPassword = cryptoWrapper.DecryptString(recordset.GetString(recordset.GetOrdinal(REP_DB_DB_PASSWORD)));
                                }
                            }

                            statisticDbInfo.EnableAutoPurgingData = recordset.GetBoolean(recordset.GetOrdinal(REP_DB_ENABLE_AUTO_PURGING));
                            object prop = recordset[REP_DB_PURGE_OLDER_THAN];
                            // -1 stands for a null column. SaveStatisticDBInfo turns -1 back into
                            // DBNull when saving.
                            statisticDbInfo.PurgeDataOlderThanValue = (prop == DBNull.Value) ? -1 : Convert.ToInt32(prop);
                            prop = recordset[REP_DB_PURGE_OLDER_THAN_TYPE];
                            // The -1 is cast to TimeInterval as a "not set" marker, and
                            // SaveStatisticDBInfo checks against that same marker.
                            statisticDbInfo.PurgeDataOlderThanValueType = (TimeInterval)((prop != DBNull.Value) ? Convert.ToByte(prop) : -1);
                            prop = recordset["RunCleanupEveryValue"];
                            statisticDbInfo.RunCleanupEveryValue = (prop == DBNull.Value) ? -1 : Convert.ToInt32(prop);
                            prop = recordset["RunCleanupEveryValueType"];
                            statisticDbInfo.RunCleanupEveryValueType = (TimeInterval)((prop != DBNull.Value) ? Convert.ToByte(prop) : -1);
                        }
                        catch (Exception ex)
                        {
                            m_Logger.LogError(ex);
                        }
                    }
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return statisticDbInfo;
        }

        public void SetDefaultCredentialsForCollector(string userName, string password)
        {
            OleDbTransaction transaction = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                // The delete runs inside the transaction, so if an append fails, the old
                // credentials come back on rollback.
                command.CommandText = "ShgDeleteDefaultCollectorCredentials";
                
                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();

                command.CommandText = "ShgAppendGeneralParameter";
                command.Parameters.Clear();
                command.Parameters.Add("@ComponentId", Convert.ToInt32(1));
                command.Parameters.Add("@ParameterName", OleDbType.VarChar);
                command.Parameters.Add("@ParameterValue", OleDbType.VarChar);

                command.Parameters["@ParameterName"].Value = COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME;
                command.Parameters["@ParameterValue"].Value = userName;
                command.ExecuteNonQuery();

                command.Parameters["@ParameterName"].Value = COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME;
                using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                {
                    // The password is stored through EncryptX with the username as the second
                    // argument, so changing the username without re-saving the password leaves the
                    // two out of step.
                    command.Parameters["@ParameterValue"].Value = cryptoWrapper.EncryptX(password, userName);
                }
                command.ExecuteNonQuery();
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        /// <param name="collector">The Collector Object</param>
        /// <param name="gatheringJob">The Gathering Job Object</param>
        public IStatisticDbInfo GetReportingConnectionInfo(ICollector collector, IGatheringJob gatheringJob)
        {
            IStatisticDbInfo statisticDbInfo = null;
            try
            {
                m_Connection.Open();
                // The same connection is passed into the helper, which neither opens nor closes
                // it. A null result is logged and thrown as an error.
                statisticDbInfo = (IStatisticDbInfo)GetStorageConnectionInfo(m_Connection, collector, gatheringJob);
                if (statisticDbInfo == null)
                {
                    Exception ex = new Exception(Language.GetString("ERROR_REPORTING_GET_CONNECTION_INFO"));
                    m_Logger.LogError(ex);
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            return statisticDbInfo;
        }

        public bool IsJobNameExists(IGatheringJob gatheringJob)
        {
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand("ShgCheckGatheringJobName", m_Connection);
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.ID);
                command.Parameters.Add("@Name", gatheringJob.Name);
                recordset = command.ExecuteReader();

                // Any returned row counts as a match. The procedure gets both the guid and the
                // name.
                bool res = recordset.HasRows;
                recordset.Close();

                return res;
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public void SaveStatisticDBInfo(StatisticDbInfo dbInfo)
        {
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                Int32 id = 0;
                m_Connection.Open();
                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetReportDBId";

                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(dbInfo.ID);

                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    id = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                // Id 0 means no row matched the guid, so an insert runs instead of an update.
                if (id == 0)
                {
                    command.CommandText = "ShgAppendReportDB";
                }
                else
                {
                    command.CommandText = "ShgUpdateReportDBByGuid";
                }

                command.Parameters.Clear();
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(dbInfo.ID);
                command.Parameters.Add("@DBName", dbInfo.StoreName);
                command.Parameters.Add("@ServerName", dbInfo.DataHost);
                command.Parameters.Add("@IsUseTrustedConnection", dbInfo.UseCurrentCredentials);
                if (dbInfo.UseCurrentCredentials)
                {
                    command.Parameters.Add("@DBUser", DBNull.Value);
                    command.Parameters.Add("@DBPassword", DBNull.Value);
                }
                else
                {
                    command.Parameters.Add("@DBUser", dbInfo.DataUserName);
                    //Encrypt password
                    using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                    {
                        // The password is encrypted with EncryptString, which matches the
                        // DecryptString used on read.
                        command.Parameters.Add("@DBPassword", cryptoWrapper.EncryptString(dbInfo.DataPassword));
                    }
                }

                command.Parameters.Add("@EnableAutoPurgingData", dbInfo.EnableAutoPurgingData);
                // -1 and TimeInterval(-1) are saved as DBNull, the reverse of the mapping used
                // when reading.
                command.Parameters.Add("@PurgeDataOlderThanValue", ((dbInfo.PurgeDataOlderThanValue == -1) ? DBNull.Value : (object)dbInfo.PurgeDataOlderThanValue));
                command.Parameters.Add("@PurgeDataOlderThanValueType", ((dbInfo.PurgeDataOlderThanValueType == (TimeInterval)(-1)) ? DBNull.Value : (object)dbInfo.PurgeDataOlderThanValueType));
                command.Parameters.Add("@RunCleanupEveryValue", ((dbInfo.RunCleanupEveryValue == -1) ? DBNull.Value : (object)dbInfo.RunCleanupEveryValue));
                command.Parameters.Add("@RunCleanupEveryValueType", ((dbInfo.RunCleanupEveryValueType == (TimeInterval)(-1)) ? DBNull.Value : (object)dbInfo.RunCleanupEveryValueType));
                transaction = m_Connection.BeginTransaction();
                command.Transaction = transaction;
                command.ExecuteNonQuery();

                transaction.Commit();
            }
            catch (Exception ex)
            {
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
            
        }

        public void Save(IGatheringJob gatheringJob)
        {
            m_Logger.LogInfo(String.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS"),
                "Save", String.Format("gatheringJob '{0}'({1}).", gatheringJob.Name, gatheringJob.ID)),SeverityEnum.DbgLowStackTrace);
            OleDbTransaction transaction = null;
            OleDbDataReader recordset = null;
            try
            {
                m_Connection.Open();

                // The transaction is opened before the lookups, so every read and write of the
                // save shares it. Any failure rolls back the job row and its task rows together.
                transaction = m_Connection.BeginTransaction();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.Transaction = transaction;
                command.CommandType = CommandType.StoredProcedure;

                int reportDBId = 0;
                Int32 gatheringJobId = 0;
                Int32 collector_Id = 0;

                //dbInfo
                command.CommandText = "ShgGetReportingDBIdByGuid";
                // If no reporting database or collector row matches, the Id stays 0 and is still
                // written into the job.
                command.Parameters.Clear();
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.ReportingDBInfo.ID);
                recordset = command.ExecuteReader();
                if (recordset.HasRows && recordset.Read())
                {
                    reportDBId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                //collector
                command.CommandText = "ShgGetCollectorFromDB";
                command.Parameters.Clear();
                // This parameter is named @Guid, while the other calls to ShgGetCollectorFromDB
                // use @CollectorGuid. OLE DB stored procedure parameters bind by position, so the
                // name has no effect.
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.DataCollector.ID);
                recordset = command.ExecuteReader();
                if (recordset.HasRows && recordset.Read())
                {
                    collector_Id = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                
                //job
                command.CommandText = "ShgGetGatheringJob";
                command.Parameters.Clear();

                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.ID);
                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    gatheringJobId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                }
                recordset.Close();

                // Zero means the lookup found no job row, so an append runs. After the append, the
                // job is queried again to get its new Id, which the task rows need.
                if (gatheringJobId == 0)
                {
                    command.CommandText = "ShgAppendGatheringJob";
                }
                else
                {
                    command.CommandText = "ShgUpdateGatheringJob";
                }

                command.Parameters.Clear();
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(gatheringJob.ID);
                command.Parameters.Add("@Name", gatheringJob.Name);
                if (gatheringJob.Description == null)
                {
                    command.Parameters.Add("@Description", DBNull.Value);
                }
                else
                {
                    command.Parameters.Add("@Description", gatheringJob.Description);
                }
                // The mask is narrowed to Int16, so a mask larger than 32767 makes Convert.ToInt16
                // throw an OverflowException, and the whole save is rolled back.
                command.Parameters.Add("@WhatToCollectMask",Convert.ToInt16(gatheringJob.WhatToCollectMask));
                command.Parameters.Add("@CollectFromAllServers", gatheringJob.CollectFromAllServers);
                command.Parameters.Add("@CollectorId", Convert.ToInt32(collector_Id));
                command.Parameters.Add("@ReportDBId", Convert.ToInt32(reportDBId));
                command.Parameters.Add("@IsUseParentCollectorAccount", gatheringJob.UseDefaultCollectorAccount);
                if (gatheringJob.UseDefaultCollectorAccount)
                {
                    command.Parameters.Add("@CollectorAccountPassword", DBNull.Value);
                    command.Parameters.Add("@CollectorAccountUserName", DBNull.Value);
                }
                else
                {
                    //Encrypt password
                    using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                    {
                        command.Parameters.Add("@CollectorAccountPassword", cryptoWrapper.EncryptString(gatheringJob.CollectorAccountUserPassword));
                    }
                    command.Parameters.Add("@CollectorAccountUserName", gatheringJob.CollectorAccountUserName);
                }
                command.Parameters.Add("@PreConfigureSPServers", Convert.ToBoolean(gatheringJob.PreConfigureSPServers));

                command.ExecuteNonQuery();
                // A newly appended job has no Id yet in gatheringJobId, so it is re-read here.
                // Without it, the tasks would be deleted and appended under Id 0.
                if (gatheringJobId == 0)
                {
                    command.CommandText = "ShgGetGatheringJob";
                    command.Parameters.Clear();
                    command.Parameters.Add("@Guid", OleDbType.Guid);
                    command.Parameters["@Guid"].Value = new Guid(gatheringJob.ID);

                    recordset = command.ExecuteReader();

                    if (recordset.HasRows && recordset.Read())
                    {
                        gatheringJobId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                    }
                    recordset.Close();
                }
                

                //delete all old tasks
                if (gatheringJob.CollectFromAllServers)
                {
                    gatheringJob.GatheringTasks.Clear();
                }
                command.CommandText = "ShgDeleteGatheringJobTasks";
                command.Parameters.Clear();
                command.Parameters.Add("@GatheringJobId", Convert.ToInt32(gatheringJobId));
                command.ExecuteNonQuery();

                // These names must match the procedure's parameter names built from the same
                // column constants. The values are reset for every task while the parameter list
                // itself is kept.
                String guidParameter = String.Format("@{0}", "Guid");
                String nameParameter = String.Format("@{0}", "Name");
                String portParameter = String.Format("@{0}", SERVER_I_PORT);
                String isHiddenFromUserParameter = String.Format("@{0}", REP_TASK_IS_HIDDEN);
                String accessHostNameParameter = String.Format("@{0}", SERVER_HOST_NAME);
                command.CommandText = "ShgAppendGatheringJobTask";
                command.Parameters.Clear();
                command.Parameters.Add("@GatheringJobId", Convert.ToInt32(gatheringJobId));
                command.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(String.Empty, false)));
                command.Parameters.Add(guidParameter, OleDbType.Guid);
                command.Parameters.Add(nameParameter, OleDbType.VarChar);
                command.Parameters.Add(portParameter, OleDbType.Integer);
                command.Parameters.Add(isHiddenFromUserParameter, OleDbType.Boolean);
                command.Parameters.Add(accessHostNameParameter, OleDbType.VarChar);
                
                //add tasks
                foreach (GatheringTask gatheringTask in gatheringJob.GatheringTasks)
                {
                    command.Parameters[guidParameter].Value = new Guid(gatheringTask.ID);
                    command.Parameters[nameParameter].Value = gatheringTask.SharePointServer.ServerName;
                    command.Parameters[portParameter].Value = gatheringTask.SharePointServer.Port;
                    command.Parameters[isHiddenFromUserParameter].Value = gatheringTask.IsHiddenFromUser;
                    command.Parameters[accessHostNameParameter].Value = (object)gatheringTask.SharePointServer.AccessHostName ?? DBNull.Value;
                    command.ExecuteNonQuery();
                }
                
                transaction.Commit();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                if (transaction != null)
                {
                    transaction.Rollback();
                }

                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        /// <param name="collector">The Collector Object</param>
        /// <param name="gatheringJob">The Gathering Job Object</param>
        public IGatheringJob GetGatheringJobForUI(ICollector collector, IGatheringJob gatheringJob)
        {
            String collectorGuid = collector.ID;
            String scheduleGuid = gatheringJob.ID;
            GatheringJob job = null;
            OleDbDataReader recordset = null;
            OleDbConnection conn = null;

            String userName = string.Empty;
            String password = string.Empty;

            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetDefaultCollectorCredentials";
                
                recordset = command.ExecuteReader();

                // The defaults stay empty strings when there is no row or the username is null.
                if (recordset.HasRows && recordset.Read() && !recordset.IsDBNull(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME)))
                {
                    userName = recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME));
                    // The default password is used as read, with no decryption step, unlike the
                    // per-job password below.
                    password = recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME));
                }

                recordset.Close();
                


                command.CommandText = "ShgGetGatheringJobForCollector";

                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collectorGuid);

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(scheduleGuid);

                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    job = new GatheringJob();
                    job.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                    job.Name = recordset.GetString(recordset.GetOrdinal("Name"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Description")))
                    {
                        job.Description = recordset.GetString(recordset.GetOrdinal("Description"));
                    }
                    job.CollectFromAllServers = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_COLLECT_FROM_ALL_SERVERS));
                    job.UseDefaultCollectorAccount = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_IS_USE_PARENT_COLLECTOR_ACCOUNT));
                    if (job.UseDefaultCollectorAccount)
                    {
                        job.CollectorAccountUserName = userName;
                        job.CollectorAccountUserPassword = password;
                    }
                    else
                    {
                        job.CollectorAccountUserName = recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_USER_NAME));
                        //Decrypt password
                        using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                        {
                            // A null password column gives a null password instead of a decrypt
                            // failure.
                            job.CollectorAccountUserPassword = recordset.IsDBNull(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_PASSWORD)) ? null : cryptoWrapper.DecryptString(recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_PASSWORD)));
                        }
                    }

                    if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunDate")))
                    {
                        job.LastRunDate = recordset.GetDateTime(recordset.GetOrdinal("LastRunDate"));
                    }
                    else
                    {
                        job.LastRunDate = DateTime.MinValue;
                    }
                    if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunState")))
                    {
                        job.LastRunState = (GatheringJobState)Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal("LastRunState")));
                    }
                    job.WhatToCollectMask = Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal(REP_G_JOB_WHAT_TO_COLLECT_MASK)));
                    // The stored pre-configure flag is not read. The returned job always has it
                    // set to false.
                    job.PreConfigureSPServers = false;

                    conn = new OleDbConnection(GetConnectionString());
                    conn.Open();
                    job.ReportingDBInfo = GetStorageConnectionInfo(conn, collector, gatheringJob);
                    job.DataCollector = GetCollectorFromDB(conn, collector);
                    m_GetGatheringTaskProcedureName = SHG_GET_GATHERING_TASKS_FOR_JOB;
                    job.GatheringTasks = GetGatheringTasks(conn, collector, gatheringJob);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if ((conn != null) && (conn.State != ConnectionState.Closed))
                {
                    conn.Close();
                }
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                m_Connection.Close();
            }
            return job;
        }

        /// <param name="collector">The Collector Object</param>
        /// <param name="gatheringJob">The Gathering Job Object</param>
        public IGatheringJob GetGatheringJobForCollector(ICollector collector, IGatheringJob gatheringJob)
        {
            String collectorGuid = collector.ID;
            String scheduleGuid = gatheringJob.ID;
            GatheringJob job = null;
            OleDbDataReader recordset = null;
            OleDbConnection conn = null;
            OleDbTransaction transaction = null;

            String userName = string.Empty;
            String password = string.Empty;

            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand();
                command.Connection = m_Connection;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "ShgGetDefaultCollectorCredentials";
                
                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read() && !recordset.IsDBNull(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME)))
                {
                    userName = recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME));
                    password = recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME));
                }

                recordset.Close();

                command.CommandText = "ShgGetGatheringJobForCollector";

                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collectorGuid);

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(scheduleGuid);

                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    job = new GatheringJob();
                    job.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                    job.Name = recordset.GetString(recordset.GetOrdinal("Name"));
                    if (!recordset.IsDBNull(recordset.GetOrdinal("Description")))
                    {
                        job.Description = recordset.GetString(recordset.GetOrdinal("Description"));
                    }
                    job.CollectFromAllServers = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_COLLECT_FROM_ALL_SERVERS));
                    job.UseDefaultCollectorAccount = recordset.GetBoolean(recordset.GetOrdinal(REP_G_JOB_IS_USE_PARENT_COLLECTOR_ACCOUNT));
                    if (job.UseDefaultCollectorAccount)
                    {
                        job.CollectorAccountUserName = userName;
                        job.CollectorAccountUserPassword = password;
                    }
                    else
                    {
                        job.CollectorAccountUserName = recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_USER_NAME));
                        // The per-job password is returned without decryption here, while
                        // GetGatheringJobForUI and LoadAllJobs decrypt it.
                        job.CollectorAccountUserPassword = recordset.GetString(recordset.GetOrdinal(REP_G_JOB_COLLECTOR_ACCOUNT_PASSWORD));
                    }

                    job.WhatToCollectMask = Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal(REP_G_JOB_WHAT_TO_COLLECT_MASK)));
                    job.PreConfigureSPServers = false;

                    conn = new OleDbConnection(GetConnectionString());
                    conn.Open();
                    job.ReportingDBInfo = GetStorageConnectionInfo(conn, collector, gatheringJob);
                    job.DataCollector = GetCollectorFromDB(conn, collector);

                    
                    if (!job.CollectFromAllServers)
                    {
                        m_GetGatheringTaskProcedureName = SHG_GET_GATHERING_TASKS_FOR_JOB_FOR_COLLECTOR;
                        // GetGatheringTasks sees the collector-specific procedure name, runs it,
                        // then resets the field to the per-job name and runs that too, so the
                        // tasks from both queries end up in one collection.
                        job.GatheringTasks = GetGatheringTasks(conn, collector, gatheringJob);
                        // The reader is still positioned on the job row here, and its Id is read
                        // only after GetGatheringTasks has run its own readers on a second
                        // connection.
                        int gatheringJobId = recordset.GetInt32(recordset.GetOrdinal("Id"));

                        OleDbCommand cmd = new OleDbCommand();
                        cmd.CommandText = "ShgResetGatheringJobTasksLastRunState";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = conn;
                        transaction = conn.BeginTransaction();
                        cmd.Transaction = transaction;

                        cmd.Parameters.Add("@GatheringJobId", Convert.ToInt32(gatheringJobId));
                        cmd.ExecuteNonQuery();
                        transaction.Commit();
                    }
                    else
                    {
                        // The Id is captured before the reader is closed, because after Close no
                        // column can be read.
                        int gatheringJobId = recordset.GetInt32(recordset.GetOrdinal("Id"));
                        recordset.Close();
                        OleDbCommand cmd = new OleDbCommand();
                        cmd.CommandText = "ShgDeleteGatheringJobTasks";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Connection = conn;
                        transaction = conn.BeginTransaction();
                        cmd.Transaction = transaction;

                        cmd.Parameters.Add("@GatheringJobId", Convert.ToInt32(gatheringJobId));
                        cmd.ExecuteNonQuery();
                        // The write command is already in the open transaction on conn, so the
                        // task deletion above and the task inserts made inside commit or roll back
                        // together. The server list is read over a separate connection.
                        job.GatheringTasks = GenerateGatheringTasksForAllServers(cmd, gatheringJobId);
                        transaction.Commit();
                    }
                }
                // On the CollectFromAllServers path the reader is already closed, so it is closed
                // again only if still open.
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                if (transaction != null)
                {
                    transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                if ((conn != null) && (conn.State != ConnectionState.Closed))
                {
                    conn.Close();
                }
                m_Connection.Close();
            }
            return job;
        }

        public void GetDefaultCredentialsForCollectors(out String userName, out String password)
        {
            OleDbDataReader recordset = null;
            userName = null;
            password = null;
            try
            {
                m_Connection.Open();

                OleDbCommand command = new OleDbCommand("ShgGetDefaultCollectorCredentials", m_Connection);
                command.CommandType = CommandType.StoredProcedure;
                recordset = command.ExecuteReader();
                if (recordset.HasRows && recordset.Read())
                {
                    userName = recordset.IsDBNull(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME)) ? null : recordset[COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME].ToString();
                    using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                    {
                        // The password is returned only when both the username and the password
                        // are non-null. The stored value is passed through EncryptX together with
                        // the username, the same call that SetDefaultCredentialsForCollector uses
                        // when it stores the password.
                        if (!recordset.IsDBNull(recordset.GetOrdinal(COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME)) && !recordset.IsDBNull(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME)))
                        {
                            password = cryptoWrapper.EncryptX(recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME)), recordset.GetString(recordset.GetOrdinal(COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME)));
                        }
                        else
                        {
                            password = null;
                        }
                    }
                }
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                return;
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                m_Connection.Close();
            }
        }

        public string GetDataProviderType()
        {
            return "Jet";
        }

        #endregion

        #region private methods

        private IStorageConnectionInfo GetStorageConnectionInfo(OleDbConnection connection, ICollector collector, IGatheringJob gatheringJob)
        {
            IStatisticDbInfo statisticDbInfo = null;
            String collectorGuid = collector.ID;
            String scheduleGuid = gatheringJob.ID;
            OleDbDataReader recordset = null;
            try
            {
                OleDbCommand command = new OleDbCommand("ShgGetReportingDBForCollectorAndJob", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@CollectorGuid", OleDbType.Guid);
                command.Parameters["@CollectorGuid"].Value = new Guid(collectorGuid);

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(scheduleGuid);

                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    statisticDbInfo = new StatisticDbInfo();
                    statisticDbInfo.DataHost = recordset.GetString(recordset.GetOrdinal(REP_DB_SERVER_NAME));
                    statisticDbInfo.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                    statisticDbInfo.StoreName = GetDatabaseFullPath(recordset.GetString(recordset.GetOrdinal(REP_DB_DB_NAME)));
                    statisticDbInfo.UseCurrentCredentials = recordset.GetBoolean(recordset.GetOrdinal(REP_DB_IS_USE_TRUSTED_CONNECTION));

                    statisticDbInfo.EnableAutoPurgingData = recordset.GetBoolean(recordset.GetOrdinal(REP_DB_ENABLE_AUTO_PURGING));
                    object prop = recordset[REP_DB_PURGE_OLDER_THAN];
                    statisticDbInfo.PurgeDataOlderThanValue = (prop == DBNull.Value) ? -1 : Convert.ToInt32(prop);
                    prop = recordset[REP_DB_PURGE_OLDER_THAN_TYPE];
                    statisticDbInfo.PurgeDataOlderThanValueType = (TimeInterval)((prop != DBNull.Value) ? Convert.ToByte(prop) : -1);
                    prop = recordset["RunCleanupEveryValue"];
                    statisticDbInfo.RunCleanupEveryValue = (prop == DBNull.Value) ? -1 : Convert.ToInt32(prop);
                    prop = recordset["RunCleanupEveryValueType"];
                    statisticDbInfo.RunCleanupEveryValueType = (TimeInterval)((prop != DBNull.Value) ? Convert.ToByte(prop) : -1);
                    if (!statisticDbInfo.UseCurrentCredentials)
                    {
                        statisticDbInfo.DataUserName = recordset.GetString(recordset.GetOrdinal(REP_DB_DB_USER));
                        //Decrypt password
                        using (CryptoWrapper cryptoWrapper = new CryptoWrapper())
                        {
                            statisticDbInfo.DataPassword = cryptoWrapper.DecryptString(recordset.GetString(recordset.GetOrdinal(REP_DB_DB_PASSWORD)));
                        }
                    }
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                m_Logger.LogError(ex);
                throw ex;
            }
            return statisticDbInfo;
        }

        private Collector GetCollectorFromDB(OleDbConnection connection, ICollector collector)
        {
            ICollector coll = null;
            OleDbDataReader recordset = null;
            OleDbConnection conn = null;
            try
            {
                OleDbCommand command = new OleDbCommand("ShgGetCollectorFromDB", connection);
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.Add("@Guid", OleDbType.Guid);
                command.Parameters["@Guid"].Value = new Guid(collector.ID);

                recordset = command.ExecuteReader();

                if (recordset.HasRows && recordset.Read())
                {
                    coll = new Collector();
                    coll.ID = collector.ID;
                    coll.Name = recordset.GetString(recordset.GetOrdinal("Name"));
                    coll.CollectorPath = recordset.GetString(recordset.GetOrdinal(REP_COLLECTOR_COLLECTOR_PATH));
                    // A new connection is opened on every call, even though one is passed in, and
                    // it is closed in the finally block.
                    conn = new OleDbConnection(GetConnectionString());
                    conn.Open();
                    coll.Server = GetServerFromDB(conn, recordset.GetInt32(recordset.GetOrdinal("ServerId")), GetConnectionString());
                }
                recordset.Close();
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                if ((conn != null) && (conn.State != ConnectionState.Closed))
                {
                    conn.Close();
                }
            }
            return ((Collector)coll);
        }

        private GatheringTasks GetGatheringTasks(OleDbConnection connection, ICollector collector, IGatheringJob gatheringJob)
        {
            GatheringTasks gatheringTasks = new GatheringTasks();
            FillGatheringTasks(connection, collector, gatheringTasks, gatheringJob);

            // The shared field selects the query. When it names the collector-specific procedure,
            // a second pass is appended with the per-job procedure, and the field is reset so that
            // later callers start from the per-job query.
            if (m_GetGatheringTaskProcedureName == SHG_GET_GATHERING_TASKS_FOR_JOB_FOR_COLLECTOR)
            {
                m_GetGatheringTaskProcedureName = SHG_GET_GATHERING_TASKS_FOR_JOB;
                FillGatheringTasks(connection, collector, gatheringTasks, gatheringJob);
            }
            return gatheringTasks;
        }

        private void FillGatheringTasks(OleDbConnection connection, ICollector collector, GatheringTasks tasks, IGatheringJob gatheringJob)
        {
            OleDbDataReader recordset = null;
            try
            {
                // The procedure name comes from the instance field
                // m_GetGatheringTaskProcedureName, so callers must set that field before every
                // call. Two interleaved calls on one instance would read each other's choice.
                OleDbCommand command = new OleDbCommand(m_GetGatheringTaskProcedureName, connection);
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.Add("@GatheringJobGuid", OleDbType.Guid);
                command.Parameters["@GatheringJobGuid"].Value = new Guid(gatheringJob.ID);
                
                recordset = command.ExecuteReader();
                if (recordset.HasRows)
                {
                    while (recordset.Read())
                    {

                        GatheringTask gatheringTask = new GatheringTask();
                        gatheringTask.ID = recordset.GetValue(recordset.GetOrdinal("Guid")).ToString();
                        gatheringTask.IsHiddenFromUser = Convert.ToBoolean(recordset.GetValue(recordset.GetOrdinal(REP_TASK_IS_HIDDEN)));
                        if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunDate")))
                        {
                            gatheringTask.LastRunDate = recordset.GetDateTime(recordset.GetOrdinal("LastRunDate"));
                        }
                        else
                        {
                            gatheringTask.LastRunDate = DateTime.MinValue;
                        }

                        if (!recordset.IsDBNull(recordset.GetOrdinal("LastRunState")))
                        {
                            gatheringTask.LastRunStatus = (GatheringTaskState)Convert.ToInt32(recordset.GetValue(recordset.GetOrdinal("LastRunState")));
                        }
                        if (!recordset.IsDBNull(recordset.GetOrdinal(REP_TASK_LAST_RUN_STATE_DESCRIPTION)))
                        {
                            gatheringTask.LastRunStatusDescription = recordset.GetString(recordset.GetOrdinal(REP_TASK_LAST_RUN_STATE_DESCRIPTION));
                        }
                        Server spSrv = new Server();
                        spSrv.ServerName = recordset.GetString(recordset.GetOrdinal("Name"));
                        spSrv.Port = recordset.GetInt32(recordset.GetOrdinal(SERVER_I_PORT));
                        spSrv.Domain = recordset.GetString(recordset.GetOrdinal(SERVER_DOMAIN));
                        if (!recordset.IsDBNull(recordset.GetOrdinal(SERVER_HOST_NAME)))
                            spSrv.AccessHostName = recordset.GetString(recordset.GetOrdinal(SERVER_HOST_NAME)); 
                        if (recordset.IsDBNull(recordset.GetOrdinal(E_SP_VS_ALIAS)))
                        {
                            // When there is no alias, the alias is built as "name:port", for
                            // example "web01:80".
                            spSrv.Alias = string.Format("{0}:{1}", spSrv.ServerName, spSrv.Port.ToString());
                        }
                        else
                        {
                            spSrv.Alias = recordset.GetString(recordset.GetOrdinal(E_SP_VS_ALIAS));
                        }

                        gatheringTask.SharePointServer = spSrv;
                        tasks.Add(gatheringTask);
                    }
                }

                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
        }

        private GatheringTasks GenerateGatheringTasksForAllServers(OleDbCommand writeCommand, int gatheringJobId)
        {
            GatheringTasks gatheringTasks = new GatheringTasks();

            OleDbDataReader recordset = null;
            OleDbConnection rsConnection = null;

            try
            {
                // The server rows are read over their own connection while writeCommand inserts
                // over the caller's transactional connection. This keeps the open reader and the
                // inserts on different connections.
                rsConnection = new OleDbConnection(GetConnectionString());
                rsConnection.Open();

                OleDbCommand rsCommand = new OleDbCommand();
                rsCommand.Connection = rsConnection;
                rsCommand.CommandType = CommandType.StoredProcedure;

                rsCommand.Parameters.Clear();
                rsCommand.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(String.Empty, false)));

                rsCommand.CommandText = "ShgLoadServersInstances";
                recordset = rsCommand.ExecuteReader();

                writeCommand.CommandText = "ShgAppendGatheringJobTask";
                writeCommand.CommandType = CommandType.StoredProcedure;
                writeCommand.Parameters.Clear();
                writeCommand.Parameters.Add("@GatheringJobId", Convert.ToInt32(gatheringJobId));
                writeCommand.Parameters.Add("@TypeId", Convert.ToInt32(GetServerType(String.Empty, false)));
 
                writeCommand.Parameters.Add("@Guid", OleDbType.Guid);
                writeCommand.Parameters.Add("@Name", OleDbType.VarChar);
                writeCommand.Parameters.Add("@Port", OleDbType.Integer);
                writeCommand.Parameters.Add("@IsHiddenFromUser", OleDbType.Boolean);
                writeCommand.Parameters.Add(String.Format("@{0}", SERVER_HOST_NAME), OleDbType.VarChar);

                // Instance rows are inserted as visible tasks first. The sibling rows from the
                // second query are then inserted with IsHiddenFromUser set to true.
                GenerateGatheringTasksByServers(recordset, writeCommand, gatheringTasks, gatheringJobId, false);
                recordset.Close();

                rsCommand.CommandText = "ShgLoadServersBrotherInstances";
                recordset = rsCommand.ExecuteReader();

                GenerateGatheringTasksByServers(recordset, writeCommand, gatheringTasks, gatheringJobId, true);
                recordset.Close();

                return gatheringTasks;
            }
            catch (Exception ex)
            {
                if ((recordset != null) && (!recordset.IsClosed))
                {
                    recordset.Close();
                }
                throw ex;
            }
            finally
            {
                if (rsConnection != null)
                {
                    rsConnection.Close();
                }
            }
        }

        private Server CreateObjectServerFromRecordset(OleDbDataReader data)
        {
            Server server = new Server();
            server.ServerName = data.GetString(data.GetOrdinal("Name"));
            server.Domain = data.GetString(data.GetOrdinal(SERVER_DOMAIN));
            if (!data.IsDBNull(data.GetOrdinal(SERVER_HOST_NAME)))
                server.AccessHostName = data.GetString(data.GetOrdinal(SERVER_HOST_NAME));
            server.Port = data.GetInt32(data.GetOrdinal(SERVER_I_PORT));
            if (!data.IsDBNull(data.GetOrdinal(SERVER_DCNAME)))
            {
                server.DCName = data.GetString(data.GetOrdinal(SERVER_DCNAME));
            }
            if (data.IsDBNull(data.GetOrdinal(E_SP_VS_ALIAS)))
            {
                server.Alias = string.Format("{0}:{1}", server.ServerName, server.Port.ToString());
            }
            else
            {
                server.Alias = data.GetString(data.GetOrdinal(E_SP_VS_ALIAS));
            }

            return server;
        }

        private String GetDatabaseFullPath(String databaseName)
        {
            // A name with no backslash is treated as relative to the install folder, for example
            // "rep.mdb" becomes "<install>\rep.mdb". Any name containing a backslash is returned
            // unchanged.
            if (databaseName.IndexOf("\\") < 0)
            {
                return Path.Combine(SystemHelper.ConsoleInstallPath, databaseName);
            }
            return databaseName;
        }

        private void GenerateGatheringTasksByServers(OleDbDataReader dataReader, OleDbCommand writeCommand, GatheringTasks tasks, int gatheringJobId, bool isHiddenFromUser)
        {
            if (dataReader.HasRows)
            {
                String guidParameter = "@Guid";
                String nameParameter = "@Name";
                String portParameter = "@Port";
                String isHiddenFromUserParameter = "@IsHiddenFromUser";
                String accessHostNameParameter = String.Format("@{0}", SERVER_HOST_NAME);

                while (dataReader.Read())
                {
                    GatheringTask gatheringTask = new GatheringTask();
                    gatheringTask.SharePointServer = CreateObjectServerFromRecordset(dataReader);
                    gatheringTask.IsHiddenFromUser = isHiddenFromUser;

                    // The task ID is read straight from a newly built GatheringTask, so this
                    // relies on the GatheringTask constructor filling in a Guid-parseable ID. The
                    // same value goes to the database and into the returned list.
                    writeCommand.Parameters[guidParameter].Value = new Guid(gatheringTask.ID);
                    writeCommand.Parameters[nameParameter].Value = gatheringTask.SharePointServer.ServerName;
                    writeCommand.Parameters[portParameter].Value = gatheringTask.SharePointServer.Port;
                    writeCommand.Parameters[isHiddenFromUserParameter].Value = gatheringTask.IsHiddenFromUser;
                    writeCommand.Parameters[accessHostNameParameter].Value = (object)gatheringTask.SharePointServer.AccessHostName ?? DBNull.Value;
                    writeCommand.ExecuteNonQuery();

                    tasks.Add(gatheringTask);
                }
            }
        }
        #endregion //private methods
    }
}
