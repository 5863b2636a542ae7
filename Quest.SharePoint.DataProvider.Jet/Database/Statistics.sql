-- The statistics database that the reports read (ReportDBs.DBName, Statistics.mdb in the console's
-- install folder), in SQLite form: the build makes the empty bin/Statistics.mdb from this script.
-- The collectors fill the two tables; the reports read the views.

CREATE TABLE VirtualServers (
	VSID GUID PRIMARY KEY,
	VSName VARCHAR(255) NOT NULL,
	VsURL VARCHAR(255),
	VSSizeMB VARCHAR(64),
	LastCollectTime DATETIME,
	Uptime VARCHAR(64),
	Availability VARCHAR(64),
	FreeSpace VARCHAR(64),
	FreeUsedSpace VARCHAR(64),
	AvgTransPerSec VARCHAR(64),
	AvgUserResponceTimeSec VARCHAR(64));
CREATE TABLE Sites (
	VSID GUID NOT NULL REFERENCES VirtualServers(VSID) ON DELETE CASCADE,
	SiteID GUID NOT NULL,
	SiteCollection VARCHAR(255),
	SCSizeMB VARCHAR(64),
	Site VARCHAR(255),
	Author VARCHAR(255),
	URL VARCHAR(255),
	LastModificationDate DATETIME,
	LastAccessedDate DATETIME,
	HitCount INTEGER,
	SiteSizeMB VARCHAR(64));

-- No saved queries: a command of a view's name reads the view.
CREATE TABLE SavedQueries (Name VARCHAR(64) PRIMARY KEY, Sql TEXT NOT NULL);
CREATE VIEW vwVirtualServers AS
	SELECT VSID, VSName FROM VirtualServers ORDER BY VSName;
CREATE VIEW vwEnterpriseSharePointOverview AS
	SELECT VSID, VSName AS VirtualServer, LastCollectTime, Uptime, Availability, FreeSpace, VSSizeMB,
		FreeUsedSpace, AvgTransPerSec, AvgUserResponceTimeSec, VsURL
	FROM VirtualServers;
-- One row a site; the rows of a site collection come together (the report groups them by SiteID).
CREATE VIEW vwSharePointServerDetails AS
	SELECT v.VSID, v.VSName AS VirtualServer, v.VsURL AS VSUrl, v.VSSizeMB, s.SiteID, s.SiteCollection,
		s.SCSizeMB, s.Site, s.Author, s.URL, s.LastModificationDate, s.LastAccessedDate, s.HitCount,
		s.SiteSizeMB
	FROM VirtualServers v INNER JOIN Sites s ON s.VSID=v.VSID
	ORDER BY s.SiteID, s.Site;
