/*
 * Reads and writes server configuration in a Jet database file through OLE DB stored queries,
 * backed by a large set of column-name and type constants. Connect records the connection info and
 * checks that the file opens. The load and save methods then reopen the shared m_Connection and
 * close it when done, opening extra connections while a reader still holds the first one. Loading
 * fills a Server from each server row, then adds its additional parameters and child instances
 * from further queries. Saving gives each server its own transaction and passes it to
 * SetServerToDB, which reuses one OleDbCommand to insert or update the physical server, its
 * instance, its virtual-server link, its child instances and its additional parameters. Passwords
 * and secure parameters are encrypted with CryptoWrapper when written and decrypted when read.
 */
using System;
using System.Data;
using System.Collections;
using Quest.PinaColada.ConfigurationStorage;
using Quest.PinaColada;
using Quest.SharePoint.Management;
using Quest.PinaColada.Utils;
using System.Data.OleDb;

namespace Quest.SharePoint.DataProvider.Jet
{
	/// <summary>
	/// Base store for the Jet provider. Connect must run before any load or save, because
	/// m_Connection is created only there.
	/// </summary>
	public class DataProviderConfigurationStoreBase : ConfigurationStoreBase
	{
		#region Constants
		#region tables' columns' names

		/// <summary>
		/// Column-name strings. They must match the names the stored queries return, because rows
		/// are read with GetOrdinal on these exact strings.
		/// </summary>
		internal const string JOB_ID = "Id";
		internal const string JOB_GUID = "Guid";
		internal const string JOB_NAME = "Name";
		internal const string JOB_DESCRIPTION = "Description";
		internal const string JOB_TYPE_ID = "TypeId";
		internal const string JOB_ENABLED = "Enabled";
		internal const string JOB_START_TIME = "StartTime";
		internal const string JOB_SOURCE_SERVER_ID = "SourceServerId";
		internal const string JOB_TARGET_SERVER_ID = "TargetServerId";
		internal const string JOB_SOURCE_AGENT_ID = "SourceAgentId";
		internal const string JOB_TARGET_AGENT_ID = "TargetAgentId";
		internal const string JOB_STATE_FOR_SOURCE_AGENT = "StateForSourceAgent";
		internal const string JOB_STATE_FOR_TARGET_AGENT = "StateForTargetAgent";
		internal const string JOB_TEMPLATE_ID = "TemplateId";
		internal const string JOB_IS_DELETED = "IsDeleted";

		/// <summary>
		/// SERVER_ columns are read by FillServerObjectFromDataReader. SERVER_ID and SERVER_I_ID
		/// share the value "Id", so the same ordinal lookup works on both server rows and instance
		/// rows.
		/// </summary>
		internal const string SERVER_ID = "Id";
		internal const string SERVER_NAME = "Name";
		internal const string SERVER_TYPE_ID = "TypeId";
		internal const string SERVER_DOMAIN = "Domain";
		internal const string SERVER_HOST_NAME = "AccessHostName";
		internal const string SERVER_DCNAME = "DCName";
		internal const string SERVER_DATA_SERVER_USER_NAME = "DataServerUserName";
		internal const string SERVER_DATA_SERVER_USER_PSW = "DataServerUserPsw";
		internal const string SERVER_DATA_SERVER_USE_CURRENT_CREDENTIALS =
			"DataServerUseCurrentCredentials";

		/// <summary>
		/// Instance columns. SERVER_I_PORT and SERVER_I_NEEDUSESSL are read when instances are
		/// loaded, and SERVER_I_ID is read back after an instance is looked up or appended.
		/// </summary>
		internal const string SERVER_I_ID = "Id";
		internal const string SERVER_I_SERVER_ID = "ServerId";
		internal const string SERVER_I_PORT = "Port";
		internal const string SERVER_I_NEEDUSESSL = "NeedUseSSL";

		/// <summary>
		/// Additional-parameter columns. AP_IS_SECURE_VALUE tells the read helpers whether
		/// AP_PARAMETER_VALUE holds encrypted text.
		/// </summary>
		internal const string AP_REFERENCE_ID = "ReferenceId";
		internal const string AP_OWNER_TYPE_ID = "OwnerTypeId";
		internal const string AP_PARAMETER_NAME = "ParameterName";
		internal const string AP_PARAMETER_VALUE = "ParameterValue";
		internal const string AP_IS_SECURE_VALUE = "IsSecureValue";

		internal const string AGENTS_ID = "Id";
		internal const string AGENTS_NAME = "Name";
		internal const string AGENTS_GUID = "Guid";
		internal const string AGENT_MIGRATION_TYPE = "MigrationType";
		internal const string AGENTS_TYPE_ID = "TypeId";
		internal const string AGENTS_SERVER_ID = "ServerId";
		internal const string AGENTS_STATE = "State";
		internal const string AGENTS_CONFIGURATOR_ID = "AgentConfiguratorId";
		internal const string AGENTS_IS_SOURCE = "IsSource";
		internal const string AGENT_QUERY_ADDITIONAL_FIELD_HOST = "Host";
		internal const string AGENTS_SERVICE_ACCOUNT = "ServiceAccount";
		internal const string AGENTS_SERVICE_PASSWORD = "ServicePassword";

		internal const string TASKS_ID = "Id";
		internal const string TASKS_GUID = "Guid";
		internal const string TASKS_FROM_ID = "FromId";
		internal const string TASKS_FROM_NAME = "FromName";
		internal const string TASKS_FROM_PATH = "FromPath";
		internal const string TASKS_FROM_TYPE = "FromType";
		internal const string TASKS_TO_ID = "ToId";
		internal const string TASKS_TO_NAME = "ToName";
		internal const string TASKS_TO_PATH = "ToPath";
		internal const string TASKS_TO_TYPE = "ToType";
		internal const string TASKS_MIGRATE_SUBITEM_CONTAINERS =
			"MigrateSubItemContainers";

		#region Job template

		internal const string JOB_TEMPLATES_ID = "Id";
		internal const string JOB_TEMPLATES_GUID = "Guid";
		internal const string JOB_TEMPLATES_MIGRATION_TYPE_ID = "MigrationTypeId";
		internal const string JOB_TEMPLATES_NAME = "Name";
		internal const string JOB_TEMPLATES_DESCRIPTION = "Description";
		internal const string JOB_TEMPLATES_IS_BASE = "IsBase";

		#region field mapping

		internal const string F_M_RULES_ID = "Id";
		internal const string F_M_RULES_JOB_TEMPLATE_ID = "JobTemplateId";
		internal const string F_M_RULES_SOURCE_ITEM_TYPE_ID = "SourceItemTypeId";
		internal const string F_M_RULES_TARGET_CONTAINER_ID = "TargetContainerId";

		internal const string W_K_OBJECTS_ID = "Id";
		internal const string W_K_OBJECTS_MIGRATION_TYPE_ID = "MigrationTypeId";
		internal const string W_K_OBJECTS_INTERNAL_TYPE_ID = "InternalTypeId";
		internal const string W_K_OBJECTS_DISPLAY_NAME = "DisplayName";
		internal const string W_K_OBJECTS_DESCRIPTION = "Description";

		internal const string FIELD_PAIRS_MAPPING_RULE_ID = "MappingRuleId";
		internal const string FIELD_PAIRS_SOURCE_FIELD_ID = "SourceFieldId";
		internal const string FIELD_PAIRS_TARGET_FIELD_ID = "TargetFieldId";

		internal const string ITEM_FIELDS_ID = "Id";
		internal const string ITEM_FIELDS_NAME = "Name";
		internal const string ITEM_FIELDS_OWNER_ID = "OwnerId";
		internal const string ITEM_FIELDS_DISPLAY_NAME = "DisplayName";
		internal const string ITEM_FILEDS_MAPPING_RULE_ID = "MappingRuleId";
		internal const string ITEM_FIELDS_IS_CUSTOM_FIELD = "IsCustomField";
		#endregion

		#region permission mapping

		internal const string P_M_RULES_ID = "Id";
		internal const string P_M_RULES_PERMISSIONS_MAPPING_SETTINGS_ID =
			"PermissionsMappingSettingsId";
		internal const string P_M_RULES_SOURCE_ITEM_CONTAINER_PERMISSIONS_ID =
			"SourceItemContainerPermissionId";
		internal const string P_M_RULES_SP_PERMISSIONS_MASK =
			"SPPermissionsMask";

