-- Base schema of the configuration catalog (ArgessConfig; on a second server, the catalog that 002's dest.cfg names):
-- the users, companies, their financial years (each year's catalog in DBName) and the users' companies, as the
-- login and company forms and 002's transfer read them. Run it once into a new configuration catalog; the SQL
-- Server stand-in runs it into the catalogs of its ConfigSchemaCatalogs setting before its seed.
CREATE TABLE TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int IDENTITY(1, 1), isAdmin bit, GuCode uniqueidentifier, uDate nvarchar(10), PerSheet nvarchar(100), HasMessage bit, MessageKind nvarchar(50), AlarmTypeCode nvarchar(50), GCompanyID uniqueidentifier, EmailAddress nvarchar(150), EmailPass nvarchar(50), HasLetter bit, HaveNewVersion bit, DailyAlarm bit, LastAlarmSeenDate nvarchar(10), CSMobile nvarchar(50), CSPassword nvarchar(50), uAddress nvarchar(500), uBirthDate nvarchar(10), PwdTypeCode tinyint, CanBackedUp bit)
CREATE TABLE Company (CompanyID int, GCompanyID uniqueidentifier, CompName nvarchar(100), CompStaf nvarchar(100), CompTel nvarchar(50), CompFax nvarchar(50), CompAdress nvarchar(250))
CREATE TABLE Years (CompanyID int, yYear char(4), DBName nvarchar(50), FromDate nvarchar(10), ToDate nvarchar(10), CloseDate nvarchar(10))
CREATE TABLE UComp (GUCompID uniqueidentifier, GCompanyID uniqueidentifier, GuCode uniqueidentifier, yYear char(4))
