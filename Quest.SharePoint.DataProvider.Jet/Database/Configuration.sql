-- The configuration store of the Jet provider (registry value StorageName), in SQLite form: the
-- build makes the empty database bin/Configuration.mdb from this script. Text that Jet compares
-- without case is NOCASE here; booleans are 0/1. Each saved query the provider runs is a row of
-- SavedQueries: ?1, ?2 ... are the values in the order the caller adds them (Jet binds by position).

CREATE TABLE Servers (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Name VARCHAR(255) COLLATE NOCASE NOT NULL,
	TypeId INTEGER NOT NULL,
	Domain VARCHAR(255) COLLATE NOCASE NOT NULL DEFAULT '',
	DCName VARCHAR(255),
	DataServerUserName VARCHAR(255),
	DataServerUserPsw TEXT,
	DataServerUseCurrentCredentials BOOLEAN NOT NULL DEFAULT 0);
CREATE TABLE ServerInstances (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	ServerId INTEGER NOT NULL REFERENCES Servers(Id) ON DELETE CASCADE,
	Port INTEGER NOT NULL,
	NeedUseSSL BOOLEAN NOT NULL DEFAULT 0,
	AccessHostName VARCHAR(255) COLLATE NOCASE,
	ServerInstanceId INTEGER REFERENCES ServerInstances(Id) ON DELETE CASCADE);
CREATE TABLE SPVirtualServers (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL UNIQUE,
	ServerInstanceId INTEGER NOT NULL REFERENCES ServerInstances(Id) ON DELETE CASCADE,
	Alias VARCHAR(255));
CREATE TABLE SPVirtualBrothers (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL,
	ServerInstanceId INTEGER NOT NULL REFERENCES ServerInstances(Id) ON DELETE CASCADE,
	Alias VARCHAR(255));
CREATE TABLE AdditionalParameters (
	ReferenceId INTEGER NOT NULL,
	OwnerTypeId INTEGER NOT NULL,
	ParameterName VARCHAR(255) COLLATE NOCASE NOT NULL,
	ParameterValue TEXT NOT NULL,
	IsSecureValue BOOLEAN NOT NULL DEFAULT 0,
	PRIMARY KEY (ReferenceId, OwnerTypeId, ParameterName));
CREATE TABLE Components (
	Id INTEGER PRIMARY KEY,
	Guid GUID NOT NULL UNIQUE,
	Name VARCHAR(255));
CREATE TABLE GeneralParameters (
	ComponentId INTEGER NOT NULL REFERENCES Components(Id),
	ParameterName VARCHAR(255) COLLATE NOCASE NOT NULL,
	ParameterValue TEXT);
CREATE TABLE ReportDBs (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL UNIQUE,
	ServerName VARCHAR(255) NOT NULL,
	DBName VARCHAR(255) NOT NULL,
	IsUseTrustedConnection BOOLEAN NOT NULL DEFAULT 1,
	DBDomain VARCHAR(255),
	DBUser VARCHAR(255),
	DBPassword TEXT,
	IsDefault BOOLEAN NOT NULL DEFAULT 1,
	EnableAutoPurgingData BOOLEAN NOT NULL DEFAULT 0,
	PurgeDataOlderThanValue INTEGER,
	PurgeDataOlderThanValueType TINYINT,
	RunCleanupEveryValue INTEGER,
	RunCleanupEveryValueType TINYINT);
CREATE TABLE Collectors (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL UNIQUE,
	Name VARCHAR(255) NOT NULL,
	ServerId INTEGER NOT NULL REFERENCES Servers(Id),
	CollectorPath VARCHAR(255) NOT NULL);