		internal const string P_M_SETTINGS_ID = "Id";
		internal const string P_M_SETTINGS_JOB_TEMPLATE_ID = "JobTemplateId";
		internal const string P_M_SETTINGS_SITE_GROUP_FOR_MIGRATION_USERS =
			"SiteGroupForMigratingUsers";
		internal const string P_M_SETTINGS_MIGRATE_PERMISSIONS =
			"MigratePermissions";
		internal const string P_M_SETTINGS_SITE_GROUP_FOR_DEFAULT_USERS =
			"SiteGroupForDefaultUsers";
		internal const string P_M_SETTINGS_SITE_GROUP_FOR_ANANIMOUS_USERS =
			"SiteGroupForAnonymousUsers";
		internal const string P_M_SETTINGS_READ_SECURITY =
			"ReadSecurity";
		internal const string P_M_SETTINGS_WRITE_SECURITY =
			"WriteSecurity";

		internal const string SOURCE_ITEM_CONTAINER_PERMISSIONS_ID = "Id";
		internal const string SOURCE_ITEM_CONTAINER_PERMISSIONS_GUID = "Guid";
		internal const string SOURCE_ITEM_CONTAINER_PERMISSIONS_NAME = "Name";

		internal const string TEMPLATES_ADDITIONAL_PARAMETERS_PERMISSIONS_MAPPING_SETTINGS_ID =
			"PermissionsMappingSettingsId";
		internal const string TEMPLATES_ADDITIONAL_PARAMETERS_PARAMETER_NAME =
			"ParameterName";
		internal const string TEMPLATES_ADDITIONAL_PARAMETERS_PARAMETER_VALUE =
			"ParameterValue";
		#endregion
		#endregion

		#region Queries Fields
		internal const string QUERY_F_M_RULES_SOURCE_ITEM_TYPE_ID = "SourceItemId";
		internal const string QUERY_F_M_RULES_SOURCE_ITEM_TYPE_NAME = "SourceItemName";
		internal const string QUERY_F_M_RULES_TARGET_ITEM_TYPE_ID = "TargetItemId";
		internal const string QUERY_F_M_RULES_TARGET_ITEM_TYPE_NAME = "TargetItemName";
		internal const string QUERY_F_P_SOURCE_FIELD_ID = "SourceFieldId";
		internal const string QUERY_F_P_SOURCE_FIELD_NAME = "SourceFieldName";
		internal const string QUERY_F_P_SOURCE_FIELD_DISPLAY_NAME = "SourceFieldDisplayName";
		internal const string QUERY_F_P_SOURCE_FIELD_IS_CUSTOM = "SourceFieldIsCustom";
		internal const string QUERY_F_P_TARGET_FIELD_ID = "TargetFieldId";
		internal const string QUERY_F_P_TARGET_FIELD_NAME = "TargetFieldName";
		internal const string QUERY_F_P_TARGET_FIELD_DISPLAY_NAME = "TargetFieldDisplayName";
		internal const string QUERY_F_P_TARGET_FIELD_IS_CUSTOM = "TargetFieldIsCustom";
		
		internal const string QUERY_PERMISSIONS_SETTINGS_SITE_GROUP_FOR_MU =
			"SiteGroupForMigratingUsers";
		internal const string QUERY_PERMISSIONS_SETTINGS_MIGRATE_PERMISSIONS =
			"MigratePermissions";
		internal const string QUERY_PERMISSIONS_SETTINGS_SITE_GROUP_FOR_DEFAULT_USERS =
			"SiteGroupForDefaultUsers";
		internal const string QUERY_PERMISSIONS_SETTINGS_SITE_GROUP_FOR_ANANIMOUS_USERS =
			"SiteGroupForAnonymousUsers";
		internal const string QUERY_PERMISSIONS_SETTINGS_READ_SECURITY =
			"ReadSecurity";
		internal const string QUERY_PERMISSIONS_SETTINGS_WRITE_SECURITY =
			"WriteSecurity";
		
		internal const string QUERY_PERMISSIONS_MAPPING_RULE_CONTAINER_ID = "PermissionsContainerId";
		internal const string QUERY_PERMISSIONS_MAPPING_RULE_CONTAINER_NAME = "PermissionsContainerName";
		internal const string QUERY_PERMISSIONS_MAPPING_RULE_SP_PERMISSIONS_MASK = "SPPErmissionsMask";
		#endregion

		internal const string QUERY_JOBS_TEMPLATE_GUID = "TemplateGuid";
		#endregion

		#region Tasks
		internal const string QUERY_TASKS_FROM_OBJECT_TYPE = "FromObjectType";
		internal const string QUERY_TASKS_TO_OBJECT_TYPE = "ToObjectType";
		#endregion

		#region Gathering

		internal const string QUERY_G_J_GUID = "GatheringJobGuid";
		internal const string QUERY_G_J_ID = "GatheringJobId";
		internal const string QUERY_COLLECTOR_GUID = "CollectorGuid";
		internal const string QUERY_G_TASK_GUID = "GatheringTaskGuid";
		#endregion


		#region Report

		internal const string QUERY_REP_DEF_USER_NAME =
			"DefaultUserAccountParameterName";
		internal const string QUERY_REP_DEF_PASSWORD =
			"DefaultPasswordParameterName";

		#endregion

		#region Table names

		internal const int TABLE_JOB_ID = 1;
		internal const int TABLE_SERVERS_ID = 2;
		internal const int TABLE_AGENTS_ID = 3;
		internal const int TABLE_TASKS_ID = 4;

		#endregion

		internal const string AGENT_TYPE_AGENT_CONFIGURATOR = "1";
		#endregion

		#region Reporting constants

		#region SHOULD_GATHER_PARAMETER params

		internal const string SHG_GL_PARAM_COMPONENT_ID = "ComponentId";
		internal const string SHG_GL_PARAM_PARAMETER_NAME = "ParameterName";
		internal const string SHG_GL_PARAM_PARAMETER_VALUE = "ParameterValue";

		#endregion

		#region Resport Connection Info
		internal const string REP_DB_ID = "Id";
		internal const string REP_DB_GUID = "Guid";
		internal const string REP_DB_SERVER_NAME = "ServerName";
		internal const string REP_DB_DB_NAME = "DBName";
		internal const string REP_DB_IS_USE_TRUSTED_CONNECTION = "IsUseTrustedConnection";
		internal const string REP_DB_DB_DOMAIN = "DBDomain";
		internal const string REP_DB_DB_USER = "DBUser";
		internal const string REP_DB_DB_PASSWORD = "DBPassword";
		internal const string REP_DB_IS_DEFAULT = "IsDefault";
		internal const string REP_DB_ENABLE_AUTO_PURGING = "EnableAutoPurgingData";
		internal const string REP_DB_PURGE_OLDER_THAN = "PurgeDataOlderThanValue";
		internal const string REP_DB_PURGE_OLDER_THAN_TYPE = "PurgeDataOlderThanValueType";
		#endregion

		#region Gathering
		
		internal const string REP_G_JOB_ID = "Id";
		internal const string REP_G_JOB_GUID = "Guid";
		internal const string REP_G_JOB_NAME = "Name";
		internal const string REP_G_JOB_DESCRIPTION = "Description";
		internal const string REP_G_JOB_WHAT_TO_COLLECT_MASK = "WhatToCollectMask";
		internal const string REP_G_JOB_COLLECT_FROM_ALL_SERVERS = "CollectFromAllServers";
		internal const string REP_G_JOB_COLLECTOR_ID = "CollectorId";
		internal const string REP_G_JOB_REPORT_DB_ID = "ReportDBId";
		internal const string REP_G_JOB_IS_USE_PARENT_COLLECTOR_ACCOUNT = "IsUseParentCollectorAccount";
		internal const string REP_G_JOB_COLLECTOR_ACCOUNT_USER_NAME = "CollectorAccountUserName";
		internal const string REP_G_JOB_COLLECTOR_ACCOUNT_PASSWORD = "CollectorAccountPassword";
		internal const string REP_G_JOB_LAST_RUN_DATE = "LastRunDate";
		internal const string REP_G_JOB_LAST_RUN_STATE = "LastRunState";
		internal const string REP_G_JOB_PRE_CONFIGURE_SP_SERVERS = "PreConfigureSPServers";

