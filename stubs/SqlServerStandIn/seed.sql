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
-- Cancel reasons (006's screens, opened from the CRM main window) and the pre-invoices that use them.
CREATE TABLE [Dorsanex1403].dbo.EbtalReason (GEbtalReasonID uniqueidentifier, EbtalReasonCode nvarchar(50), EbtalReasonTitle nvarchar(50), GFormID uniqueidentifier, CreatedDate char(10), LastUpdatedDate char(10), GCreatedBy uniqueidentifier, GLastUpdatedBy uniqueidentifier)
CREATE TABLE [Dorsanex1403].dbo.PreFactorMaster (GPreFactorMasterID uniqueidentifier, GEbtalReasonID uniqueidentifier)
-- Screen rights read as each screen loads: the user's group, and the group's rights on the cancel-reason screen.
CREATE TABLE [Dorsanex1403].dbo.TUA_GroupUser (gCode int, uID nvarchar(10))
INSERT INTO [Dorsanex1403].dbo.TUA_GroupUser VALUES (1, 'admin')
CREATE TABLE [Dorsanex1403].dbo.TUA_GroupMenuAccess (gCode int, mCode nvarchar(10), aType nvarchar(20))
INSERT INTO [Dorsanex1403].dbo.TUA_GroupMenuAccess VALUES (1, '0837', '11111111')
-- 002 transfer: a second company whose year 1403 is catalog Dorsanex1403B (the destination), the tables the transfer
-- screen reads and writes in both year catalogs with their version stamp (the transfer program's version), and two
-- sale invoices of 1403 in Dorsanex1403.
INSERT INTO Company (CompanyID, GCompanyID, CompName) VALUES (2, '5d0a1f3c-0000-4000-8000-000000000012', N'شرکت مقصد')
INSERT INTO Years VALUES (2, '1403', 'Dorsanex1403B', '1403/01/01', '1403/12/30', NULL)
-- The destination server's configuration catalog (dest.cfg of 002): the same user, and the second company only.
CREATE TABLE [ArgessConfigDest].dbo.TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int, isAdmin bit, GuCode uniqueidentifier)
INSERT INTO [ArgessConfigDest].dbo.TUA_User SELECT * FROM TUA_User
CREATE TABLE [ArgessConfigDest].dbo.Company (CompanyID int, GCompanyID uniqueidentifier, CompName nvarchar(100), CompStaf nvarchar(100), CompTel nvarchar(50), CompFax nvarchar(50), CompAdress nvarchar(250))
INSERT INTO [ArgessConfigDest].dbo.Company SELECT * FROM Company WHERE CompanyID = 2
CREATE TABLE [ArgessConfigDest].dbo.Years (CompanyID int, yYear char(4), DBName nvarchar(50), FromDate nvarchar(10), ToDate nvarchar(10), CloseDate nvarchar(10))
INSERT INTO [ArgessConfigDest].dbo.Years SELECT * FROM Years WHERE CompanyID = 2
CREATE TABLE [ArgessConfigDest].dbo.UComp (GUCompID uniqueidentifier, GCompanyID uniqueidentifier, GuCode uniqueidentifier, yYear char(4))
CREATE TABLE [Dorsanex1403B].dbo.TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int, isAdmin bit, GuCode uniqueidentifier)
INSERT INTO [Dorsanex1403B].dbo.TUA_User SELECT * FROM TUA_User
CREATE TABLE [Dorsanex1403].dbo.NegareshDB (BatchId nvarchar(50))
CREATE TABLE [Dorsanex1403].dbo.tblCustomer (GCustomerID uniqueidentifier, CustNo nvarchar(20), CustName nvarchar(100))
CREATE TABLE [Dorsanex1403].dbo.tblInv (GInvID uniqueidentifier, InvCode nvarchar(10), InvName nvarchar(50), GTafzilID uniqueidentifier)
CREATE TABLE [Dorsanex1403].dbo.Branches (GBranchId uniqueidentifier, BranchCode nvarchar(10), BranchName nvarchar(50), GSubDetailID uniqueidentifier)
CREATE TABLE [Dorsanex1403].dbo.SubDetailUser (GuCode uniqueidentifier, GSubDetailId uniqueidentifier)
CREATE TABLE [Dorsanex1403].dbo.SaleFactorMaster (GSaleFactorMasterID uniqueidentifier, SaleFactorNo nvarchar(20), LegalNo nvarchar(20), SaleFactorDate nvarchar(10), GBranchID uniqueidentifier, GInvID uniqueidentifier, GCustomerID uniqueidentifier, SaleFactorStatusCode tinyint, TypeSaleCode tinyint, SaleFactorDesc nvarchar(500), AccYear int, Discount decimal(18, 0), GCreatedBy uniqueidentifier, NeedToEdit bit, MabnaKind tinyint, GMabnaOperID uniqueidentifier)
CREATE TABLE [Dorsanex1403].dbo.SaleFactorDetail (GSaleFactorDetailID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GKalaID uniqueidentifier, GInvId uniqueidentifier, Quantity decimal(18, 3), UnitPrice decimal(18, 0), Discount decimal(18, 0), Descript nvarchar(200))
CREATE TABLE [Dorsanex1403].dbo.SaleFactorDetailElement (GSaleFactorDetailElementID uniqueidentifier, GSaleFactorDetailID uniqueidentifier, GElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0))
CREATE TABLE [Dorsanex1403].dbo.SaleFactorElement (GSaleFactorElementID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GSaleElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0), ReasonTitle nvarchar(100))
CREATE TABLE [Dorsanex1403].dbo.SaleFactorToVisitor (GSaleFactorToVisitorId uniqueidentifier, GSaleFactorId uniqueidentifier, SaleReturn bit, GVisitorID uniqueidentifier, Porsant decimal(18, 2), PorsantPrice decimal(18, 0))
INSERT INTO [Dorsanex1403].dbo.NegareshDB VALUES ('1.0.0.0')
CREATE TABLE [Dorsanex1403B].dbo.NegareshDB (BatchId nvarchar(50))
CREATE TABLE [Dorsanex1403B].dbo.tblCustomer (GCustomerID uniqueidentifier, CustNo nvarchar(20), CustName nvarchar(100))
CREATE TABLE [Dorsanex1403B].dbo.tblInv (GInvID uniqueidentifier, InvCode nvarchar(10), InvName nvarchar(50), GTafzilID uniqueidentifier)
CREATE TABLE [Dorsanex1403B].dbo.Branches (GBranchId uniqueidentifier, BranchCode nvarchar(10), BranchName nvarchar(50), GSubDetailID uniqueidentifier)
CREATE TABLE [Dorsanex1403B].dbo.SubDetailUser (GuCode uniqueidentifier, GSubDetailId uniqueidentifier)
CREATE TABLE [Dorsanex1403B].dbo.SaleFactorMaster (GSaleFactorMasterID uniqueidentifier, SaleFactorNo nvarchar(20), LegalNo nvarchar(20), SaleFactorDate nvarchar(10), GBranchID uniqueidentifier, GInvID uniqueidentifier, GCustomerID uniqueidentifier, SaleFactorStatusCode tinyint, TypeSaleCode tinyint, SaleFactorDesc nvarchar(500), AccYear int, Discount decimal(18, 0), GCreatedBy uniqueidentifier, NeedToEdit bit, MabnaKind tinyint, GMabnaOperID uniqueidentifier)
CREATE TABLE [Dorsanex1403B].dbo.SaleFactorDetail (GSaleFactorDetailID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GKalaID uniqueidentifier, GInvId uniqueidentifier, Quantity decimal(18, 3), UnitPrice decimal(18, 0), Discount decimal(18, 0), Descript nvarchar(200))
CREATE TABLE [Dorsanex1403B].dbo.SaleFactorDetailElement (GSaleFactorDetailElementID uniqueidentifier, GSaleFactorDetailID uniqueidentifier, GElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0))
CREATE TABLE [Dorsanex1403B].dbo.SaleFactorElement (GSaleFactorElementID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GSaleElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0), ReasonTitle nvarchar(100))
CREATE TABLE [Dorsanex1403B].dbo.SaleFactorToVisitor (GSaleFactorToVisitorId uniqueidentifier, GSaleFactorId uniqueidentifier, SaleReturn bit, GVisitorID uniqueidentifier, Porsant decimal(18, 2), PorsantPrice decimal(18, 0))
INSERT INTO [Dorsanex1403B].dbo.NegareshDB VALUES ('1.0.0.0')
INSERT INTO [Dorsanex1403].dbo.tblCustomer VALUES ('5d0a1f3c-0000-4000-8000-000000000021', '1001', N'مشتری نمونه')
INSERT INTO [Dorsanex1403].dbo.SaleFactorMaster VALUES ('5d0a1f3c-0000-4000-8000-000000000031', '1', '1', '1403/05/10', NULL, NULL, '5d0a1f3c-0000-4000-8000-000000000021', 1, 1, N'فروش نقدی', 1403, 0, '5d0a1f3c-0000-4000-8000-000000000001', 0, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorMaster VALUES ('5d0a1f3c-0000-4000-8000-000000000032', '2', '2', '1403/06/20', NULL, NULL, '5d0a1f3c-0000-4000-8000-000000000021', 1, 1, N'فروش نسیه', 1403, 0, '5d0a1f3c-0000-4000-8000-000000000001', 0, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorDetail VALUES ('5d0a1f3c-0000-4000-8000-000000000041', '5d0a1f3c-0000-4000-8000-000000000031', NULL, NULL, 2, 150000, 0, NULL)
INSERT INTO [Dorsanex1403].dbo.SaleFactorDetail VALUES ('5d0a1f3c-0000-4000-8000-000000000042', '5d0a1f3c-0000-4000-8000-000000000032', NULL, NULL, 1, 420000, 0, NULL)