CREATE TABLE GatheringJobs (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL UNIQUE,
	Name VARCHAR(255) COLLATE NOCASE NOT NULL,
	Description TEXT,
	WhatToCollectMask SMALLINT NOT NULL DEFAULT 0,
	CollectFromAllServers BOOLEAN NOT NULL DEFAULT 0,
	CollectorId INTEGER NOT NULL DEFAULT 0,
	ReportDBId INTEGER NOT NULL DEFAULT 0,
	IsUseParentCollectorAccount BOOLEAN NOT NULL DEFAULT 1,
	CollectorAccountUserName VARCHAR(255),
	CollectorAccountPassword TEXT,
	LastRunDate DATETIME,
	LastRunState INTEGER,
	PreConfigureSPServers BOOLEAN NOT NULL DEFAULT 0);
-- A task holds its server instance: deleting the instance fails while a task refers to it.
CREATE TABLE GatheringTasks (
	Id INTEGER PRIMARY KEY AUTOINCREMENT,
	Guid GUID NOT NULL UNIQUE,
	GatheringJobId INTEGER NOT NULL REFERENCES GatheringJobs(Id) ON DELETE CASCADE,
	InstanceServerId INTEGER NOT NULL REFERENCES ServerInstances(Id),
	LastRunDate DATETIME,
	LastRunState INTEGER,
	LastRunStateDescription TEXT,
	IsHiddenFromUser BOOLEAN NOT NULL DEFAULT 0);