		internal const string REP_COLLECTOR_ID = "Id";
		internal const string REP_COLLECTOR_GUID = "Guid";
		internal const string REP_COLLECTOR_NAME = "Name";
		internal const string REP_COLLECTOR_SERVER_ID = "ServerId";
		internal const string REP_COLLECTOR_COLLECTOR_PATH = "CollectorPath";

		internal const string REP_TASK_ID = "Id";
		internal const string REP_TASK_GUID = "Guid";
		internal const string REP_TASK_GATHERING_JOB_ID = "GatheringJobId";
		internal const string REP_TASK_INSTANCE_SERVER_ID = "InstanceServerId";
		internal const string REP_TASK_LAST_RUN_DATE = "LastRunDate";
		internal const string REP_TASK_LAST_RUN_STATE = "LastRunState";
		internal const string REP_TASK_LAST_RUN_STATE_DESCRIPTION = "LastRunStateDescription";
		internal const string REP_TASK_IS_HIDDEN = "IsHiddenFromUser";
		
		#endregion

		#region Enterprise load
		/// <summary>
		/// Virtual-server columns. A null E_SP_VS_ALIAS makes the loaders build the alias as
		/// name:port, and SetServerToDB reads E_SP_VS_SERVER_INSTANCE_ID to find the instance that
		/// owns a virtual server.
		/// </summary>
		internal const string E_SP_VS_ID = "Id";
		internal const string E_SP_VS_GUID = "Guid";
		internal const string E_SP_VS_SERVER_INSTANCE_ID = "ServerInstanceId";
		internal const string E_SP_VS_ALIAS = "Alias";
		#endregion

		internal const int TYPE_EXCHANGE_SERVER = 1;
		internal const int TYPE_SHARE_POINT_SERVER = 2;
		internal const int TYPE_COLLECTOR_HOST = 3;

		/// <summary>
		/// GetServerType compares this value after parsing it into a Guid, so an input that differs
		/// only in letter case or has no braces still matches.
		/// </summary>
		internal const string EXCHANGE_MIGRATION_TYPE_ID =
			"{6EBF2760-1EA9-464c-B77C-7F1D68FE37FD}";
		internal const string REPORTING_GUID =
			"{98EB0C84-4118-4f74-8E62-D1CA1667CF4E}";
		#endregion

		#region props
		/// <summary>
		/// Taken from a named logger instance in the constructor. Every method below writes its
		/// trace and errors through it.
		/// </summary>
		protected internal ILogger m_Logger = null;
		/// <summary>
		/// Created in Connect and left closed. Each load and save method opens it and closes it in
		/// finally, so it must be closed on entry, because OleDbConnection.Open throws on a
		/// connection that is already open.
		/// </summary>
		protected internal OleDbConnection m_Connection = null;
		/// <summary>
		/// Source of StoreName for GetConnectionString. The extra connections in the load methods
		/// are built from it each time they are opened.
		/// </summary>
		protected internal IStorageConnectionInfo m_ConnectionInfo = null;
		public const string REP_DEFAULT_USERNAME_PARAMETER_NAME = "RepDefUserAccount";
		public const string REP_DEFAULT_PASSWORD_PARAMETER_NAME = "RepDefPassword";

		public const string COLLECTOR_DEFAULT_USERNAME_PAREMETER_NAME = "CollectorDefUserAccount";
		public const string COLLECTOR_DEFAULT_PASSWORD_PARAMETER_NAME = "CollectorDefPassword";

		private Hashtable m_ServerInstanceIds = new Hashtable();
		#endregion

		/// <summary>
		/// Internal constructor, so only this assembly can create the store. It obtains the logger
		/// and leaves the connection fields null until Connect runs.
		/// </summary>
		internal DataProviderConfigurationStoreBase()
		{
			m_Logger = Quest.PinaColada.Utils.Logger.Instances("Quest.PinaColada.ConfigurationStorage");
		}

		#region abstract methods
		/// <summary>
		/// Opens and then closes a connection to prove the database file is reachable. The open
		/// connection object stays in m_Connection for later methods, and a failure is logged in
		/// wrapped form before the exception propagates.
		/// </summary>
		public override void Connect(IStorageConnectionInfo connectionInfo)
		{
			m_Logger.LogInfo(string.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS", null),
				"Connect", "ConnectionInfo: " + connectionInfo.DataHost + "|"+ connectionInfo.StoreName + "|" + connectionInfo.DataUserName), SeverityEnum.Info);

			m_Logger.LogInfo(Language.GetString("INFO_CFG_CREATE_CONNECT_STRING", null), SeverityEnum.Debug);
			m_ConnectionInfo = connectionInfo;
			// m_ConnectionInfo must be set first, because GetConnectionString reads StoreName from
			// it.
			string connectionString = GetConnectionString();

			m_Logger.LogInfo(Language.GetString("INFO_CFG_SQL_CONNECT", null), SeverityEnum.Info);
			m_Connection = new OleDbConnection(connectionString);
			try
			{
				m_Connection.Open();
			}
			catch (Exception exception)
			{
				Exception resultException = new Exception(Language.GetString(
					"ERROR_CFG_SQL_CONNECT", null), exception);
				m_Logger.LogError(resultException, SeverityEnum.Severe, true);
				throw exception;
			}
			finally
			{
				m_Logger.LogInfo(Language.GetString("INFO_CFG_SQL_CLOSE_CONNECTION", null), SeverityEnum.Debug);
				// Runs on success as well, so after Connect returns the connection exists but is
				// closed.
				m_Connection.Close();
			}
		}
		#endregion
		#region Virtual properties
		/// <summary>
		/// Setting this changes the file that the extra connections in the load methods open.
		/// m_Connection keeps the connection string it was built with until Connect runs again.
		/// </summary>
		public virtual IStorageConnectionInfo ConnectionInfo
		{
			get
			{
				return m_ConnectionInfo;
			}
			set
			{
				m_ConnectionInfo = value;
			}
		}
		#endregion

