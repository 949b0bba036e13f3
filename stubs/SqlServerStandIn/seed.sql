-- Seed of the SQL Server stand-in: run once into the config catalog (setting SeedCatalog) when its file
-- does not exist yet. One user, one company and its financial year, as the login and company forms read
-- them (config catalog ArgessConfig), and the rows the programs read at start in the company catalog
-- named by Years.DBName (Dorsanex1403).
CREATE TABLE TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int, isAdmin bit, GuCode uniqueidentifier)
INSERT INTO TUA_User (uID, uPW, uName, uTitle, uActive, uCode, isAdmin, GuCode) VALUES ('admin', '1234', N'مدیر سیستم', N'مدیر سیستم', 1, 1, 1, '5d0a1f3c-0000-4000-8000-000000000001')
CREATE TABLE Company (CompanyID int, GCompanyID uniqueidentifier, CompName nvarchar(100), CompStaf nvarchar(100), CompTel nvarchar(50), CompFax nvarchar(50), CompAdress nvarchar(250))
INSERT INTO Company VALUES (1, '5d0a1f3c-0000-4000-8000-000000000002', N'شرکت نمونه', N'مدیر عامل', '021-1234', '021-5678', N'تهران')
CREATE TABLE Years (CompanyID int, yYear char(4), DBName nvarchar(50), FromDate nvarchar(10), ToDate nvarchar(10), CloseDate nvarchar(10))
INSERT INTO Years VALUES (1, '1403', 'Dorsanex1403', '1403/01/01', '1403/12/30', NULL)
CREATE TABLE UComp (GUCompID uniqueidentifier, GCompanyID uniqueidentifier, GuCode uniqueidentifier, yYear char(4))
INSERT INTO UComp VALUES ('5d0a1f3c-0000-4000-8000-000000000003', '5d0a1f3c-0000-4000-8000-000000000002', '5d0a1f3c-0000-4000-8000-000000000001', '1403')

CREATE TABLE [Dorsanex1403].dbo.TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int, isAdmin bit, GuCode uniqueidentifier)
INSERT INTO [Dorsanex1403].dbo.TUA_User SELECT * FROM TUA_User
CREATE TABLE [Dorsanex1403].dbo.tblGlobalValue (AccYear int)
INSERT INTO [Dorsanex1403].dbo.tblGlobalValue (AccYear) VALUES (1403)
CREATE TABLE [Dorsanex1403].dbo.tblOrganDesc (PrintWaterMark bit, DesignOnlyAdmin bit)
INSERT INTO [Dorsanex1403].dbo.tblOrganDesc VALUES (0, 0)
CREATE TABLE [Dorsanex1403].dbo.ReportFile (ReportFileName nvarchar(150), ReportFileDoc varbinary(max), GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), ChangeDate nvarchar(10))
CREATE TABLE [Dorsanex1403].dbo.RepGenReports (GRepGenReportsId uniqueidentifier, ReportFileDoc varbinary(max))
CREATE TABLE [Dorsanex1403].dbo.PrintTimes (GOperID uniqueidentifier, OperKind tinyint, ReportFileName nvarchar(150), GuCode uniqueidentifier, PrintDate datetime)