-- What the install ships: the reporting component, the collector on this machine and its
-- statistics database (a file name alone is found in the console's install folder), and the one
-- gathering job, as the gathering-job wizard makes a new one (no name, nothing picked on the pages
-- it skips), collecting from all servers with the collectors' default account.
INSERT INTO Components VALUES (1, '98eb0c84-4118-4f74-8e62-d1ca1667cf4e', 'Reporting');
INSERT INTO Servers (Id, Name, TypeId) VALUES (1, 'localhost', 3);
INSERT INTO Collectors VALUES (1, '77553c5a-91c9-4b66-bb5f-487861b07941', 'Local collector', 1, 'Collector.exe');
INSERT INTO ReportDBs (Id, Guid, ServerName, DBName) VALUES (1, '0ac374fb-4b32-4285-b221-fe4a6369e34d', '(local)', 'Statistics.mdb');
INSERT INTO GatheringJobs (Guid, Name, CollectFromAllServers, CollectorId, ReportDBId) VALUES ('4e7ff859-1b2a-4a8f-b322-baa108b0fe4e', '', 1, 1, 1);

CREATE TABLE SavedQueries (Name VARCHAR(64) PRIMARY KEY, Sql TEXT NOT NULL);
INSERT INTO SavedQueries VALUES
-- servers, instances, virtual servers
('ShgGetServersIdByTypeId', 'SELECT Id FROM Servers WHERE TypeId=?1'),
('ShgGetServerById', 'SELECT * FROM Servers WHERE Id=?1'),
('ShgGetServerInstances', 'SELECT si.Id, si.Port, si.AccessHostName, vs.Guid, vs.Alias FROM ServerInstances si LEFT JOIN SPVirtualServers vs ON vs.ServerInstanceId=si.Id WHERE si.ServerId=?1 ORDER BY si.Port'),
('ShgGetEnterpriseLoadSPServersFromDB', 'SELECT s.*, vs.Guid, vs.Alias, si.Port, si.AccessHostName, si.NeedUseSSL FROM Servers s INNER JOIN ServerInstances si ON si.ServerId=s.Id INNER JOIN SPVirtualServers vs ON vs.ServerInstanceId=si.Id WHERE s.TypeId=?1 ORDER BY s.Name, si.Port'),
('ShgAppendPhisicalServer', 'INSERT INTO Servers (Name, TypeId, Domain, DCName, DataServerUserName, DataServerUserPsw, DataServerUseCurrentCredentials) VALUES (?1, ?2, COALESCE(?3, ''''), ?4, ?5, ?6, ?7)'),
('ShgUpdatePhisicalServer', 'UPDATE Servers SET DataServerUserName=?4, DataServerUserPsw=?5, DataServerUseCurrentCredentials=?6 WHERE Name=?1 AND TypeId=?2 AND Domain=COALESCE(?3, '''')'),
('ShgGetServerIdByTypeNameAndDomain', 'SELECT Id FROM Servers WHERE Name=?1 AND TypeId=?2 AND Domain=COALESCE(?3, '''')'),
('ShgGetServerInstanceId', 'SELECT si.Id FROM Servers s INNER JOIN ServerInstances si ON si.ServerId=s.Id WHERE s.Name=?1 AND si.Port=?2 AND s.TypeId=?3 AND si.AccessHostName IS ?4'),
('ShgAppendServerInstance', 'INSERT INTO ServerInstances (ServerId, Port, NeedUseSSL, AccessHostName) VALUES (?1, ?2, ?3, ?4)'),
('ShgGetServerInstanceByPortAndServerId', 'SELECT Id FROM ServerInstances WHERE Port=?1 AND ServerId=?2 AND AccessHostName IS ?3'),
('ShgGetSPVirtualServerByGuid', 'SELECT vs.Id FROM SPVirtualServers vs INNER JOIN ServerInstances si ON vs.ServerInstanceId=si.Id WHERE vs.Guid=?1 AND si.AccessHostName IS ?2'),
('ShgAppendSPVirtualServer', 'INSERT INTO SPVirtualServers (Guid, ServerInstanceId, Alias) VALUES (?1, ?2, ?3)'),
('ShgUpdateSPVirtualServer', 'UPDATE SPVirtualServers SET ServerInstanceId=?2, Alias=?3 WHERE Guid=?1'),
('ShgGetServerInstanceIdByGuid', 'SELECT ServerInstanceId FROM SPVirtualServers WHERE Guid=?1'),
('ShgGetServerBrotherInstance', 'SELECT Id FROM ServerInstances WHERE Port=?1 AND ServerInstanceId=?2'),
('ShgAppendServerBrotherInstance', 'INSERT INTO ServerInstances (ServerId, Port, ServerInstanceId, NeedUseSSL, AccessHostName) VALUES (?1, ?2, ?3, ?4, ?5)'),
('ShgGetSPVirtualBrotherByGuidAndServerInstance', 'SELECT Id FROM SPVirtualBrothers WHERE Guid=?1 AND ServerInstanceId=?2'),
('ShgAppendSPVirtualBrother', 'INSERT INTO SPVirtualBrothers (Guid, ServerInstanceId, Alias) VALUES (?1, ?2, ?3)'),
('ShgUpdateSPVirtualBrother', 'UPDATE SPVirtualBrothers SET Alias=?3 WHERE Guid=?1 AND ServerInstanceId=?2'),
('ShgGetFrontEndServers', 'SELECT s.*, si.Port, vb.Alias FROM SPVirtualBrothers vb INNER JOIN ServerInstances si ON vb.ServerInstanceId=si.Id INNER JOIN Servers s ON si.ServerId=s.Id WHERE vb.Guid=?1'),
('ShgGetVirtualServersCount', 'SELECT COUNT(*) FROM SPVirtualServers vs INNER JOIN ServerInstances si ON vs.ServerInstanceId=si.Id INNER JOIN Servers s ON si.ServerId=s.Id WHERE s.TypeId=?1'),
('ShgDeleteServerFromDB', 'DELETE FROM Servers WHERE Name=?1 AND TypeId=?2 AND Domain=COALESCE(?3, '''')'),
('ShgGetPhisicalServerIdByVSGuid', 'SELECT si.Id, si.ServerId FROM SPVirtualServers vs INNER JOIN ServerInstances si ON vs.ServerInstanceId=si.Id WHERE vs.Guid=?1'),
('ShgDeleteServerInstance', 'DELETE FROM ServerInstances WHERE Id=?1'),
('ShgGetNumberVSOnServer', 'SELECT COUNT(*) AS NumVirtualServersOnServer FROM SPVirtualServers vs INNER JOIN ServerInstances si ON vs.ServerInstanceId=si.Id WHERE si.ServerId=?1'),
('ShgDeletePhisicalServer', 'DELETE FROM Servers WHERE Id=?1'),
('ShgGetSPVirtualServerInfos', 'SELECT Guid, Alias FROM SPVirtualServers'),
('ShgEnterpriseGetServerInfoByVirtualServerGuid', 'SELECT si.Id, si.AccessHostName, si.Port, si.NeedUseSSL, s.DataServerUseCurrentCredentials, s.DataServerUserName, s.DataServerUserPsw FROM SPVirtualServers vs INNER JOIN ServerInstances si ON vs.ServerInstanceId=si.Id INNER JOIN Servers s ON si.ServerId=s.Id WHERE vs.Guid=?1'),
('ShgUpdateServerInstance', 'UPDATE ServerInstances SET Port=?2, NeedUseSSL=?3 WHERE Id=?1'),
('ShgGetServerIdByServerInstanceId', 'SELECT ServerId FROM ServerInstances WHERE Id=?1'),
('ShgUpdateServerCredentials', 'UPDATE Servers SET DataServerUseCurrentCredentials=?2, DataServerUserName=?3, DataServerUserPsw=?4 WHERE Id=?1'),
-- per-object and general parameters
('ShgGetAdditionalParametersByIds', 'SELECT ParameterName, ParameterValue, IsSecureValue FROM AdditionalParameters WHERE ReferenceId=?1 AND OwnerTypeId=?2'),
('ShgDeleteAdditionalParameter', 'DELETE FROM AdditionalParameters WHERE ReferenceId=?1 AND OwnerTypeId=?2 AND ParameterName=?3'),
('ShgAppendAdditionalParameter', 'INSERT INTO AdditionalParameters (ReferenceId, OwnerTypeId, ParameterName, ParameterValue, IsSecureValue) VALUES (?1, ?2, ?3, ?4, ?5)'),
('ShgGetAdditionalParameters', 'SELECT gp.ParameterName, gp.ParameterValue FROM GeneralParameters gp INNER JOIN Components c ON gp.ComponentId=c.Id WHERE c.Guid=?1'),
('ShgAppendGeneralParameter', 'INSERT INTO GeneralParameters (ComponentId, ParameterName, ParameterValue) VALUES (?1, ?2, ?3)'),
('ShgDeleteUpTimeTrakingInfo', 'DELETE FROM GeneralParameters WHERE ParameterName IN (''UTLoggingInterval'', ''UTLogPath'', ''UTMaxLogSize'')'),
('ShgGetUptimeTrackingInfo', 'SELECT MAX(CASE WHEN ParameterName=?1 THEN ParameterValue END) AS UTLoggingInterval, MAX(CASE WHEN ParameterName=?2 THEN ParameterValue END) AS UTLogPath, MAX(CASE WHEN ParameterName=?3 THEN ParameterValue END) AS UTMaxLogSize FROM GeneralParameters'),
('ShgDeleteDefaultCollectorCredentials', 'DELETE FROM GeneralParameters WHERE ParameterName IN (''CollectorDefUserAccount'', ''CollectorDefPassword'')'),
('ShgGetDefaultCollectorCredentials', 'SELECT MAX(CASE WHEN ParameterName=''CollectorDefUserAccount'' THEN ParameterValue END) AS CollectorDefUserAccount, MAX(CASE WHEN ParameterName=''CollectorDefPassword'' THEN ParameterValue END) AS CollectorDefPassword FROM GeneralParameters'),
('ShgDeleteWebReportURL', 'DELETE FROM GeneralParameters WHERE ParameterName=''WebReportURL'''),
('ShgSetWebReportURL', 'INSERT INTO GeneralParameters (ComponentId, ParameterName, ParameterValue) VALUES (1, ''WebReportURL'', ?1)'),
('ShgGetWebReportURL', 'SELECT ParameterValue FROM GeneralParameters WHERE ParameterName=''WebReportURL'''),
-- statistics databases
('ShgGetReportingDB', 'SELECT * FROM ReportDBs WHERE IsDefault<>0 OR ?1=0 ORDER BY Id'),
('ShgGetAllReportingDBs', 'SELECT * FROM ReportDBs WHERE IsDefault<>0 OR ?1=0 ORDER BY Id'),
('ShgGetReportDBId', 'SELECT Id FROM ReportDBs WHERE Guid=?1'),
('ShgAppendReportDB', 'INSERT INTO ReportDBs (Guid, DBName, ServerName, IsUseTrustedConnection, DBUser, DBPassword, EnableAutoPurgingData, PurgeDataOlderThanValue, PurgeDataOlderThanValueType, RunCleanupEveryValue, RunCleanupEveryValueType) VALUES (?1, ?2, ?3, ?4, ?5, ?6, ?7, ?8, ?9, ?10, ?11)'),
('ShgUpdateReportDBByGuid', 'UPDATE ReportDBs SET DBName=?2, ServerName=?3, IsUseTrustedConnection=?4, DBUser=?5, DBPassword=?6, EnableAutoPurgingData=?7, PurgeDataOlderThanValue=?8, PurgeDataOlderThanValueType=?9, RunCleanupEveryValue=?10, RunCleanupEveryValueType=?11 WHERE Guid=?1'),
('ShgGetReportingDBIdByGuid', 'SELECT Id FROM ReportDBs WHERE Guid=?1'),
('ShgGetReportingDBForCollectorAndJob', 'SELECT r.* FROM GatheringJobs j INNER JOIN ReportDBs r ON j.ReportDBId=r.Id INNER JOIN Collectors c ON j.CollectorId=c.Id WHERE c.Guid=?1 AND j.Guid=?2'),
-- collectors
('ShgGetReportingCollectors', 'SELECT * FROM Collectors ORDER BY Name'),
('ShgGetCollectorFromDB', 'SELECT * FROM Collectors WHERE Guid=?1'),
-- gathering jobs and tasks
('ShgLoadAllGatheringJobs', 'SELECT j.*, c.Guid AS CollectorGuid FROM GatheringJobs j INNER JOIN Collectors c ON j.CollectorId=c.Id ORDER BY j.Name'),
('ShgGetGatheringJob', 'SELECT Id FROM GatheringJobs WHERE Guid=?1'),
('ShgAppendGatheringJob', 'INSERT INTO GatheringJobs (Guid, Name, Description, WhatToCollectMask, CollectFromAllServers, CollectorId, ReportDBId, IsUseParentCollectorAccount, CollectorAccountPassword, CollectorAccountUserName, PreConfigureSPServers) VALUES (?1, ?2, ?3, ?4, ?5, ?6, ?7, ?8, ?9, ?10, ?11)'),
('ShgUpdateGatheringJob', 'UPDATE GatheringJobs SET Name=?2, Description=?3, WhatToCollectMask=?4, CollectFromAllServers=?5, CollectorId=?6, ReportDBId=?7, IsUseParentCollectorAccount=?8, CollectorAccountPassword=?9, CollectorAccountUserName=?10, PreConfigureSPServers=?11 WHERE Guid=?1'),
('ShgDeleteGatheringJobTasks', 'DELETE FROM GatheringTasks WHERE GatheringJobId=?1'),
('ShgAppendGatheringJobTask', 'INSERT INTO GatheringTasks (GatheringJobId, Guid, InstanceServerId, IsHiddenFromUser) SELECT ?1, ?3, si.Id, ?6 FROM Servers s INNER JOIN ServerInstances si ON si.ServerId=s.Id WHERE s.TypeId=?2 AND s.Name=?4 AND si.Port=?5 AND si.AccessHostName IS ?7 LIMIT 1'),
('ShgGetGatheringJobForCollector', 'SELECT j.* FROM GatheringJobs j INNER JOIN Collectors c ON j.CollectorId=c.Id WHERE c.Guid=?1 AND j.Guid=?2'),
('ShgCheckGatheringJobName', 'SELECT Id FROM GatheringJobs WHERE Name=?2 AND Guid<>?1'),
('ShgDeleteGatheringJob', 'DELETE FROM GatheringJobs WHERE Guid=?1'),
('ShgUpdateMarkJobOnStart', 'UPDATE GatheringJobs SET LastRunDate=?3 WHERE Guid=?1 AND CollectorId=?2'),
('ShgUpdateMarkJobOnFinish', 'UPDATE GatheringJobs SET LastRunState=?3 WHERE Guid=?1 AND CollectorId=?2'),
('ShgUpdateMarkJobAsConfigured', 'UPDATE GatheringJobs SET PreConfigureSPServers=?3 WHERE Guid=?1 AND CollectorId=?2'),
('ShgUpdateTaskStateInformation', 'UPDATE GatheringTasks SET LastRunDate=?3, LastRunState=?4, LastRunStateDescription=?5 WHERE GatheringJobId=?1 AND Guid=?2'),
('ShgResetGatheringJobTasksLastRunState', 'UPDATE GatheringTasks SET LastRunState=0, LastRunStateDescription=NULL WHERE GatheringJobId=?1'),
('ShgGetGatheringTasksForJobForCollectorVS', 'SELECT t.Guid, t.IsHiddenFromUser, t.LastRunDate, t.LastRunState, t.LastRunStateDescription, s.Name, s.Domain, si.Port, si.AccessHostName, vs.Alias FROM GatheringTasks t INNER JOIN GatheringJobs j ON t.GatheringJobId=j.Id INNER JOIN ServerInstances si ON t.InstanceServerId=si.Id INNER JOIN Servers s ON si.ServerId=s.Id LEFT JOIN SPVirtualServers vs ON vs.ServerInstanceId=si.Id WHERE j.Guid=?1 AND si.ServerInstanceId IS NULL ORDER BY t.Id'),
('ShgGetGatheringTasksForJobForCollectorVB', 'SELECT t.Guid, t.IsHiddenFromUser, t.LastRunDate, t.LastRunState, t.LastRunStateDescription, s.Name, s.Domain, si.Port, si.AccessHostName, vb.Alias FROM GatheringTasks t INNER JOIN GatheringJobs j ON t.GatheringJobId=j.Id INNER JOIN ServerInstances si ON t.InstanceServerId=si.Id INNER JOIN Servers s ON si.ServerId=s.Id LEFT JOIN SPVirtualBrothers vb ON vb.ServerInstanceId=si.Id WHERE j.Guid=?1 AND si.ServerInstanceId IS NOT NULL ORDER BY t.Id'),
('ShgLoadServersInstances', 'SELECT s.Name, s.Domain, s.DCName, si.Port, si.AccessHostName, vs.Alias FROM Servers s INNER JOIN ServerInstances si ON si.ServerId=s.Id LEFT JOIN SPVirtualServers vs ON vs.ServerInstanceId=si.Id WHERE s.TypeId=?1 AND si.ServerInstanceId IS NULL ORDER BY s.Name, si.Port'),
('ShgLoadServersBrotherInstances', 'SELECT s.Name, s.Domain, s.DCName, si.Port, si.AccessHostName, vb.Alias FROM Servers s INNER JOIN ServerInstances si ON si.ServerId=s.Id LEFT JOIN SPVirtualBrothers vb ON vb.ServerInstanceId=si.Id WHERE s.TypeId=?1 AND si.ServerInstanceId IS NOT NULL ORDER BY s.Name, si.Port');
