-- The statistics database on SQL Server, made by the statistics-database dialog (DBCreator runs the
-- batches between GO lines in one transaction). The first batch is the check: when it returns a row
-- the database is already set up and nothing runs. The collectors fill the two tables; the reports
-- read the views.
SELECT name FROM sysobjects WHERE name = 'VirtualServers' AND type = 'U'
GO
CREATE TABLE VirtualServers (
	VSID uniqueidentifier NOT NULL PRIMARY KEY,
	VSName nvarchar(255) NOT NULL,
	VsURL nvarchar(255) NULL,
	VSSizeMB nvarchar(64) NULL,
	LastCollectTime datetime NULL,
	Uptime nvarchar(64) NULL,
	Availability nvarchar(64) NULL,
	FreeSpace nvarchar(64) NULL,
	FreeUsedSpace nvarchar(64) NULL,
	AvgTransPerSec nvarchar(64) NULL,
	AvgUserResponceTimeSec nvarchar(64) NULL)
GO
CREATE TABLE Sites (
	VSID uniqueidentifier NOT NULL REFERENCES VirtualServers(VSID) ON DELETE CASCADE,
	SiteID uniqueidentifier NOT NULL,
	SiteCollection nvarchar(255) NULL,
	SCSizeMB nvarchar(64) NULL,
	Site nvarchar(255) NULL,
	Author nvarchar(255) NULL,
	URL nvarchar(255) NULL,
	LastModificationDate datetime NULL,
	LastAccessedDate datetime NULL,
	HitCount int NULL,
	SiteSizeMB nvarchar(64) NULL)
GO
CREATE VIEW vwVirtualServers AS
	SELECT VSID, VSName FROM VirtualServers
GO
CREATE VIEW vwEnterpriseSharePointOverview AS
	SELECT VSID, VSName AS VirtualServer, LastCollectTime, Uptime, Availability, FreeSpace, VSSizeMB,
		FreeUsedSpace, AvgTransPerSec, AvgUserResponceTimeSec, VsURL
	FROM VirtualServers
GO
CREATE VIEW vwSharePointServerDetails AS
	SELECT v.VSID, v.VSName AS VirtualServer, v.VsURL AS VSUrl, v.VSSizeMB, s.SiteID, s.SiteCollection,
		s.SCSizeMB, s.Site, s.Author, s.URL, s.LastModificationDate, s.LastAccessedDate, s.HitCount,
		s.SiteSizeMB
	FROM VirtualServers v INNER JOIN Sites s ON s.VSID = v.VSID
GO