		#region Data preservation method
		/// <summary>
		/// Loads every server of the type chosen by GetServerType. A server whose load fails is
		/// logged as a warning and left out, so the result can be shorter than the id list, or
		/// empty.
		/// </summary>
		internal Servers LoadAvailableServers(string migrationTypeId, bool isSource)
		{
			Servers servers = new Servers();
			OleDbDataReader reader = null;
			OleDbConnection connection = null;
			try
			{
				m_Connection.Open();
				//call SP
				OleDbCommand command = new OleDbCommand(
					"ShgGetServersIdByTypeId", m_Connection);
				command.CommandType = CommandType.StoredProcedure;
				// With isSource true, migrationTypeId must parse as a Guid, otherwise the Guid
				// constructor in GetServerType throws before the query runs.
				command.Parameters.Add("@TypeId", Convert.ToInt32(
					GetServerType(migrationTypeId, isSource)));

				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					// A second connection is needed because an open data reader occupies
					// m_Connection, and a connection cannot run another command until that reader
					// closes. GetServerFromDB opens a third connection of its own for the same
					// reason.
					connection = new OleDbConnection(GetConnectionString());
					connection.Open();

					while (reader.Read())
					{
						// Each server is loaded in its own try block, so one bad row does not stop
						// the rest.
						try
						{
							Server server = GetServerFromDB(connection, reader.GetInt32(
								reader.GetOrdinal(SERVER_ID)), GetConnectionString());
							servers.Add(server);
						}
						catch (Exception exception)
						{
							//I have to log exception
							m_Logger.LogError(exception, SeverityEnum.Warning);
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			finally
			{
				m_Connection.Close();
				if (reader != null)
					reader.Close();
				if (connection != null && connection.State != ConnectionState.Closed)
					connection.Close();
			}
			return servers;
		}
		/// <summary>
		/// Loads servers of type 2 together with their virtual-server alias, port, SSL flag,
		/// additional parameters and instances, reading them from a query that already joins server
		/// and instance data.
		/// </summary>
		internal Servers LoadAvailableSPServers()
		{
			Servers servers = new Servers();
			OleDbDataReader reader = null;
			OleDbConnection connection = null;
			OleDbDataReader serverInstanceReader = null;

			try
			{
				m_Connection.Open();
				//call SP
				OleDbCommand command = new OleDbCommand(
					"ShgGetEnterpriseLoadSPServersFromDB", m_Connection);
				command.CommandType = CommandType.StoredProcedure;
				// GetServerType("", false) returns TYPE_SHARE_POINT_SERVER (2) without parsing the
				// empty string, because the non-source branch returns first.
				command.Parameters.Add("@TypeId", Convert.ToInt32(
					GetServerType("", false)));

				reader = command.ExecuteReader();
				if (reader.HasRows)
				{
					connection = new OleDbConnection(GetConnectionString());
					connection.Open();

					while (reader.Read())
					{
						try
						{
							Server server = new Server();

							FillServerObjectFromDataReader(server, reader);

							// Overwrites the ID that FillServerObjectFromDataReader set from the
							// integer Id with the text of the Guid column. The integer Id is still
							// read below for the parameter and instance queries.
							server.ID = reader.GetValue(reader.GetOrdinal("Guid")).ToString();
							server.Port = reader.GetInt32(
								reader.GetOrdinal(SERVER_I_PORT));
							if (!reader.IsDBNull(reader.GetOrdinal(SERVER_HOST_NAME)))
							{
								server.AccessHostName = reader.GetString(
									reader.GetOrdinal(SERVER_HOST_NAME));
							}
							// A conversion failure, for example a DBNull value, is swallowed and
							// leaves NeedEncryption at the Server default.
							try
							{
								server.NeedEncryption = Convert.ToBoolean(reader[SERVER_I_NEEDUSESSL]);
							}
							catch
							{ ;}

							// Without a stored alias the alias is name:port. For example, Name
							// "web01" with Port 8080 gives "web01:8080".
							if (reader.IsDBNull(reader.GetOrdinal(E_SP_VS_ALIAS)))
							{
								server.Alias = string.Format("{0}:{1}",
									reader.GetString(reader.GetOrdinal("Name")),
									reader.GetInt32(
									reader.GetOrdinal(SERVER_I_PORT)).ToString()
									);
							}
							else
							{
								server.Alias = reader.GetString(
									reader.GetOrdinal(E_SP_VS_ALIAS));
							}
							// Runs on the second connection. It closes its own reader before
							// returning, so that connection is free again for the instance query
							// below.
							FillServerAdditionalParameters(server, connection,
								reader.GetInt32(reader.GetOrdinal("Id")));

							#region Get information about server virtual servers
							
							OleDbCommand serverInstanceCommand = new OleDbCommand(
								"ShgGetServerInstances", connection);
							serverInstanceCommand.CommandType = CommandType.StoredProcedure;

							serverInstanceCommand.Parameters.Clear();
							serverInstanceCommand.Parameters.Add("@ServerId", 
								Convert.ToInt32(reader.GetInt32(
								reader.GetOrdinal("Id"))));
							// This reader must be closed before the next row is processed (see the
							// Close call below), or the next FillServerAdditionalParameters call
							// on the same connection would fail.
							serverInstanceReader =
								serverInstanceCommand.ExecuteReader();

							if (serverInstanceReader.HasRows)
							{
								
								server.Servers = new Servers();
								while (serverInstanceReader.Read())
								{
									// Each instance copies the parent's name, host, domain, DC and
									// data-server credentials. It then takes its own Guid ID and
									// port, a host name if the column is not null, and an alias
									// that falls back to parent name:port.
									SPServerInfo instance = new SPServerInfo();

									instance.ID = serverInstanceReader.GetValue(
										serverInstanceReader.GetOrdinal("Guid")).ToString();
									instance.ServerName =
										server.ServerName;
									instance.AccessHostName = server.AccessHostName;
									instance.Domain = server.Domain;
									instance.DCName = server.DCName;
									instance.DataServerUserName = server.DataServerUserName;
									instance.DataServerUserPsw = server.DataServerUserPsw;
									instance.Port = serverInstanceReader.GetInt32(
										serverInstanceReader.GetOrdinal(SERVER_I_PORT));
									if (!serverInstanceReader.IsDBNull(
										serverInstanceReader.GetOrdinal(SERVER_HOST_NAME)))
									{
										instance.AccessHostName =
											serverInstanceReader.GetString(
											serverInstanceReader.GetOrdinal(SERVER_HOST_NAME));
									}
									if (serverInstanceReader.IsDBNull(
										serverInstanceReader.GetOrdinal(E_SP_VS_ALIAS)))
									{
										instance.Alias = string.Format("{0}:{1}",
											server.ServerName,
											instance.Port.ToString()
											);
									}
									else
									{
										instance.Alias = serverInstanceReader.GetString(
											serverInstanceReader.GetOrdinal(E_SP_VS_ALIAS));
									}

									instance.AdditionalParameters = server.AdditionalParameters;


									server.Servers.Add(instance);

								}


							}
							serverInstanceReader.Close();
							#endregion
							
							
							
							servers.Add(server);

						}
						catch (Exception exception)
						{
							// Closes the instance reader left open by a failed row so that the
							// shared connection can serve the next row. The failed server is not
							// added.
							if (serverInstanceReader != null && !serverInstanceReader.IsClosed)
							{
								serverInstanceReader.Close();
							}
							m_Logger.LogError(exception, SeverityEnum.Warning);
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			finally
			{
				if (reader != null)
					reader.Close();
				if (connection != null && connection.State != ConnectionState.Closed)
					connection.Close();
				m_Connection.Close();
			}
			return servers;
		}
		/// <summary>
		/// Saves each server in its own transaction on m_Connection. A failing server is rolled
		/// back and logged as Severe, and the loop goes on, so the caller learns of the failure
		/// only from the log. Only a failure outside the loop, such as opening the connection,
		/// propagates.
		/// </summary>
		internal void SaveServers(Servers servers)
		{
			m_ServerInstanceIds.Clear();
			OleDbTransaction transaction = null;
			OleDbDataReader reader = null;
			try
			{
				m_Connection.Open();
				OleDbCommand command = new OleDbCommand();
				command.Connection = m_Connection;

				foreach (IServer server in servers)
				{
					try
					{
						// The command is reused across servers, so it is rebound to each new
						// transaction. SetServerToDB runs all of its statements through this
						// command and therefore inside this transaction.
						transaction = m_Connection.BeginTransaction();
						command.Transaction = transaction;
						// The type is always 2 here, so every server saved by this method is
						// stored and looked up with type id 2.
						SetServerToDB(command, server, GetServerType("", false));
						transaction.Commit();
					}
					catch (Exception exception)
					{
						//I have to log exception
						if (transaction != null)
							transaction.Rollback();
						m_Logger.LogError(exception, SeverityEnum.Severe, true);
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			finally
			{
				if (reader != null && !reader.IsClosed)
					reader.Close();
				m_Connection.Close();
			}
		}
		#endregion

		#region Common methods

		/// <summary>
		/// Builds a Jet OLE DB connection string with StoreName as the data source. For example,
		/// StoreName "store.mdb" gives "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=store.mdb".
		/// Other fields of the connection info are not used.
		/// </summary>
		protected internal string GetConnectionString()
		{
			return string.Format(
				"Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}",
				m_ConnectionInfo.StoreName);
		}

		/// <summary>
		/// Reads one server by id over an open connection that is not busy. It adds additional
		/// parameters and instances through a further connection built from connectionString. If no
		/// row matches, an empty Server is returned rather than null. Readers are closed and the
		/// error is logged before it is rethrown.
		/// </summary>
		protected internal Server GetServerFromDB(OleDbConnection connection, int serverId, string connectionString)
		{
			m_Logger.LogInfo(string.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS", null),
				"getServerFromDB", "...," + serverId.ToString()), SeverityEnum.Debug);


			OleDbConnection cnn = null;
			OleDbDataReader dataReader = null;
			OleDbDataReader dataReaderServerInstance = null;
			OleDbDataReader dataReaderSP = null;

			try
			{
				Server server = new Server();
				
				
				OleDbCommand command = new OleDbCommand("ShgGetServerById",
				connection);
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Add("@ServerId",
					Convert.ToInt32(serverId));
				dataReader = command.ExecuteReader();
				if (dataReader.HasRows)
				{
					// The open dataReader holds the caller's connection, so the follow-up queries
					// need this separate connection. It is closed in finally.
					cnn = new OleDbConnection();
					cnn.ConnectionString = connectionString;
					cnn.Open();

					// If several rows come back, each refills the same Server object, so the
					// values of the last row win.
					while (dataReader.Read())
					{
						FillServerObjectFromDataReader(server, dataReader);

						FillServerAdditionalParameters(server, cnn, serverId);
					
						
						OleDbCommand serverInstanceCommand = new OleDbCommand(
							"ShgGetServerInstances", cnn);
						serverInstanceCommand.CommandType = CommandType.StoredProcedure;

						serverInstanceCommand.Parameters.Clear();
						serverInstanceCommand.Parameters.Add("@ServerId", 
							Convert.ToInt32(dataReader.GetInt32(
							dataReader.GetOrdinal("Id"))));
						dataReaderServerInstance = serverInstanceCommand.ExecuteReader();
							
						if (dataReaderServerInstance.HasRows)
						{
							server.Servers = new Servers();
							while (dataReaderServerInstance.Read())
							{
								SPServerInfo instance = new SPServerInfo();

								// Unlike LoadAvailableSPServers, instances built here get no ID,
								// and they do not inherit the parent's host name when their own
								// host column is null.
								instance.ServerName =
									server.ServerName;
								instance.Domain = server.Domain;
								instance.DCName = server.DCName;
								instance.DataServerUserName = server.DataServerUserName;
								instance.DataServerUserPsw = server.DataServerUserPsw;
								int hostNameOrdinal = dataReaderServerInstance.GetOrdinal(SERVER_HOST_NAME);
								if (!dataReaderServerInstance.IsDBNull(hostNameOrdinal))
								{
									instance.AccessHostName = dataReaderServerInstance.GetString(hostNameOrdinal);
								}

								instance.Port = dataReaderServerInstance.GetInt32(
									dataReaderServerInstance.GetOrdinal(SERVER_I_PORT));
								if (dataReaderServerInstance.IsDBNull(
									dataReaderServerInstance.GetOrdinal(E_SP_VS_ALIAS)))
								{
									instance.Alias = string.Format("{0}:{1}",
										server.ServerName,
										instance.Port.ToString()
										);
								}
								else
								{
									instance.Alias = dataReaderServerInstance.GetString(
										dataReaderServerInstance.GetOrdinal(E_SP_VS_ALIAS));
								}
								instance.AdditionalParameters = server.AdditionalParameters;

								server.Servers.Add(instance);

							}


						}
						// Closed inside the loop so that cnn is free for the next row's
						// additional-parameter query.
						dataReaderServerInstance.Close();


						
					}
				}
				dataReader.Close();
				return server;
			}
			catch (Exception exception)
			{
				if (dataReader != null && !dataReader.IsClosed)
				{
					dataReader.Close();
				}
				if (dataReaderServerInstance != null && !dataReaderServerInstance.IsClosed)
				{
					dataReaderServerInstance.Close();
				}
				if (dataReaderSP != null && !dataReaderSP.IsClosed)
				{
					dataReaderSP.Close();
				}
				m_Logger.LogError(exception, SeverityEnum.Severe);
				throw exception;
			}
			finally
			{
				if (cnn != null)
				{
					m_Logger.LogInfo(Language.GetString("INFO_CFG_SQL_CLOSE_CONNECTION", null), SeverityEnum.Debug);
					cnn.Close();
				}
			}
		}
		/// <summary>
		/// Maps a migration type and direction to a server type id. Target servers are always type
		/// 2. A source server is type 1 only when migrationTypeID parses to the same Guid as
		/// EXCHANGE_MIGRATION_TYPE_ID, and any other valid Guid gives type 2.
		/// </summary>
		protected internal int GetServerType(string migrationTypeID,
			bool isSource)
		{
			if (!isSource)
				return TYPE_SHARE_POINT_SERVER;
			if (new Guid(migrationTypeID) == new Guid(EXCHANGE_MIGRATION_TYPE_ID))
				return TYPE_EXCHANGE_SERVER;
			return TYPE_SHARE_POINT_SERVER;
		}

		/// <summary>
		/// Copies the base columns of a server row into server. Name, Domain and
		/// DataServerUseCurrentCredentials are read without a null check, so a null value in those
		/// columns throws. DC name, data-server user name and password are optional, and the
		/// password is decrypted.
		/// </summary>
		protected internal void FillServerObjectFromDataReader(Server server,
			OleDbDataReader dataReader)
		{
			server.ID = dataReader.GetInt32(
				dataReader.GetOrdinal(SERVER_ID)).ToString();
			server.ServerName = dataReader.GetString(
				dataReader.GetOrdinal(SERVER_NAME));
			server.Domain = dataReader.GetString(
				dataReader.GetOrdinal(SERVER_DOMAIN));
			if (!dataReader.IsDBNull(dataReader.GetOrdinal(SERVER_DCNAME)))
				server.DCName = dataReader.GetString(
					dataReader.GetOrdinal(SERVER_DCNAME));



			// The crypto object is disposed in finally, even when reading or decrypting throws.
			CryptoWrapper crypto = new CryptoWrapper();
			try
			{
				if (!dataReader.IsDBNull(dataReader.GetOrdinal(
					SERVER_DATA_SERVER_USER_NAME)))
				{
					server.DataServerUserName = dataReader.GetString(
						dataReader.GetOrdinal(
						SERVER_DATA_SERVER_USER_NAME));

				}
				if (!dataReader.IsDBNull(dataReader.GetOrdinal(
					SERVER_DATA_SERVER_USER_PSW)))
				{
					server.DataServerUserPsw = crypto.DecryptString(
						dataReader.GetString(dataReader.GetOrdinal(
						SERVER_DATA_SERVER_USER_PSW)));

				}
			}
			finally
			{
				if (crypto != null)
				{
					crypto.Dispose();
				}
			}
			server.DataServerUseCurrentCredentials = dataReader.GetBoolean(
				dataReader.GetOrdinal(SERVER_DATA_SERVER_USE_CURRENT_CREDENTIALS));
		}

		/// <summary>
		/// Loads the server's additional-parameter rows, those with ReferenceId equal to serverId
		/// and the Server owner type. The connection must be open and have no other reader active.
		/// </summary>
		protected internal void FillServerAdditionalParameters(Server server,
			OleDbConnection connection, int serverId)
		{
			OleDbDataReader dataReader = null;
			try
			{
				OleDbCommand command = new OleDbCommand();
				command.CommandText = "ShgGetAdditionalParametersByIds";
				command.Connection = connection;
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Clear();
				// OLE DB binds stored-query parameters by position, so the order of these Add
				// calls must match the query's parameter order. The names only label the
				// parameters.
				command.Parameters.Add("@ReferenceId", Convert.ToInt32(
					serverId));
				command.Parameters.Add("@OwnerTypeId", Convert.ToInt32(
					(int)OwnerType.Server));
				dataReader = command.ExecuteReader();

				if (dataReader.HasRows)
				{
					using (CryptoWrapper crypto = new CryptoWrapper())
					{
						while (dataReader.Read())
						{
							// The name column is cast to string, so a null parameter name throws
							// an invalid-cast error.
							switch ((string)dataReader.GetValue(
								dataReader.GetOrdinal("ParameterName")))
							{
								// NetUserName and NetUserPsw are routed to the dedicated
								// properties as plain strings. Every other name goes into
								// AdditionalParameters, keyed by its name.
								case "NetUserName":
									server.NetUserName =
										GetClearParameter(crypto, dataReader);
									break;
								case "NetUserPsw":
									server.NetUserPsw =
										GetClearParameter(crypto, dataReader);
									break;
								default:
									server.AdditionalParameters.Add(
										dataReader.GetValue(dataReader.GetOrdinal(
										"ParameterName")),
										GetObjectClearParameter(crypto, dataReader)
										);
									break;
							}
						}
					}
				}
			}
			catch (Exception exception)
			{
				throw exception;
			}
			finally
			{
				if (dataReader != null)
					dataReader.Close();
			}
		}
		/// <summary>
		/// Encrypts with a throwaway CryptoWrapper. If encryption fails for any reason, the input
		/// is returned unchanged.
		/// </summary>
		protected internal string EncryptString(string simpleString)
		{
			try
			{
				using (CryptoWrapper crypto = new CryptoWrapper())
				{
					return crypto.EncryptString(simpleString);
				}
			}
			catch (Exception)
			{
				return simpleString;
			}
		}
		/// <summary>
		/// Mirror of EncryptString: decrypts the value, and if decryption fails for any reason,
		/// returns the input as it was given.
		/// </summary>
		private string DecryptString(string encryptedString)
		{
			try
			{
				using (CryptoWrapper crypto = new CryptoWrapper())
				{
					return crypto.DecryptString(encryptedString);
				}
			}
			catch (Exception)
			{
				return encryptedString;
			}
		}
		/// <summary>
		/// Returns the parameter value wrapped in SecureObject when the row's secure flag is set,
		/// after decrypting it, and as a plain string otherwise. The flag column and the value
		/// column must not be null.
		/// </summary>
		protected internal object GetObjectClearParameter(CryptoWrapper crypto,
			OleDbDataReader data)
		{
			if (data.GetBoolean(data.GetOrdinal(AP_IS_SECURE_VALUE)))
			{
				return new SecureObject(
					crypto.DecryptString(
					data.GetString(data.GetOrdinal(
					AP_PARAMETER_VALUE))));
			}
			else
			{
				return data.GetString(
					data.GetOrdinal(AP_PARAMETER_VALUE));
			}


		}
		/// <summary>
		/// Same decision as GetObjectClearParameter, but the result is always a plain string,
		/// decrypted when the secure flag is set.
		/// </summary>
		protected internal string GetClearParameter(CryptoWrapper crypto,
			OleDbDataReader data)
		{
			string resultString;
			if (data.GetBoolean(data.GetOrdinal(AP_IS_SECURE_VALUE)))
			{
				resultString = crypto.DecryptString(
					data.GetString(data.GetOrdinal(
					AP_PARAMETER_VALUE)));
			}
			else
			{
				resultString = data.GetString(
					data.GetOrdinal(AP_PARAMETER_VALUE));
			}

			return resultString;

		}
		/// <summary>
		/// Inverse of GetObjectClearParameter. A SecureObject has its Value encrypted and gets
		/// isSecureValue true. Any other value is cast to string with isSecureValue false, so a
		/// string "abc" is stored as "abc", and a non-string object throws an invalid-cast error.
		/// </summary>
		protected internal string PrepareParameterToDB(CryptoWrapper crypto,
			object parameter, out bool isSecureValue)
		{
			string resultString = "";
			if (parameter is SecureObject)
			{
				resultString =
				crypto.EncryptString(((SecureObject)parameter).Value.ToString());
				isSecureValue = true;
			}
			else
			{
				resultString = (string)parameter;
				isSecureValue = false;
			}

			return resultString;

		}

		/// <summary>
		/// Inserts or updates one server and its related rows through the caller's command and
		/// transaction, and returns the server id. Every step overwrites CommandText, CommandType
		/// and Parameters, so the order of steps matters. An SPServerInfo marked as brother returns
		/// early, without writing NetUserName, NetUserPsw or additional parameters.
		/// </summary>
		protected internal int SetServerToDB(OleDbCommand command, IServer server, int typeId)
		{


			bool bContinue = false;

			m_Logger.LogInfo(string.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS", null),
				"SetServerToDB", "...,server: " + server.ServerName.ToString()), SeverityEnum.Debug);
			OleDbDataReader reader = null;
			SPServerInfo spInfo = null;
			int serverId = 0;
			// A server is identified by name, type and domain. The id found here is reused by
			// every later step.
			if (!IsServerExists(command, server, typeId, out serverId))
			{
				command.CommandText = "ShgAppendPhisicalServer";
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Clear();
				// OLE DB binds parameters by position, so these Add calls must stay in the order
				// of the append query's parameters. A null field is sent as DBNull.
				command.Parameters.Add("@Name", server.ServerName);
				command.Parameters.Add("@TypeId", Convert.ToInt32(typeId));

				if (server.Domain == null)
				{
					command.Parameters.Add("@Domain", DBNull.Value);
				}
				else
				{
					command.Parameters.Add("@Domain", server.Domain);
				}
				if (server.DCName == null)
				{
					command.Parameters.Add("@DCName", DBNull.Value);
				}
				else
				{
					command.Parameters.Add("@DCName", server.DCName);
				}

				if (server.DataServerUserName != null)
				{
					command.Parameters.Add(
						"@DataServerUserName",
						Convert.ToString(server.DataServerUserName)
						);
				}
				else
				{
					command.Parameters.Add(
						"@DataServerUserName", DBNull.Value);
				}
				using (CryptoWrapper crypto = new CryptoWrapper())
				{
					if (server.DataServerUserPsw != null)
					{
						command.Parameters.Add(
							"@DataServerUserPsw",
							crypto.EncryptString(server.DataServerUserPsw)
							);
					}
					else
					{
						command.Parameters.Add(
							"@DataServerUserPsw", DBNull.Value);
					}
				}
				command.Parameters.Add(
					"@DataServerUseCurrentCredentials",
					server.DataServerUseCurrentCredentials);

				// The append returns no id, so the server is looked up again right after it. If
				// that lookup fails, an ApplicationException is logged and thrown, and the
				// caller's transaction is rolled back.
				command.ExecuteNonQuery();

				//get id
				if (!IsServerExists(command, server, typeId, out serverId))
				{
					ApplicationException ex = new ApplicationException(
						Language.GetString(
						"ERROR_CFG_SQL_CREATE_SERVER_GET_ID", null));
					m_Logger.LogError(ex, SeverityEnum.Severe);
					throw ex;
				}
			}
			else
			{
				// The existing row is updated with the same fields as the append, except that no
				// @DCName is sent.
				command.CommandText = "ShgUpdatePhisicalServer";
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Clear();
				command.Parameters.Add("@Name", server.ServerName);
				command.Parameters.Add("@TypeId", Convert.ToInt32(typeId));
				if (server.Domain == null)
				{
					command.Parameters.Add("@Domain", DBNull.Value);
				}
				else
				{
					command.Parameters.Add("@Domain", server.Domain);
				}
				if (server.DataServerUserName != null)
				{
					command.Parameters.Add(
						"@DataServerUserName",
						Convert.ToString(server.DataServerUserName)
						);
				}
				else
				{
					command.Parameters.Add(
						"@DataServerUserName", DBNull.Value);
				}
				using (CryptoWrapper crypto = new CryptoWrapper())
				{
					if (server.DataServerUserPsw != null)
					{
						command.Parameters.Add(
							"@DataServerUserPsw",
							crypto.EncryptString(server.DataServerUserPsw)
							);
					}
					else
					{
						command.Parameters.Add(
							"@DataServerUserPsw", DBNull.Value);
					}
				}
				command.Parameters.Add(
					"@DataServerUseCurrentCredentials",
					server.DataServerUseCurrentCredentials);

				command.ExecuteNonQuery();
			}
			
			int serverInstanceId = 0;
			string serverInstanceCommandText = string.Empty;
			string updateCommandText = string.Empty;
			string getServerInstanceCommandText = string.Empty;
			bool isBrother = false;
			const string PARAMETER_NAME_PORT = "@Port";
			try
			{
				bool needEncryption = false;

				// The check is for the exact type, so a class derived from SPServerInfo takes the
				// non-instance path.
				if (server.GetType() == typeof(SPServerInfo))
				{
					spInfo = (SPServerInfo)server;
					needEncryption = spInfo.NeedEncryption;
					if (!spInfo.IsBrother)
					{
						#region get information about server instance
						// Looks for an existing instance by server name, port, type and access
						// host. A null host is sent as DBNull.
						command.CommandText = "ShgGetServerInstanceId";
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Clear();
						command.Parameters.Add("@Name", spInfo.ServerName);
						command.Parameters.Add(PARAMETER_NAME_PORT, Convert.ToInt32(spInfo.Port));
						command.Parameters.Add("@TypeId", Convert.ToInt32(typeId));
						command.Parameters.Add("@AccessHostName", (object)spInfo.AccessHostName ?? DBNull.Value);

						reader = command.ExecuteReader();
						if (reader.HasRows && reader.Read())
						{
							serverInstanceId = reader.GetInt32(reader.GetOrdinal(SERVER_I_ID));
						}
						reader.Close();
						// No instance exists yet. The plan is to append it, read its id back by
						// port and server id, and then append the virtual-server link.
						if (serverInstanceId == 0)
						{
							serverInstanceCommandText = "ShgAppendServerInstance";
							getServerInstanceCommandText = "ShgGetServerInstanceByPortAndServerId";
							updateCommandText = "ShgAppendSPVirtualServer";
						}
						else if (spInfo.SPVirtualServer != null)
						{
							// The instance exists. The link is updated if a virtual-server row
							// with this Guid and host already exists, and appended otherwise. With
							// no SPVirtualServer, nothing is planned and no link is written.
							command.CommandText = "ShgGetSPVirtualServerByGuid";
							command.CommandType = CommandType.StoredProcedure;
							command.Parameters.Clear();
							command.Parameters.Add("@Guid", OleDbType.Guid);
							command.Parameters["@Guid"].Value = new Guid(spInfo.SPVirtualServer.ID);
							command.Parameters.Add("@AccessHostName", (object)spInfo.AccessHostName ?? DBNull.Value);
							reader = command.ExecuteReader();
							updateCommandText = reader.HasRows ? "ShgUpdateSPVirtualServer" :
								"ShgAppendSPVirtualServer";
							reader.Close();
						}
						isBrother = false;
						#endregion
					}
					else
					{
						#region get info about brother server instance

						// A brother must carry SPVirtualServer, because its Guid is used here to
						// find the instance that already owns that virtual server. A missing owner
						// throws an error naming spInfo.Url.
						command.CommandText = "ShgGetServerInstanceIdByGuid";
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Clear();
						command.Parameters.Add("@Guid", OleDbType.Guid);

						command.Parameters["@Guid"].Value = new Guid(spInfo.SPVirtualServer.ID);
						reader = command.ExecuteReader();
						if (reader.HasRows && reader.Read())
						{
							serverInstanceId = reader.GetInt32(reader.GetOrdinal(E_SP_VS_SERVER_INSTANCE_ID));
						}

						reader.Close();
						if (serverInstanceId == 0)
						{
							throw new Exception(string.Format(Language.GetString("ERR_SERVER_INSTANCE_FOR_BROTHER_NOT_FOUND", null),
								spInfo.Url));
						}

						// Looks for a brother instance with this port under the owning instance.
						command.CommandText = "ShgGetServerBrotherInstance";
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Clear();
						command.Parameters.Add(PARAMETER_NAME_PORT, OleDbType.Integer);
						command.Parameters[PARAMETER_NAME_PORT].Value =
							server.Port;
						command.Parameters.Add("@InstanceId", Convert.ToInt32(serverInstanceId));
						reader = command.ExecuteReader();
						if (reader.HasRows && reader.Read())
						{
							serverInstanceCommandText = string.Empty;
							// When the brother instance exists, serverId is replaced by that
							// instance's Id. The brother branch returns this value at the end.
							serverId = reader.GetInt32(reader.GetOrdinal(SERVER_I_ID));
						}
						else
						{
							serverInstanceCommandText = "ShgAppendServerBrotherInstance";
							getServerInstanceCommandText = "ShgGetServerBrotherInstance";
						}
						reader.Close();
						// Default when the brother instance is still to be appended. The read-back
						// below then supplies its id for the link.
						updateCommandText = "ShgAppendSPVirtualBrother";
						// Only when the brother instance already exists is there a link that can
						// be updated instead of appended. The link is keyed, as it is written below,
						// by the virtual server's Guid and the brother instance.
						if (serverInstanceCommandText.Length == 0)
						{
							serverInstanceId = serverId;
							command.CommandText = "ShgGetSPVirtualBrotherByGuidAndServerInstance";
							command.CommandType = CommandType.StoredProcedure;
							command.Parameters.Clear();
							command.Parameters.Add("@Guid", OleDbType.Guid);
							command.Parameters["@Guid"].Value = new Guid(spInfo.SPVirtualServer.ID);
							command.Parameters.Add("@ServerInstanceId", Convert.ToInt32(serverId));
							reader = command.ExecuteReader();
							updateCommandText = reader.HasRows ? "ShgUpdateSPVirtualBrother" :
								"ShgAppendSPVirtualBrother";
							reader.Close();
						}
						// Makes the method return before the additional-parameter block.
						bContinue = true;
						isBrother = true;
						#endregion
					}
				}

				// Runs only when an instance has to be appended. For a non-brother it sends
				// ServerId, Port, NeedUseSSL and host, then reads the new id back by Port,
				// ServerId and host. For a brother it also sends and reads back by
				// @ServerInstanceId.
				if (serverInstanceCommandText.Length != 0)
				{
					command.CommandText = serverInstanceCommandText;
					command.CommandType = CommandType.StoredProcedure;
					command.Parameters.Clear();
					command.Parameters.Add("@ServerId", Convert.ToInt32(serverId));
					command.Parameters.Add(
						PARAMETER_NAME_PORT, OleDbType.Integer);
					command.Parameters[PARAMETER_NAME_PORT].Value =
						server.Port;
					if (isBrother)
					{
						command.Parameters.Add("@ServerInstanceId", Convert.ToInt32(serverInstanceId));
					}
					command.Parameters.Add("@NeedUseSSL", needEncryption);
					if (server.AccessHostName == null)
					{
						command.Parameters.Add("@AccessHostName", DBNull.Value);
					}
					else
					{
						command.Parameters.Add("@AccessHostName", server.AccessHostName);
					}
					command.ExecuteNonQuery();

					command.CommandText = getServerInstanceCommandText;
					command.CommandType = CommandType.StoredProcedure;
					command.Parameters.Clear();
					command.Parameters.Add(
						PARAMETER_NAME_PORT, OleDbType.Integer);
					command.Parameters[PARAMETER_NAME_PORT].Value =
						server.Port;
					if (isBrother)
					{
						command.Parameters.Add("@ServerInstanceId", Convert.ToInt32(serverInstanceId));
					}
					else
					{
						command.Parameters.Add("@ServerId", Convert.ToInt32(serverId));
						if (server.AccessHostName == null)
						{
							command.Parameters.Add("@AccessHostName", DBNull.Value);
						}
						else
						{
							command.Parameters.Add("@AccessHostName", server.AccessHostName);
						}
					}

					reader = command.ExecuteReader();
					if (reader.HasRows && reader.Read())
					{
						serverInstanceId = reader.GetInt32(reader.GetOrdinal(SERVER_I_ID));
					}
					reader.Close();
				}
				// The link is written only when an instance id is known and a virtual server is
				// given. It joins the virtual server's Guid to the instance, with
				// SPVirtualServer.Name as the alias.
				if (server.GetType() == typeof(SPServerInfo))
				{
					spInfo = (SPServerInfo)server;
					if (serverInstanceId > 0 && spInfo != null && spInfo.SPVirtualServer != null)
					{

						command.CommandText = updateCommandText;
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Clear();
						command.Parameters.Add("@Guid", OleDbType.Guid);
						command.Parameters["@Guid"].Value = new Guid(spInfo.SPVirtualServer.ID);
						command.Parameters.Add("@ServerInstanceId", 
							Convert.ToInt32(serverInstanceId));
						command.Parameters.Add("@Alias", spInfo.SPVirtualServer.Name);
						command.ExecuteNonQuery();
					}
				}
				else
				{
					command.ExecuteNonQuery();
				}
				// Missing child instances are added by port, with the parent's host name, which
				// the lookup uses too.
				if (server.Servers != null)
				{
					// Each child is looked up by the parent's name, the child's port and the
					// parent's host, so a child whose port is already stored under this name and
					// host is skipped. For example, children on ports 80 and 443, of which only 80
					// exists, lead to one append for port 443.
					bool internalServerInstanceExists = false;
					for (int i = 0; i < server.Servers.Count; i++)
					{
						command.CommandText = "ShgGetServerInstanceId";
						command.CommandType = CommandType.StoredProcedure;
						command.Parameters.Clear();
						command.Parameters.Add("@Name", server.ServerName);
						command.Parameters.Add(PARAMETER_NAME_PORT,
							Convert.ToInt32(server.Servers[i].Port));
						command.Parameters.Add("@TypeId",
							Convert.ToInt32(typeId));
						command.Parameters.Add("@AccessHostName",
							(object)server.AccessHostName ?? DBNull.Value);

						reader = command.ExecuteReader();
						internalServerInstanceExists = reader.HasRows;
						reader.Close();
						if (!internalServerInstanceExists)
						{
							command.CommandText = "ShgAppendServerInstance";
							command.CommandType = CommandType.StoredProcedure;
							command.Parameters.Clear();
							command.Parameters.Add("@ServerId",
								Convert.ToInt32(serverId));
							command.Parameters.Add(
								PARAMETER_NAME_PORT, OleDbType.Integer);
							command.Parameters[PARAMETER_NAME_PORT].Value =
								server.Servers[i].Port;
							// Children take the parent's SSL setting, which stays false when the
							// server is not an SPServerInfo.
							command.Parameters.Add("@NeedUseSSL", needEncryption);
							command.Parameters.Add("@AccessHostName", (object)server.AccessHostName ?? DBNull.Value);
							command.ExecuteNonQuery();
						} 
					}
				}
			}
			catch (Exception exception)
			{
				// Closes any open reader so the command's connection can be used again, logs, and
				// rethrows. SaveServers then rolls back this server's transaction.
				if (reader != null && !reader.IsClosed)
				{
					reader.Close();
				}
				m_Logger.LogError(exception, SeverityEnum.Severe);
				throw exception;
			}
			
			if (bContinue)
			{
				return serverId;
			}
			else
			{
				// Each parameter is first deleted and then appended, which replaces any stored
				// value with the same name for this server.
				const string appendParameterCommandText = "ShgAppendAdditionalParameter";
				command.CommandType = CommandType.StoredProcedure;

				try
				{
					bool isSecureValue = false;

					using (CryptoWrapper crypto = new CryptoWrapper())
					{
						// A null or whitespace-only NetUserName is skipped, so any stored value is
						// kept. The user name is stored unencrypted, with the secure flag false.
						if (server.NetUserName != null && server.NetUserName.Trim().Length > 0)
						{
							#region NetUserName parameter
							DeleteAdditionalParameter(command, serverId, (int)OwnerType.Server, "NetUserName");
							command.CommandText = appendParameterCommandText;
							command.Parameters.Clear();
							command.Parameters.Add("@ReferenceId", Convert.ToInt32(serverId));
							command.Parameters.Add("@OwnerTypeId", Convert.ToInt32(
								(int)OwnerType.Server));
							command.Parameters.Add("@ParameterName", "NetUserName");
							command.Parameters.Add("@ParameterValue", Convert.ToString(server.NetUserName));
							command.Parameters.Add("@IsSecureValue", false);
							command.ExecuteNonQuery();
							#endregion
						}
						// Any non-null password, even an empty one, is written encrypted with the
						// secure flag true.
						if (server.NetUserPsw != null)
						{
							#region NetUserPsw Parameter
							DeleteAdditionalParameter(command, serverId, (int)OwnerType.Server, "NetUserPsw");
							command.CommandText = appendParameterCommandText;
							command.Parameters.Clear();
							command.Parameters.Add("@ReferenceId", Convert.ToInt32(serverId));
							command.Parameters.Add("@OwnerTypeId", Convert.ToInt32((int)OwnerType.Server));
							command.Parameters.Add("@ParameterName", "NetUserPsw");
							command.Parameters.Add("@ParameterValue", crypto.EncryptString(server.NetUserPsw));
							command.Parameters.Add("@IsSecureValue", true);
							command.ExecuteNonQuery();
							#endregion
						}
						if (server.AdditionalParameters != null && server.AdditionalParameters.Count > 0)
						{
							// Values pass through PrepareParameterToDB, so SecureObject values are
							// stored encrypted with the flag set, and strings are stored as they
							// are.
							IDictionaryEnumerator enumerator = server.AdditionalParameters.GetEnumerator();

							while (enumerator.MoveNext())
							{
								#region new additional parameter
								// The key is cast to string, so a non-string key throws an
								// invalid-cast error and rolls the whole server back.
								DeleteAdditionalParameter(command, serverId, (int)OwnerType.Server, (string)enumerator.Key);

								command.CommandText = appendParameterCommandText;
								command.Parameters.Clear();
								command.Parameters.Add("@ReferenceId", Convert.ToInt32(serverId));
								command.Parameters.Add("@OwnerTypeId", Convert.ToInt32(
									(int)OwnerType.Server));
								command.Parameters.Add("@ParameterName", enumerator.Key);
								command.Parameters.Add("@ParameterValue", PrepareParameterToDB(crypto, enumerator.Value, out isSecureValue));
								command.Parameters.Add("@IsSecureValue", isSecureValue);
								command.ExecuteNonQuery();
								#endregion
							}
						}
					}
				}
				catch (Exception exception)
				{
					// A wrapped copy is logged with the error text, while the original exception
					// is the one rethrown to the caller.
					Exception ex = new Exception(
						Language.GetString("ERROR_CFG_GET_ADDITIONAL_PARAMETERS", null),
						exception);
					m_Logger.LogError(ex, SeverityEnum.Severe, true);
					throw exception;
				}
				return serverId;
			}
		}

		/// <summary>
		/// Returns the id of the first server row matching name, type and domain, or 0 when none
		/// matches. It runs the same query as IsServerExists but passes Domain without converting
		/// null to DBNull.
		/// </summary>
		protected internal int GetServerIdFromDB(OleDbCommand command,
			IServer server, int typeId)
		{
			m_Logger.LogInfo(string.Format(Language.GetString("INFO_CFG_METHOD_IN_WITH_PARAMETERS", null),
				"getServerFromDB", "...," + server.ServerName.ToString()), SeverityEnum.Debug);

			OleDbDataReader dataReader = null;
			try
			{

				command.CommandText = "ShgGetServerIdByTypeNameAndDomain";
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Clear();

				command.Parameters.Add("@Name", server.ServerName);
				command.Parameters.Add("@TypeId", Convert.ToInt32(typeId));
				command.Parameters.Add("@Domain", server.Domain);

				dataReader = command.ExecuteReader();
				int serverId = 0;
				if (dataReader.HasRows && dataReader.Read())
				{
					serverId = dataReader.GetInt32(dataReader.GetOrdinal(SERVER_ID));
				}
				dataReader.Close();

				return serverId;

			}
			catch (Exception exception)
			{
				if (dataReader != null && !dataReader.IsClosed)
				{
					dataReader.Close();
				}
				m_Logger.LogError(exception, SeverityEnum.Severe);	
				throw exception;
			}

		}

		
		/// <summary>
		/// Looks a server up by name, type and domain and reports whether a row exists. Only the
		/// first row is read. On no match it returns false with serverId 0.
		/// </summary>
		private bool IsServerExists(OleDbCommand command,
			IServer server, int typeId, out int serverId)
		{
			bool serverIdExists = false;
			OleDbDataReader dataReader = null;
			serverId = 0;
			try
			{

				command.CommandText = "ShgGetServerIdByTypeNameAndDomain";
				command.CommandType = CommandType.StoredProcedure;
				command.Parameters.Clear();

				command.Parameters.Add("@Name", server.ServerName);
				command.Parameters.Add("@TypeId", Convert.ToInt32(typeId));
				if (server.Domain == null)
				{
					command.Parameters.Add("@Domain", DBNull.Value);
				}
				else
				{
					command.Parameters.Add("@Domain", server.Domain);
				}
				dataReader = command.ExecuteReader();

				if (dataReader.HasRows && dataReader.Read())
				{
					serverId = dataReader.GetInt32(dataReader.GetOrdinal(SERVER_ID));
					serverIdExists = true;
				}
				// Closed before returning, so the shared command's connection can run the next
				// statement.
				dataReader.Close();
				return serverIdExists;
			}
			catch (Exception exception)
			{

				if (dataReader != null && !dataReader.IsClosed)
				{
					dataReader.Close();
				}
				throw exception;
			}
		}
		
		/// <summary>
		/// Removes the parameter rows that match the reference id, owner type and name, using the
		/// caller's command and therefore the caller's transaction. It leaves CommandText and
		/// Parameters changed, so callers must set them again afterwards.
		/// </summary>
		private void DeleteAdditionalParameter(OleDbCommand command, int referenceId,
			int ownerType, string parameterName)
		{
			command.CommandText = "ShgDeleteAdditionalParameter";
			command.CommandType = CommandType.StoredProcedure;
			command.Parameters.Clear();
			command.Parameters.Add("@ReferenceId", Convert.ToInt32(referenceId));
			command.Parameters.Add("@OwnerTypeId", Convert.ToInt32(ownerType));
			command.Parameters.Add("@ParameterName", parameterName);
			command.ExecuteNonQuery();
		}
		#endregion


	}

}
