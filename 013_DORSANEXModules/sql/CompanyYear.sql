-- Base schema of a company's year catalog (e.g. Dorsanex1403): the tables and views the parts read and write
-- that no FixTables update creates. Run it once into a new year catalog; the SQL Server stand-in runs it into
-- the catalogs of its SchemaCatalogs setting before its seed.
-- The year catalog's users and settings that the programs read at start (the year, the printing options, reports, print
-- counts, the users' groups and their screen rights, the database version stamp), cancel reasons and the pre-invoices
-- that use them, and the customers, stores, branches, users' sub-details and sale invoices that 002 transfers and the
-- CRM and production screens read.
CREATE TABLE TUA_User (uID nvarchar(10), uPW nvarchar(10), uName nvarchar(50), uTitle nvarchar(50), uActive bit, uCode int IDENTITY(1, 1), isAdmin bit, GuCode uniqueidentifier, uDate nvarchar(10), PerSheet nvarchar(100), HasMessage bit, MessageKind nvarchar(50), AlarmTypeCode nvarchar(50), GCompanyID uniqueidentifier, EmailAddress nvarchar(150), EmailPass nvarchar(50), HasLetter bit, HaveNewVersion bit, DailyAlarm bit, LastAlarmSeenDate nvarchar(10), CSMobile nvarchar(50), CSPassword nvarchar(50), uAddress nvarchar(500), uBirthDate nvarchar(10), PwdTypeCode tinyint, CanBackedUp bit)
CREATE TABLE tblGlobalValue (AccYear int, FinancialYear int, GCloseTempSanadID uniqueidentifier, GCloseYearSanadID uniqueidentifier, AccessFactDate bit, GMPardakhtAccCodeID uniqueidentifier)
CREATE TABLE tblOrganDesc (PrintWaterMark bit, DesignOnlyAdmin bit)
CREATE TABLE ReportFile (ReportFileName nvarchar(150), ReportFileDoc varbinary(max), GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), ChangeDate nvarchar(10))
CREATE TABLE RepGenReports (GRepGenReportsId uniqueidentifier, ReportFileDoc varbinary(max))
CREATE TABLE PrintTimes (GOperID uniqueidentifier, OperKind tinyint, ReportFileName nvarchar(150), GuCode uniqueidentifier, PrintDate datetime)
CREATE TABLE EbtalReason (GEbtalReasonID uniqueidentifier, EbtalReasonCode nvarchar(50), EbtalReasonTitle nvarchar(50), GFormID uniqueidentifier, CreatedDate char(10), LastUpdatedDate char(10), GCreatedBy uniqueidentifier, GLastUpdatedBy uniqueidentifier)
CREATE TABLE PreFactorMaster (GPreFactorMasterID uniqueidentifier, GEbtalReasonID uniqueidentifier, PreFactorDate nvarchar(10), PreFactorStatusCode tinyint)
CREATE TABLE TUA_GroupUser (gCode int, uID nvarchar(10))
CREATE TABLE TUA_GroupMenuAccess (gCode int, mCode nvarchar(10), aType nvarchar(20))
CREATE TABLE NegareshDB (BatchId nvarchar(50))
CREATE TABLE tblCustomer (GCustomerID uniqueidentifier, CustNo nvarchar(20), CustName nvarchar(100), Mobile nvarchar(50), FaxNo nvarchar(50), Phone nvarchar(50), Address nvarchar(250), GSubDetailID uniqueidentifier, GCompanyID uniqueidentifier, Status int, CustomerID int IDENTITY(1, 1), GCrmIndustryID uniqueidentifier, CallStatus tinyint, CallWithEmailSend bit, CallWithFax bit, CallWithLetter bit, CallWithTel bit, Ranking tinyint, RegisterDate datetime, SentStatusCode tinyint, PreName nvarchar(50), CompanyName nvarchar(100), CustomerName nvarchar(250), Credit decimal(18, 0), Debit decimal(18, 0), CreditChkd decimal(18, 0), CustDesc nvarchar(500), EconomNo nvarchar(50), Email nvarchar(100), EshterakNo nvarchar(20), Mobile2 nvarchar(50), Mobile3 nvarchar(50), Mobile4 nvarchar(50), BirthDate nvarchar(10), CustomerTaxType tinyint, CustomerTypeCode tinyint, CardNo nvarchar(50), Phone2 nvarchar(50), Phone3 nvarchar(50), PostCode nvarchar(50), RegistNo nvarchar(50), Semat nvarchar(100), UserCount int, WebSite nvarchar(100), VisitPriod int, NationalID nvarchar(20), GProvinceID uniqueidentifier, GCityID uniqueidentifier, CityTelCode nvarchar(10), GKnowModeID uniqueidentifier, GCampainID uniqueidentifier, uID nvarchar(10), GEshterakTypeID uniqueidentifier, GRouteID uniqueidentifier, GAreaGeoghrafiID uniqueidentifier, CustTypeCode tinyint, SaleStatus tinyint, CreatedBy uniqueidentifier, CreatedDate nvarchar(10), LastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), OkBy uniqueidentifier, OkDate nvarchar(10))
CREATE TABLE tblInv (GInvID uniqueidentifier, InvCode nvarchar(10), InvName nvarchar(50), GTafzilID uniqueidentifier, CloseInvDate nvarchar(10), GCompanyID uniqueidentifier, GAccID uniqueidentifier, GTafzilID5 uniqueidentifier, GTafzilID6 uniqueidentifier, GKasrAccID uniqueidentifier, GKasrTafzilID uniqueidentifier, GKasrTafzilID5 uniqueidentifier, GKasrTafzilID6 uniqueidentifier, GInvGroupID uniqueidentifier, HavePeymankar bit, GCustomerID uniqueidentifier)
CREATE TABLE Branches (GBranchId uniqueidentifier, BranchCode nvarchar(10), BranchName nvarchar(50), GSubDetailID uniqueidentifier)
CREATE TABLE SubDetailUser (GuCode uniqueidentifier, GSubDetailId uniqueidentifier)
CREATE TABLE SaleFactorMaster (GSaleFactorMasterID uniqueidentifier, SaleFactorNo nvarchar(20), LegalNo nvarchar(20), SaleFactorDate nvarchar(10), GBranchID uniqueidentifier, GInvID uniqueidentifier, GCustomerID uniqueidentifier, SaleFactorStatusCode tinyint, TypeSaleCode tinyint, SaleFactorDesc nvarchar(500), AccYear int, Discount decimal(18, 0), GCreatedBy uniqueidentifier, NeedToEdit bit, MabnaKind tinyint, GMabnaOperID uniqueidentifier)
CREATE TABLE SaleFactorDetail (GSaleFactorDetailID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GKalaID uniqueidentifier, GInvId uniqueidentifier, Quantity decimal(18, 3), UnitPrice decimal(18, 0), Discount decimal(18, 0), Descript nvarchar(200), Discount_Koli decimal(18, 0) DEFAULT 0, OtherCost_Koli decimal(18, 0) DEFAULT 0)
CREATE TABLE SaleFactorDetailElement (GSaleFactorDetailElementID uniqueidentifier, GSaleFactorDetailID uniqueidentifier, GElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0))
CREATE TABLE SaleFactorElement (GSaleFactorElementID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GSaleElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 0), ReasonTitle nvarchar(100))
CREATE TABLE SaleFactorToVisitor (GSaleFactorToVisitorId uniqueidentifier, GSaleFactorId uniqueidentifier, SaleReturn bit, GVisitorID uniqueidentifier, Porsant decimal(18, 2), PorsantPrice decimal(18, 0))
-- 008 CRM: the CRM tables its screens read and write (columns as 010's DAL and 012's models name them; the FixTables
-- of 008 add the later columns), the base tables they join or the service invoice writes (goods, units, operators,
-- accounts, visitors, QR codes, pre-invoice lines, stock issues, voucher rows, customers' industries, products and budget
-- groups, operation kinds, the users under each CRM manager), and the list procedures whose columns the DAL reads: the
-- reception list as the DAL's own query; usp_CRMReceptionDetailSelectByGCRMReceptionID, usp_CRMFactorServiceSelectAll and
-- its detail as 004's FixTables alter them (008's FixTables alter them again at start). The insert, update and delete
-- procedures of each job stand in that job's section below.
CREATE TABLE CampainType (CampainTypeID int IDENTITY(1, 1), GCampainTypeID uniqueidentifier DEFAULT (newid()), CampainTypeName nvarchar(100))
CREATE TABLE Campain (CampainID int IDENTITY(1, 1), GCampainID uniqueidentifier DEFAULT (newid()), Name nvarchar(100), GCampainTypeID uniqueidentifier, GCRMPriceListID uniqueidentifier, status int, AnswerCount int, Suggest nvarchar(500), AlmostStartTime nvarchar(10), AlmostFinishTime nvarchar(10), RealStartTime nvarchar(10), RealFinishTime nvarchar(10), Description nvarchar(500), CostPishBini decimal(18, 2), Budje decimal(18, 2))
CREATE TABLE CRMPriceList (CRMPriceListID int IDENTITY(1, 1), GCRMPriceListID uniqueidentifier DEFAULT (newid()), Code nvarchar(100), Name nvarchar(100), Description nvarchar(500))
CREATE TABLE CRMPriceListDetail (CRMPriceListDetailID int IDENTITY(1, 1), GCRMPriceListDetailID uniqueidentifier DEFAULT (newid()), GCRMPriceListID uniqueidentifier, GKalaID uniqueidentifier, Price decimal(18, 2), Description nvarchar(500))
CREATE TABLE CRMActivityKind (CRMActivityKindID int IDENTITY(1, 1), GCRMActivityKindID uniqueidentifier DEFAULT (newid()), CRMActivityKindName nvarchar(100), IsSystem bit DEFAULT 0)
CREATE TABLE ResponseType (ResponseTypeID int IDENTITY(1, 1), GResponseTypeID uniqueidentifier DEFAULT (newid()), ResponseTypeName nvarchar(100))
CREATE TABLE CrmRequestType (CrmRequestTypeID int IDENTITY(1, 1), GCrmRequestTypeID uniqueidentifier DEFAULT (newid()), CrmRequestTypeTitle nvarchar(100))
CREATE TABLE CRMReceptionStatus (ReceptionStatusID int IDENTITY(1, 1), GReceptionStatusID uniqueidentifier DEFAULT (newid()), ReceptionStatusCode nvarchar(10), ReceptionStatusDes nvarchar(100), EndWorking bit, IsSystem bit)
CREATE TABLE CRMDefect (DefectID int IDENTITY(1, 1), GDefectID uniqueidentifier DEFAULT (newid()), GDefectGroupID uniqueidentifier, DefectCode nvarchar(50), DefectTitle nvarchar(100))
CREATE TABLE CrmRequest (CrmRequestID int IDENTITY(1, 1), GCrmRequestID uniqueidentifier DEFAULT (newid()), CrmRequestNo nvarchar(100), RequestDate datetime, AtfNo nvarchar(100), DeclarationType tinyint, GDeclarationTypeID uniqueidentifier, DeclarationWay tinyint, StartTime nvarchar(10), EndTime nvarchar(10))
CREATE TABLE CrmRequestDetail (CrmRequestDetailID int IDENTITY(1, 1), GCrmRequestDetailID uniqueidentifier DEFAULT (newid()), GCrmRequestID uniqueidentifier, CrmRequestDetailNo nvarchar(100), GKalaID uniqueidentifier, GCrmRequestTypeID uniqueidentifier, Description nvarchar(500), RespondDate datetime, Forcible bit)
CREATE TABLE OrderGroup (OrderGroupID int IDENTITY(1, 1), GOrderGroupID uniqueidentifier DEFAULT (newid()), OrderGroupNo nvarchar(100), OrderGroupDate nvarchar(10), AtfNo nvarchar(100), GVisitorID uniqueidentifier, GInvID uniqueidentifier)
CREATE TABLE CRMFactorService (CRMFactorServiceID int IDENTITY(1, 1), GCRMFactorServiceID uniqueidentifier DEFAULT (newid()), CRMFactorServiceNo nvarchar(100), CRMFactorServiceDate nvarchar(10), GCRMReceptionID uniqueidentifier, GBranchID uniqueidentifier, GCustomerID uniqueidentifier, CRMFactorServiceStatusCode tinyint, CRMFactorServiceDesc nvarchar(500), AccYear int, GMDaryaftAccID uniqueidentifier, GOrderStockID uniqueidentifier, GSanadID uniqueidentifier, GSubDetailID uniqueidentifier, GCompanyID uniqueidentifier, GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), GOkBy uniqueidentifier, OkDate nvarchar(10), CRMFactorServiceDescript1 nvarchar(500), CRMFactorServiceDescript2 nvarchar(500), CRMFactorServiceDescript3 nvarchar(500), CRMFactorServiceDescript4 nvarchar(500), CRMFactorServiceDescript5 nvarchar(500))
CREATE TABLE CRMFactorServiceDetail (CRMFactorServiceDetailID int IDENTITY(1, 1), GCRMFactorServiceDetailID uniqueidentifier DEFAULT (newid()), GCRMFactorServiceID uniqueidentifier, GKalaID uniqueidentifier, SerialNo nvarchar(100), GOperatorID uniqueidentifier, GInvID uniqueidentifier, GServiceID uniqueidentifier, Quantity decimal(18, 2), UnitPrice decimal(18, 2), GKalaSecUnitID uniqueidentifier, SecUnitQuantity decimal(18, 2), SecUnitPrice decimal(18, 2), OtherCost decimal(18, 2), Discount decimal(18, 2), OtherCost_Koli decimal(18, 2), Discount_Koli decimal(18, 2), GCompanyID uniqueidentifier, SefareshNo nvarchar(100), RadyabiNo nvarchar(100), Descript nvarchar(500), WarrantyCardNo nvarchar(100), WarrantyExpireDate nvarchar(10), HasWarranty bit)
CREATE TABLE CRMFactorServiceElement (CRMFactorServiceElementID int IDENTITY(1, 1), GCRMFactorServiceElementID uniqueidentifier DEFAULT (newid()), GCRMFactorServiceID uniqueidentifier, GSaleElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 2), GCompanyID uniqueidentifier)
CREATE TABLE CRMFactorServiceDetailElement (CRMFactorServiceDetailElementID int IDENTITY(1, 1), GCRMFactorServiceDetailElementID uniqueidentifier DEFAULT (newid()), GCRMFactorServiceDetailID uniqueidentifier, GCRMFactorServiceID uniqueidentifier, GElementID uniqueidentifier, CalcKindCode tinyint, ElementPercent decimal(18, 2), ElementPrice decimal(18, 2), GCompanyID uniqueidentifier)
CREATE TABLE CRMReception (CRMReceptionID int IDENTITY(1, 1), GCRMReceptionID uniqueidentifier DEFAULT (newid()), CRMReceptionNo nvarchar(100), CRMReceptionDate nvarchar(10), CRMReceptionAtf nvarchar(100), FinancialYear int, GCustomerID uniqueidentifier, CustomerName nvarchar(100), CustomerPhone nvarchar(100), CustomerMobile nvarchar(100), CustomerAddress nvarchar(100), InstallationRequest bit, GCRMReceptionStatusID uniqueidentifier, CRMReceptionDesc nvarchar(500), ExitDate nvarchar(10), CreatedBy uniqueidentifier, LastUpdatedBy uniqueidentifier, CreatedDate nvarchar(10), LastUpdatedDate nvarchar(10))
CREATE TABLE CRMReceptionDetail (CRMReceptionDetailID int IDENTITY(1, 1), GCRMReceptionDetailID uniqueidentifier DEFAULT (newid()), GCRMReceptionID uniqueidentifier, GDefectID uniqueidentifier, DefectDesc nvarchar(500), GSerialID uniqueidentifier, SerialNo nvarchar(100), GKalaID uniqueidentifier, HasWarranty bit, WarrantyCardNo nvarchar(100), WarrantyExpireDate nvarchar(10), GSaleFactorID uniqueidentifier, SaleFactorNo nvarchar(100), SaleFactorDate nvarchar(10), EstimatedDate nvarchar(10), EstimatedPrice decimal(18, 2))
CREATE TABLE CRMActivity (CRMActivityID int IDENTITY(1, 1), GCRMActivityID uniqueidentifier DEFAULT (newid()), GCustomerID uniqueidentifier, GCustomerProductID uniqueidentifier, CRMActivityKindID int, CRMActivityTitle nvarchar(100), CRMActivityDesc nvarchar(500), DueDate nvarchar(10), DueTime nvarchar(10), GEmployeeID uniqueidentifier, CRMActivityStatusCode tinyint, ActivityTime nvarchar(10), ActivityCost decimal(18, 2), ActivityPriority tinyint, ActivityPlace tinyint, TempNo nvarchar(100), TempDate nvarchar(10), uId nvarchar(100), IsCampainResponseType bit, GCampainID uniqueidentifier, GResponseTypeID uniqueidentifier, NobatCount int, GOperId uniqueidentifier, OperKind tinyint, GCRMActivityResultID uniqueidentifier, CRMActivityResultDesc nvarchar(500), CRMActivityResultDate nvarchar(10), CRMActivityResultTime nvarchar(10), GSaleFactorID uniqueidentifier, GKalaID uniqueidentifier, GEshterakTypeId uniqueidentifier, uIdSender nvarchar(100), GCrmParentId uniqueidentifier, GirandeId uniqueidentifier, SenderId uniqueidentifier, MohlatDate nvarchar(10), MohlatTime nvarchar(10), CommunicationReason int, CommunicationType int, FileName nvarchar(200), Attachment varbinary(max), DestinationAddress nvarchar(500))
CREATE TABLE CRMActivityStatus (CRMActivityStatusCode tinyint NOT NULL PRIMARY KEY, CRMActivityStatusName nvarchar(50))
CREATE TABLE OrderGroupTransfers (OrderGroupTransfersID int IDENTITY(1, 1), GOrderGroupTransfersID uniqueidentifier DEFAULT (newid()), GOrderGroupID uniqueidentifier, CarName nvarchar(50), CarPelak nvarchar(50), GovahiNameNo nvarchar(50), DriverName nvarchar(50), CompanyCode nvarchar(50), CompanyName nvarchar(100), BarnameNo nvarchar(50), BarnameDate nvarchar(10), Price decimal(18, 2), BeforBargeNo nvarchar(50), AfterbargeNo nvarchar(50), FreeScale decimal(18, 2), PoorScale decimal(18, 2), UnitName nvarchar(50))
CREATE TABLE Vizitor (GVisitorID uniqueidentifier, VizitorCode nvarchar(50), VizitorName nvarchar(100))
CREATE TABLE tblKala (GKalaID uniqueidentifier DEFAULT (newid()), KalaNo nvarchar(50), KalaName nvarchar(100), vahed1 nvarchar(50), FaniNo nvarchar(50), InvKalaTypeID int, SCALE int, Effective bit, ExitMojodi bit, Length nvarchar(20), High nvarchar(20), Width nvarchar(20), Weight nvarchar(20), KalaStatus char(1), kImage varbinary(max), HEIGHT int, GCompanyID uniqueidentifier, GParentID uniqueidentifier, GKalaUnitID uniqueidentifier, KalaGroup bit, HaveWarranty bit, HaveDaghi bit, WarrantyMonth int, SerialForce bit, SerialPazir bit, SaleInternet bit, KalaBatch decimal(20,8), SaleInTablet bit, TabletOrder int, Active bit, ZaribTablet int)
CREATE TABLE tblSecondaryUnits (GSecUnitID uniqueidentifier DEFAULT (newid()), GKalaID uniqueidentifier, SecUnitName nvarchar(50), SecUnitAmt decimal(18, 3), MainUnitAmt decimal(18, 3))
CREATE TABLE PersonToOperator (GPersonToOperatorID uniqueidentifier DEFAULT (newid()), GOperatorID uniqueidentifier, PersonToOperatorType tinyint)
CREATE TABLE tblEmploy (GempID uniqueidentifier DEFAULT (newid()), empCode nvarchar(50), empName nvarchar(50), empFamily nvarchar(50), empTel nvarchar(50), empAddress nvarchar(250), GSubDetailID uniqueidentifier, GCompanyID uniqueidentifier, empFather nvarchar(50), empIdNo nvarchar(50), empBirthCity nvarchar(50), empBirthDate nvarchar(10), empSex tinyint, empMariage tinyint, empChildNo tinyint, empParentNo tinyint, empEduDeg tinyint, empReshte nvarchar(50), empEduPlace nvarchar(50), empStatus tinyint, empEnterDate nvarchar(10), empAccount nvarchar(50), empMilitStatus tinyint, empMilitMah int, empBimeMah int, empBimeNo nvarchar(12), empSemat nvarchar(20), empExitDate nvarchar(10), empCntBase nvarchar(5), empMeli nvarchar(50), SubDetailID int, GempWorkPlaceID uniqueidentifier, GEmpParamID uniqueidentifier, GcbID uniqueidentifier, empWorkPlaceID int, JobCode nvarchar(10), Raste int, GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), SendForTax bit, AccountCardNo nvarchar(50), ClockCardNumber nvarchar(50))
CREATE TABLE Tankhah (TankhahId int IDENTITY(1, 1), GTankhahID uniqueidentifier DEFAULT (newid()), TankhahName nvarchar(100), GTafzilID uniqueidentifier, GCompanyID uniqueidentifier)
CREATE TABLE tblCoding (GAccID uniqueidentifier, AccCode nvarchar(50), AccName nvarchar(100), CredKind tinyint)
CREATE TABLE SaleFactQR (QRCodeId uniqueidentifier DEFAULT (newid()), GSaleFactorMasterId uniqueidentifier, SaleFactorNo nvarchar(50), SaleFactorDate nvarchar(10), CustomerNo nvarchar(50), CustomerName nvarchar(100), GKalaId uniqueidentifier, GroupCode nvarchar(50), GroupName nvarchar(100), KalaNo nvarchar(50), KalaName nvarchar(100), Vahed nvarchar(50), QrCode1 nvarchar(100), QrCode2 nvarchar(100), QrCode3 nvarchar(100))
CREATE TABLE PreFactorDetail (GPreFactorDetailID uniqueidentifier DEFAULT (newid()), GPreFactorMasterID uniqueidentifier, GKalaID uniqueidentifier, Quantity decimal(18, 3), UnitPrice decimal(18, 2))
CREATE TABLE tblCustomerExt (GCustomerID uniqueidentifier, CrmCustomerBudjectID uniqueidentifier)
CREATE TABLE Customer2CrmKalaService (Customer2CrmKalaServiceID uniqueidentifier, CrmKalaServiceID uniqueidentifier, GCustomerID uniqueidentifier)
CREATE TABLE CrmIndustry (CrmIndustryID int IDENTITY(1, 1), GCrmIndustryID uniqueidentifier DEFAULT (newid()), CrmIndustryTitle nvarchar(100))
CREATE TABLE CustomerProduct (CustomerProductID int IDENTITY(1, 1), GCustomerProductID uniqueidentifier DEFAULT (newid()), GCustomerID uniqueidentifier, GProductID uniqueidentifier, BuyDate nvarchar(10), BuyPrice decimal(18, 2), StatusCode tinyint, Description nvarchar(500), Quantity decimal(18, 2), GSaleFactorDetailID uniqueidentifier, GSaleFactorMasterID uniqueidentifier, GCompanyID uniqueidentifier)
CREATE TABLE OperKind (Code tinyint, Title nvarchar(100))
CREATE TABLE TUA_ChildUser (ParentGuCode uniqueidentifier, GuCode uniqueidentifier, CanMakeTask bit, CanView bit, CanEdit bit, CanDelete bit)
CREATE TABLE tblOrderStock (GOrderStockID uniqueidentifier, OrderStockNo nvarchar(20), OrderStockDate nvarchar(10), OrderStockTime nvarchar(8), OrderStockDesc nvarchar(500), OrderStockDesc1 nvarchar(500), OrderStockDesc2 nvarchar(500), OrderStockDesc3 nvarchar(500), OrderStockDesc4 nvarchar(500), OrderStockDesc5 nvarchar(500), AtfNo nvarchar(50), FinalStatusCode tinyint, OrderKindCode tinyint, FinancialYear int, GInvID uniqueidentifier, GTafzilID uniqueidentifier, GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), RegDate nvarchar(10), OkDate nvarchar(10), uName nvarchar(50), TahvilGirande nvarchar(100), TahvilDahande nvarchar(100), CreateBySaleFactor bit)
CREATE TABLE tblOrderStockItems (GOrderStockItemsID uniqueidentifier, GOrderStockID uniqueidentifier, GSubDetailID uniqueidentifier, GKalaID uniqueidentifier, Quantityv1 decimal(18, 3), QualityCode tinyint, UnitPrice decimal(18, 2), RadyabiNo nvarchar(50), SefareshNo nvarchar(50), GKalaSecUnitID uniqueidentifier, SecUnitQuantity decimal(18, 3), IsAward bit)
CREATE TABLE OrderStockToSanadrad (GOrderStockToSanadradID uniqueidentifier DEFAULT (newid()), GOrderStockID uniqueidentifier)
CREATE TABLE tblSanadrad (GSanadradID uniqueidentifier DEFAULT (newid()), GSanadID uniqueidentifier, GAccID uniqueidentifier, Debit decimal(18, 2), Credit decimal(18, 2), AccKind tinyint, SerialId int, Description nvarchar(500), GSubDetailID uniqueidentifier, GSubDetailID5 uniqueidentifier, GSubDetailID6 uniqueidentifier, GCurrencyTypeID uniqueidentifier, CurrencyPrice decimal(18, 2), CurrencyRate decimal(18, 4), GCompanyID uniqueidentifier, GSubDetailIDVAT uniqueidentifier, MashmolKind tinyint, VATKind tinyint, CreatedBy uniqueidentifier, CreatedDate datetime)
EXEC('CREATE PROCEDURE usp_CRMReceptionSelectAll @FinancialYear int, @EndWorking bit AS
SELECT dbo.CRMReception.*, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
    dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName
FROM dbo.CRMReception INNER JOIN dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID
    LEFT OUTER JOIN dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode
    LEFT OUTER JOIN dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE FinancialYear = @FinancialYear AND dbo.CRMReceptionStatus.EndWorking = @EndWorking')
EXEC('CREATE PROCEDURE usp_CRMReceptionSelect @GCRMReceptionID uniqueidentifier AS
SELECT dbo.CRMReception.*, dbo.CRMReceptionStatus.ReceptionStatusCode, dbo.CRMReceptionStatus.ReceptionStatusDes, dbo.CRMReceptionStatus.EndWorking, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,
    dbo.TUA_User.uName AS CreateByName, TUA_User_1.uName AS LastUpdateName
FROM dbo.CRMReception INNER JOIN dbo.CRMReceptionStatus ON dbo.CRMReception.GCRMReceptionStatusID = dbo.CRMReceptionStatus.GReceptionStatusID
    LEFT OUTER JOIN dbo.TUA_User ON dbo.CRMReception.CreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON dbo.CRMReception.LastUpdatedBy = TUA_User_1.GuCode
    LEFT OUTER JOIN dbo.tblCustomer ON dbo.CRMReception.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE dbo.CRMReception.GCRMReceptionID = @GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMReceptionDetailSelectByGCRMReceptionID @GCRMReceptionID uniqueidentifier AS
SELECT CrmRd.CRMReceptionDetailID, CrmRd.GCRMReceptionDetailID, CrmRd.GCRMReceptionID, CrmRd.GDefectID, CrmRd.DefectDesc, CrmRd.GSerialID, CrmRd.SerialNo,
    CrmRd.GKalaID, CrmRd.HasWarranty, CrmRd.WarrantyCardNo, CrmRd.WarrantyExpireDate, CrmRd.GSaleFactorID, CrmRd.SaleFactorNo, CrmRd.SaleFactorDate,
    dbo.CRMDefect.DefectCode, dbo.CRMDefect.DefectTitle, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, CrmRd.EstimatedDate, CrmRd.EstimatedPrice
FROM dbo.CRMReceptionDetail AS CrmRd LEFT OUTER JOIN dbo.tblKala ON CrmRd.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN dbo.CRMDefect ON CrmRd.GDefectID = dbo.CRMDefect.GDefectID
WHERE GCRMReceptionID = @GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceSelectAll @AccYear int AS
SELECT FactorService.GCRMReceptionID, FactorService.GBranchID, FactorService.GCustomerID, FactorService.GCRMFactorServiceID, FactorService.AccYear,
    FactorService.GCompanyID, FactorService.GCreatedBy, FactorService.CreatedDate, FactorService.GLastUpdatedBy, FactorService.LastUpdatedDate,
    FactorService.GOkBy, FactorService.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,
    TUA_User_2.uName AS OkByName, FactorService.CRMFactorServiceID, FactorService.CRMFactorServiceNo, FactorService.CRMFactorServiceDate,
    FactorService.CRMFactorServiceStatusCode, FactorService.CRMFactorServiceDesc, FactorService.CRMFactorServiceDescript1,
    FactorService.CRMFactorServiceDescript2, FactorService.CRMFactorServiceDescript3, FactorService.CRMFactorServiceDescript4,
    FactorService.CRMFactorServiceDescript5, FactorService.GOrderStockID, FactorService.GSanadID, FactorService.GSubDetailID, FactorService.GMDaryaftAccID,
    dbo.tblCoding.AccCode AS MDaryaftAccCode, dbo.tblCoding.AccName AS MDaryaftAccName, dbo.Branches.BranchCode, dbo.Branches.BranchName,
    dbo.CRMReception.CRMReceptionNo, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName
FROM dbo.CRMFactorService AS FactorService INNER JOIN dbo.CRMReception ON FactorService.GCRMReceptionID = dbo.CRMReception.GCRMReceptionID
    INNER JOIN dbo.Branches ON FactorService.GBranchID = dbo.Branches.GBranchId LEFT OUTER JOIN dbo.tblCoding ON FactorService.GMDaryaftAccID = dbo.tblCoding.GAccID
    LEFT OUTER JOIN dbo.TUA_User AS TUA_User_1 ON TUA_User_1.GuCode = FactorService.GLastUpdatedBy LEFT OUTER JOIN dbo.TUA_User AS TUA_User_2 ON FactorService.GOkBy = TUA_User_2.GuCode
    LEFT OUTER JOIN dbo.TUA_User ON FactorService.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN dbo.tblCustomer ON FactorService.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE AccYear = @AccYear
ORDER BY CAST(FactorService.CRMFactorServiceNo AS BIGINT) DESC')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailSelectByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS
SELECT Cfsd.CRMFactorServiceDetailID, Cfsd.GCRMFactorServiceDetailID, Cfsd.GCRMFactorServiceID, Cfsd.GOperatorID, Cfsd.GInvID, Cfsd.GServiceID, Cfsd.Quantity,
    Cfsd.UnitPrice, Cfsd.GKalaSecUnitID, Cfsd.SecUnitQuantity, Cfsd.SecUnitPrice, Cfsd.OtherCost, Cfsd.Discount, Cfsd.OtherCost_Koli, Cfsd.Discount_Koli,
    Cfsd.GCompanyID, Cfsd.SefareshNo, Cfsd.RadyabiNo, Cfsd.Descript, dbo.tblInv.InvCode, dbo.tblInv.InvName, Srv.GroupID,
    Srv.KalaNo, Srv.KalaName, Srv.vahed1, Opr.OperatorTypeName, Opr.OperatorCode, Opr.OperatorName, SecU.SecUnitName, Cfsd.SerialNo, Cfsd.GKalaID,
    Kl.KalaNo AS CustomerKalaNo, Kl.KalaName AS CustomerKalaName, Kl.vahed1 AS CustomerKalaVahed1, Cfsd.WarrantyCardNo, Cfsd.WarrantyExpireDate, Cfsd.HasWarranty
FROM dbo.CRMFactorServiceDetail AS Cfsd LEFT OUTER JOIN dbo.tblInv ON Cfsd.GInvID = dbo.tblInv.GInvID INNER JOIN dbo.View_KalaService AS Srv ON Cfsd.GServiceID = Srv.GKalaID
    INNER JOIN dbo.View_Operators AS Opr ON Cfsd.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN dbo.tblKala AS Kl ON Cfsd.GKalaID = Kl.GKalaID
    LEFT OUTER JOIN dbo.tblSecondaryUnits AS SecU ON Cfsd.GKalaSecUnitID = SecU.GSecUnitID
WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
-- 008 CRM (cont.): the base function and procedure the CRM DAL calls, as 004's FixTables alter them: the sub-details a user
-- may see (dbo.SubDetailGroup, the customer list), the merge of a voucher's rows (the service invoice's voucher), and the
-- customers view the CRM customer list and 008's View_CRMActivity read (dbo.View_Customer).
EXEC('CREATE FUNCTION [dbo].[SubDetailGroup]
(
	@GuCode uniqueidentifier
)
RETURNS @Sdtl TABLE
(
	DetailId int NULL,
	SubDetailID INT,
	SubDetailName nvarchar(100),
	Description nvarchar(1000) NULL,
	Status char(1) NULL,
	SubDetailCode nvarchar(50) NULL,
	CostKindID int NULL,
	GDetailID uniqueidentifier NULL,
	GSubDetailID UNIQUEIDENTIFIER PRIMARY KEY
)
AS
BEGIN
	INSERT INTO @Sdtl (DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, GSubDetailID)
	SELECT DISTINCT DetailId, SubDetailID, SubDetailName, Description, Status, SubDetailCode, CostKindID, GDetailID, sdg.GSubDetailID
	From tblSubDetailGroup sdg INNER JOIN SubDetailUser udg
	ON sdg.GSubDetailID = udg.GSubDetailId
	WHERE udg.GuCode = @GuCode
RETURN;
END')
EXEC('CREATE VIEW [dbo].[View_Customer]
AS
SELECT  ISNULL(Cust.CustomerID, 0) AS CustID, ISNULL(Cust.CustNo, SDtl.SubDetailCode) AS Code, Cust.PreName, ISNULL(Cust.CustName, SDtl.SubDetailName) AS [Name],
	Cust.[Address], Cust.Phone, Cust.Mobile, Cust.FaxNo, SDtl.SubDetailID AS SDID, ISNULL(Cust.GSubDetailID, SDtl.GSubDetailID) AS GSDID,
	Cust.[Status], Cust.SaleStatus, Cust.EshterakNo, Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc,
	Cust.CityTelCode, Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,
	Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.BirthDate,
	SDtl.SubDetailCode, CT.CityNameFarsi, CT.CityNameLatin, PV.ProvinceName, PV.ProvinceNameLatin, CI.CrmIndustryTitle, Cust.GCustomerID,
	Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, SDtl.GSubDetailID, SDtl.GDetailID, Cust.NationalID,
	Cust.[uID], NM.KnowModeTitle, CP.[Name] AS CampainName, TU.uName, Cust.GEshterakTypeID, Cust.SentStatusCode, ET.EshterakTypeName,
	Cust.GRouteID, Cust.GAreaGeoghrafiID, RT.Title AS RouteName, CT.CitiesCode, AG.[Name] AS AreaGeoghrafiName, PV.ProvinceCode, Cust.RegisterDate, Cust.VisitPriod,
	Cust.CardNo, CustomerTypeCode, CustomerTaxType, CstE.CrmCustomerBudjectID, LastActivityName, LastActivityDate, CRMActivityResultTitle, CRMActivityResultDesc,
	LastActivityKindName, LastActivityUser, Cust.Debit, Cust.CustomerName, Cust.Phone2, Cust.Phone3, Cust.Mobile2, Cust.Mobile3, Cust.Mobile4,
	CstGrp.GCustomerGroupID, CstGrp.CustomerGroupName
FROM  dbo.tblCustomer AS Cust LEFT OUTER JOIN
    dbo.tblCustomerExt AS CstE ON Cust.GCustomerID = CstE.GCustomerID LEFT OUTER JOIN
    dbo.AreaGeography AS AG ON Cust.GAreaGeoghrafiID = AG.GAreaGeographyID LEFT OUTER JOIN
    dbo.[Route] AS RT ON Cust.GRouteID = RT.GRouteID LEFT OUTER JOIN
    dbo.EshterakType AS ET ON Cust.GEshterakTypeID = ET.GEshterakTypeId LEFT OUTER JOIN
    dbo.KnowMode AS NM ON Cust.GKnowModeID = NM.GKnowModeID LEFT OUTER JOIN
    dbo.TUA_User AS TU ON Cust.uID = TU.uID LEFT OUTER JOIN
    dbo.Campain AS CP ON Cust.GCampainID = CP.GCampainID LEFT OUTER JOIN
    dbo.CrmIndustry AS CI ON Cust.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN
    dbo.Cities AS CT ON Cust.GCityID = CT.GCitiesID LEFT OUTER JOIN
    dbo.Province AS PV ON Cust.GProvinceID = PV.GProvinceID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl ON SDtl.GSubDetailID = Cust.GSubDetailID Outer Apply
	(SELECT TOP 1 CRMActivityKindName AS LastActivityName, DueDate AS LastActivityDate, CRMActivityResultDesc, CR.CRMActivityResultTitle,
			CAK.CRMActivityKindName AS LastActivityKindName, Tus.uName AS LastActivityUser
	 FROM dbo.CRMActivity AS CA INNER JOIN dbo.CRMActivityKind AS CAK ON CA.CRMActivityKindID = CAK.CRMActivityKindID LEFT OUTER JOIN
		  dbo.CRMActivityResult AS CR ON CA.GCRMActivityResultID = CR.GCRMActivityResultID LEFT OUTER JOIN
		  dbo.TUA_User AS Tus ON CA.uId = Tus.[uID] Collate Arabic_CI_AS
	 WHERE  CA.GCustomerID = Cust.GCustomerID ORDER BY LastActivityDate DESC) AS Activity Outer Apply
	(SELECT TOP 1 CG.GCustomerGroupID , GroupName AS CustomerGroupName FROM dbo.CustomerGroup AS CG INNER JOIN dbo.Customer2Group AS C2G ON CG.GCustomerGroupID = C2G.GCustomerGroupID
	 WHERE  GCustomerID = Cust.GCustomerID) AS CstGrp')
EXEC('CREATE PROCEDURE [dbo].[usp_ConvertTajmieSanadByGuid]
(
    @GSanadID uniqueidentifier
)
AS
BEGIN TRANSACTION
    SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, SUM(Debit) AS Debit, SUM(Credit) AS Credit, AccKind, [Description], Kind,
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy
    INTO #Temp
    FROM
    (
     SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description], CASE Debit WHEN 0 THEN 2 ELSE 1 END AS Kind,
		ISNULL(GCurrencyTypeID, ''00000000-0000-0000-0000-000000000000'') AS GCurrencyTypeID, ISNULL(CurrencyPrice, 0) AS CurrencyPrice, ISNULL(CurrencyRate, 0) AS CurrencyRate,
		ISNULL(GSubDetailIDVAT, ''00000000-0000-0000-0000-000000000000'') AS GSubDetailIDVAT, ISNULL(MashmolKind, 0) AS MashmolKind, ISNULL(VATKind, 0) AS VATKind,
		ISNULL(CreatedBy      , ''00000000-0000-0000-0000-000000000000'') AS CreatedBy
	 FROM dbo.tblSanadrad
	 WHERE GSanadID = @GSanadID
    ) AS SanadRad
    GROUP BY GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind, [Description], Kind,
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy
    DELETE FROM dbo.tblSanadrad WHERE GSanadID = @GSanadID
    INSERT INTO dbo.tblSanadrad
        (GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description],
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy, CreatedDate)
	SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind, [Description],
		GCurrencyTypeID, CurrencyPrice, CurrencyRate, GSubDetailIDVAT, MashmolKind, VATKind, CreatedBy, GETDATE()
    FROM #Temp
    DROP TABLE #Temp
COMMIT')
-- 001 production: the production tables that 001's FixTables only alters (their first columns; the update adds the rest),
-- and the goods, stores-per-user, work shift, work station, weekly schedule, cost-centre and accounting tables its
-- procedures and screens read, with the columns they read and write; the list procedures the DAL calls that no FixTables
-- text holds (weekly schedule days and pauses, pause kinds, machines, work-station staff); and what 004's FixTables makes
-- but 001's does not run (MasrafUnit, View_CenterProjects, FormPropertyTemplates / FormGridExProperties); the date function
-- dbo.DateMDToSHD2 (Shamsi 'yyyy/mm/dd': the body of 004's dbo.DateMDToSHD with the return its text keeps commented out).
CREATE TABLE Formula (FormulaCode nvarchar(10), FormulaName nvarchar(100), GFormulaId uniqueidentifier, Amount decimal(20,8), FormulaId int IDENTITY(1,1), GCompanyID uniqueidentifier, GInvID uniqueidentifier, GProductId uniqueidentifier)
CREATE TABLE Ingredients (GIngredientsId uniqueidentifier, Amount decimal(20,8), IngredientsId int IDENTITY(1,1), GCompanyID uniqueidentifier, GKalaId uniqueidentifier, GFormulaId uniqueidentifier, GInvId uniqueidentifier)
CREATE TABLE LossProduct (LossProductId int IDENTITY(1,1), GLossProductId uniqueidentifier, GFormulaId uniqueidentifier, GKalaId uniqueidentifier, Amount decimal(20,8), GInvID uniqueidentifier, Cost decimal(18,0), ProductionLossKindId int)
CREATE TABLE FormulaToCenterBase (FormulaToCenterBaseId int IDENTITY(1,1), GFormulaId uniqueidentifier, GCbId uniqueidentifier, GSaleRequestID uniqueidentifier, CenterProjectId1 uniqueidentifier, CenterProjectId2 uniqueidentifier, MasrafUnitId uniqueidentifier, PersonelFunction nvarchar(10), MachineFunction nvarchar(10), GFormulaToCenterBaseId uniqueidentifier)
CREATE TABLE FormulaToWorkStation (FormulaToWorkStationId int IDENTITY(1,1), GFormulaToWorkStationId uniqueidentifier, GFormulaId uniqueidentifier, GWorkStationId uniqueidentifier, GMachineId uniqueidentifier, wFunction nvarchar(10), SetupTime nvarchar(7))
CREATE TABLE Production (ProductionId int IDENTITY(1,1), GProductionId uniqueidentifier, GInvID uniqueidentifier, ProductionNo nvarchar(10), ProductionDate datetime, Atf nvarchar(10), Amount decimal(20,8), FinancialYear int, GProductId uniqueidentifier, GWorkShiftId uniqueidentifier, GFormulaId uniqueidentifier, StartTime nvarchar(5), EndTime nvarchar(5), SefareshNo nvarchar(50), RadyabiNo nvarchar(50), PrdDate nvarchar(10))
CREATE TABLE ProductionIngredients (ProductionIngredientsId int IDENTITY(1,1), GProductionIngredientsId uniqueidentifier, GProductionId uniqueidentifier, GKalaId uniqueidentifier, Amount decimal(20,8), GInvID uniqueidentifier)
CREATE TABLE ProductionLossProduct (ProductionLossProductId int IDENTITY(1,1), GProductionLossProductId uniqueidentifier, GProductionId uniqueidentifier, GKalaId uniqueidentifier, Amount decimal(20,8), GInvID uniqueidentifier, Cost decimal(18,0))
CREATE TABLE ProductionToCenterBase (ProductionToCenterBaseId int IDENTITY(1,1), PersonelFunction nvarchar(10), MachineFunction nvarchar(10), GCbId uniqueidentifier, GProductionId uniqueidentifier, GProductionToCenterBaseId uniqueidentifier)
CREATE TABLE ProductionToWorkStation (ProductionToWorkStationId int IDENTITY(1,1), SetupTime nvarchar(7), wFunction nvarchar(10), GWorkStationId uniqueidentifier, GMachineId uniqueidentifier, GProductionToWorkStationId uniqueidentifier, GProductionId uniqueidentifier)
CREATE TABLE ProductionOrder (OrderNo nvarchar(10), GProductionOrderId uniqueidentifier, OrderDate nvarchar(10), AtfNo nvarchar(10), GSaleRequestID uniqueidentifier, GCustomerID uniqueidentifier, OrderDescription nvarchar(500), GInvID uniqueidentifier, OrderCreateTypeCode tinyint, GFPCMasterID uniqueidentifier, ProductionOrderId int IDENTITY(1,1))
CREATE TABLE ProductionOrderDetail (GProductionOrderDetailID uniqueidentifier, GProductionOrderId uniqueidentifier, GKalaID uniqueidentifier, OrderAmount decimal(20,8), OrderDetailDesc nvarchar(500), OrderTahvilDate nvarchar(10), ProductionOrderStatusCode tinyint, ProductionOrderDetailId int IDENTITY(1,1))
CREATE TABLE FPCMaster (DiagramNo nvarchar(10), Title nvarchar(100), GFPCMasterID uniqueidentifier)
CREATE TABLE FPCDetail (FPCDetailId int IDENTITY(1,1), GFPCDetailID uniqueidentifier, OperationNo nvarchar(10), OperationTypeCode tinyint, Description nvarchar(50), ExecuteTime nvarchar(8), DisplacmentAmount decimal(20,8), DisplacmentType tinyint)
CREATE TABLE WorkShift (WorkShiftId int IDENTITY(1,1), GWorkShiftId uniqueidentifier, WorkShiftCode nvarchar(10), WorkShiftTitle nvarchar(50), FromHour nvarchar(5), ToHour nvarchar(5))
CREATE TABLE WorkStation (WorkStationCode nvarchar(20), GWorkStationId uniqueidentifier, WorkStationName nvarchar(100), WorkStationId int IDENTITY(1,1), WorkStationTypeCode tinyint, GMachineId uniqueidentifier, PersonCount int, GProductionUnitID uniqueidentifier)
CREATE TABLE WorkStationType (WorkStationTypeTitle nvarchar(100), WorkStationTypeCode tinyint)
CREATE TABLE Machine (MachineId int IDENTITY(1,1), GMachineId uniqueidentifier, MachineCode nvarchar(20), MachineName nvarchar(200), StartupDate datetime, GKalaId uniqueidentifier, ProductionCapacity decimal(20,8), StandardTimeZarb nvarchar(8))
CREATE TABLE ProductionUnit (ProductionUnitID int IDENTITY(1,1), GProductionUnitID uniqueidentifier, ProductionUnitTitle nvarchar(100))
ALTER TABLE tblKala ADD KalaID int IDENTITY(1, 1), PeygiriNo nvarchar(200), MojodiCtrl char(1), barCode nvarchar(50), KalaDesc nvarchar(1000), KalaDesc2 nvarchar(1000), KalaDesc3 nvarchar(1000), KalaDesc4 nvarchar(1000), IranCode nvarchar(50), KalaSerialForce bit, KalaSerialPazir bit
CREATE TABLE InvUser (GInvID uniqueidentifier, GuCode uniqueidentifier)
CREATE TABLE SaleConfig (GuCode uniqueidentifier, FormName nvarchar(50), GBranchID uniqueidentifier, Vahed1Decimal int, Vahed2Decimal int, VahedCount int, CanChangeFactNo bit, ChangeSaleElement bit, ShowRadyabi bit, NewRoPosition bit, TajmiKalaTekrari bit)
CREATE TABLE tblCenterBase (cbCode nvarchar(10), cbName nvarchar(100), GcbID uniqueidentifier, SharingBaseCode tinyint, OverheadRate decimal(18,8), OverheadPercent decimal(6,2), CenterBaseTypeCode tinyint, GSubDetailID uniqueidentifier)
CREATE TABLE ServiceInfo (GServiceId uniqueidentifier, ServiceCode nvarchar(10), ServiceName nvarchar(100), vahed1 nvarchar(10), Barcode nvarchar(50), KalaID int, KalaNo nvarchar(100), KalaName nvarchar(200), FaniNo nvarchar(50), PeygiriNo nvarchar(200), KalaDesc nvarchar(1000), KalaDesc2 nvarchar(1000), KalaDesc3 nvarchar(1000), KalaDesc4 nvarchar(1000), MojodiCtrl char(1), KalaGroup bit, Length nvarchar(20), High nvarchar(20), Width nvarchar(20), Weight nvarchar(20), KalaStatus char(1), HEIGHT int, SCALE int, GKalaID uniqueidentifier, IranCode nvarchar(50), GCompanyID uniqueidentifier, GParentID uniqueidentifier, GKalaUnitID uniqueidentifier, InvKalaTypeID int, HaveWarranty bit, HaveDaghi bit, WarrantyMonth int, SerialForce bit, SerialPazir bit, SaleInternet bit, KalaBatch decimal(20,8), Active bit, SaleInTablet bit, TabletOrder int, ZaribTablet int, Effective bit, Maliat numeric(1,0), GVarietyId uniqueidentifier, GBrandId uniqueidentifier, GCountryId uniqueidentifier, GModelKalaId uniqueidentifier, KalaLabel nvarchar(1000), SelPrice decimal(18,0), BuyPrice decimal(18,0), Amount decimal(20,8), YektaIdentity nvarchar(50), YektaVahed nvarchar(20), YektaName nvarchar(400), YektaDedicate nvarchar(50), YektaDedicateName nvarchar(400), GGroupID uniqueidentifier, SGroupID uniqueidentifier, ServiceDesc nvarchar(500), GSubDetailID uniqueidentifier, IsBuy bit, IsSale bit, IsTolid bit, IsAfterSale bit)
CREATE TABLE CenterBaseHourRate (CenterBaseHourRateId int IDENTITY(1,1), WageRate decimal(18,8), GCbID uniqueidentifier, Month tinyint, yYear int, GCenterBaseHourRateId uniqueidentifier, Price decimal(18,0))
CREATE TABLE IndustrySanad (SanadYear int, SanadMonth tinyint)
CREATE TABLE IndustrySanadSetting (IndustrySanadSettingId int IDENTITY(1,1), GIndustrySanadSettingId uniqueidentifier, GIngCostAccId uniqueidentifier, GIngCostSubDetailId4 uniqueidentifier, GIngCostSubDetailId5 uniqueidentifier, GIngCostSubDetailId6 uniqueidentifier, GAbsMaterialAccId uniqueidentifier, GAbsMaterialSubDetailId4 uniqueidentifier, GAbsMaterialSubDetailId5 uniqueidentifier, GAbsMaterialSubDetailId6 uniqueidentifier, GAbsPaymentAccId uniqueidentifier, GAbsPaymentSubDetailId4 uniqueidentifier, GAbsPaymentSubDetailId5 uniqueidentifier, GAbsPaymentSubDetailId6 uniqueidentifier, GAbsHeadAccId uniqueidentifier, GAbsHeadSubDetailId4 uniqueidentifier, GAbsHeadSubDetailId5 uniqueidentifier, GAbsHeadSubDetailId6 uniqueidentifier, GAbsPaymankarAccId uniqueidentifier, GAbsPaymankarSubDetailId4 uniqueidentifier, GAbsPaymankarSubDetailId5 uniqueidentifier, GAbsPaymankarSubDetailId6 uniqueidentifier)
CREATE TABLE CenterBaseSharingMaster (CenterBaseSharingMasterId int IDENTITY(1,1), GCbID uniqueidentifier, GCenterBaseSharingMasterId uniqueidentifier, yYear int, Month tinyint)
CREATE TABLE TransferRequest (TransferRequestNo nvarchar(10), TransferRequestDate nvarchar(10), Description nvarchar(50), RegDate nchar(10), CreatedDate nvarchar(10), LastUpdatedDate nvarchar(10), OkBy uniqueidentifier, OkDate nvarchar(10), FinalStatusCode tinyint, FinancialYear int, AtfNo nvarchar(10), GFromInvID uniqueidentifier, GToInvID uniqueidentifier, GCreatedBy uniqueidentifier, GSaleRequestId uniqueidentifier, CenterProjectId1 uniqueidentifier, CenterProjectId2 uniqueidentifier, MasrafUnitId uniqueidentifier, GTransferRequestID uniqueidentifier, RegTime nvarchar(10), CreatedBy uniqueidentifier, LastUpdatedBy uniqueidentifier, GCompanyID uniqueidentifier, GTafzilID uniqueidentifier, GTafzilID5 uniqueidentifier, GTafzilID6 uniqueidentifier, TransferRequestID int IDENTITY(1,1))
CREATE TABLE tblSanad (CreatedBy uniqueidentifier, CreatedDate nvarchar(10), LastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), GSanadID uniqueidentifier, SanadDate nvarchar(10), FinancialYear int, SanadNo nvarchar(10), SanadDesc nvarchar(1000), TaxID nvarchar(50), OperKind tinyint, Status tinyint, SanadID int IDENTITY(1,1), SanadMosalsal int, OkBy uniqueidentifier, GOperID uniqueidentifier, OkDate nvarchar(10), ReceiptStockNo nvarchar(10), ReceiptStockDate nvarchar(10), InvCode nvarchar(10), InvName nvarchar(MAX), CustomerNo nvarchar(50), CustName nvarchar(100), GReceiptStockID uniqueidentifier, GCustID uniqueidentifier, OperID int, CompanyYearID int, ZamimeCount nvarchar(50), GCompanyID uniqueidentifier, DeletedBy uniqueidentifier, DeletedDate nvarchar(10), SanadNote1 nvarchar(500), SanadNote2 nvarchar(500), SanadNote3 nvarchar(500), SanadTime nvarchar(5), IsMerge bit, Credit decimal(18,0), GAccID uniqueidentifier, GSubDetailID uniqueidentifier, Debit numeric(18,0), GPardakhtID uniqueidentifier, PardakhtDate nvarchar(10))
CREATE TABLE InvKalaType (InvKalaTypeID int, InvKalaTypeName nvarchar(100))
CREATE TABLE tblSubDetailGroup (SubDetailCode nvarchar(20), SubDetailName nvarchar(250), GSubDetailID uniqueidentifier, GDetailID uniqueidentifier, SubDetailID int IDENTITY(1,1), Description nvarchar(50), Status tinyint, GCompanyID uniqueidentifier, GCostKindID uniqueidentifier, GCode uniqueidentifier)
ALTER TABLE tblCoding ADD GParentID uniqueidentifier, AccLevel int
CREATE TABLE SaleRequestMaster (SaleRequestNo nvarchar(50), GSaleRequestMasterID uniqueidentifier, GBranchId uniqueidentifier, SaleRequestMasterID int IDENTITY(1,1), SaleRequestDate char(10), ForceVAT bit, ReceiptTypeCode tinyint, GInvId uniqueidentifier, SaleRequestStatusCode tinyint, TypeSaleCode tinyint, TransferLocationCode tinyint, AccYear int, Descriptions nvarchar(500), CreditDuration int, AtfNo nvarchar(10), GSubDetailID5 uniqueidentifier, IsPersonal bit, GSubDetailID4 uniqueidentifier, GCustomerID uniqueidentifier, TotalSumEfect tinyint, GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), GOkBy uniqueidentifier, OkDate nvarchar(10), UserId nvarchar(50), GCompanyID uniqueidentifier, SaleRequestTypeCode int, GCustVendorID uniqueidentifier, RequestNumber nvarchar(10), GOrderStockID uniqueidentifier, CreatedTime nvarchar(8), LastUpdatedTime nvarchar(8), OkTime nvarchar(8), GContractId uniqueidentifier, CenterProjectId1 uniqueidentifier, CenterProjectId2 uniqueidentifier, MasrafUnitId uniqueidentifier, GCurrencyTypeID uniqueidentifier, CurrencyRate decimal(20,6), EstelamDate nvarchar(10), EstelamNo nvarchar(20), RequestMan nvarchar(50), FaniExpireDate nvarchar(10), MaliExpireDate nvarchar(10), MohlatTahvilDate nvarchar(10), MainTahvilDate nvarchar(10), PenaltyPercent decimal(18,8), PenaltyPrice decimal(18,8), CancelBy uniqueidentifier, CancelDate nvarchar(10), GDistributorID uniqueidentifier, SaleRequestDescript1 nvarchar(500), SaleRequestDescript2 nvarchar(500), SaleRequestDescript3 nvarchar(500), SaleRequestDescript4 nvarchar(500), SaleRequestDescript5 nvarchar(500), TahvilDate nvarchar(10))
CREATE TABLE SanadKala (Varede decimal(20,8), Sadere decimal(20,8), GSanadKalaID uniqueidentifier, GKalaID uniqueidentifier, OperKind tinyint, GOperID uniqueidentifier, OperDate nvarchar(10), UnitPrice decimal(18,0), OtherCost decimal(20,6), FinancialYear int, OperNo nvarchar(20), RadyabiNo nvarchar(50), SefareshNo nvarchar(50), GCompanyID uniqueidentifier, GInvID uniqueidentifier, GOperKind uniqueidentifier, GKalaSecUnitID uniqueidentifier, SecUnitSadere decimal(20,8), SecUnitVarede decimal(20,8), IsAward bit, Descript nvarchar(300), TotalPrice decimal(18,0), DirectPaymentPrice decimal(18,0), OverHeadPrice decimal(18,0), SumKalaPrice decimal(18,0), SumOtherPrice decimal(25,0), SanadKalaID bigint IDENTITY(1,1), Amount decimal(20,8))
CREATE TABLE CreateType (CreateTypeCode tinyint IDENTITY(1,1), CreateTypeTitle nvarchar(50))
CREATE TABLE WeeklyScheduleMaster (WeeklyScheduleMasterId int IDENTITY(1,1), GWeeklyScheduleMasterId uniqueidentifier, ProgramCode nvarchar(12), ProgramTitle nvarchar(100))
CREATE TABLE WeeklyScheduleDetail (WeeklyScheduleDetailId int IDENTITY(1,1), GWeeklyScheduleDetailId uniqueidentifier, GWeeklyScheduleMasterId uniqueidentifier, DayWeek nvarchar(10), GWorkShiftId uniqueidentifier, FromDate datetime, ToDate datetime, FromHour nvarchar(5), ToHour nvarchar(5), TimeCount nvarchar(5))
CREATE TABLE WeeklyScheduleSubDetail (WeeklyScheduleSubDetailId int IDENTITY(1,1), GWeeklyScheduleSubDetailId uniqueidentifier, GWeeklyScheduleDetailId uniqueidentifier, GPauseId uniqueidentifier, FromHour nvarchar(5), ToHour nvarchar(5), TimeCount nvarchar(5))
CREATE TABLE PauseType (PauseTypeCode tinyint, PauseTypeTitle nvarchar(50))
CREATE TABLE Pause (PauseId int IDENTITY(1,1), GPauseId uniqueidentifier, PauseCode nvarchar(10), PauseTitle nvarchar(50), PauseTypeCode tinyint)
EXEC('CREATE VIEW View_KalaService AS SELECT * FROM tblKala')
EXEC('CREATE VIEW View_KalaServiceWithGroup AS SELECT * FROM tblKala')
CREATE TABLE ProductionOrderStatus (ProductionOrderStatusCode tinyint, ProductionOrderStatusName nvarchar(50))
CREATE TABLE SharingBase (SharingBaseCode tinyint, SharingBaseTitle nvarchar(50))
CREATE TABLE CenterBaseType (CenterBaseTypeCode tinyint, CenterBaseTypeTitle nvarchar(50))
CREATE TABLE OperationType (OperationTypeCode tinyint, OperationTypeName nvarchar(50))
CREATE TABLE Month (MonthCode tinyint, MonthName nvarchar(20))
EXEC('CREATE VIEW View_SanadKala AS SELECT S.*, S.OperKind AS OperKindCode, S.Varede * S.UnitPrice AS VaredePrice, S.Sadere * S.UnitPrice AS SaderePrice, S.Varede AS VaredeScale, S.Sadere AS SadereScale, N'''' AS OperName FROM dbo.SanadKala AS S')
CREATE TABLE WorkStationToPersons (WorkStationToPersonsId int IDENTITY(1,1), GWorkStationToPersonsId uniqueidentifier DEFAULT newid(), GWorkStationId uniqueidentifier, GPersonId uniqueidentifier)
EXEC('CREATE PROCEDURE usp_WorkStationToPersonsSelectAll (@GWorkStationId uniqueidentifier) AS SELECT P.*, E.empCode, E.empName, E.empFamily FROM WorkStationToPersons AS P LEFT OUTER JOIN tblEmploy AS E ON P.GPersonId = E.GempID WHERE P.GWorkStationId = @GWorkStationId')
CREATE TABLE FormPropertyTemplates (TemplateID uniqueidentifier, TemplateName nvarchar(150), GuCode uniqueidentifier, NameSpaceName nvarchar(50), FormName nvarchar(50), IsDefualt bit)
CREATE TABLE FormGridExProperties (GFormGridExPropertiesID uniqueidentifier, TemplateID uniqueidentifier, GuCode uniqueidentifier, NameSpaceName nvarchar(50), FormName nvarchar(50), GridExName nvarchar(100), ColumnName nvarchar(100), ColumnText nvarchar(200), ColumnWidth int, ColumnVisible bit, ColumnPosition int)
CREATE TABLE StoreWield (GStoreWieldID uniqueidentifier, GInvID uniqueidentifier, DateRegister datetime)
CREATE TABLE Serial (GSerialID uniqueidentifier, OperKind tinyint, GOperID uniqueidentifier, SerialNo nvarchar(100), GSecUnitID uniqueidentifier, SecUnitQuantity decimal(20,8), OperationDate nvarchar(10), Varede decimal(20,8), Sadere decimal(20,8), GKalaSerialId uniqueidentifier, GInvID uniqueidentifier, FinancialYear int, GKalaID uniqueidentifier)
CREATE TABLE KalaSerial (GKalaSerialID uniqueidentifier, GKalaID uniqueidentifier, OperKind tinyint, GOperID uniqueidentifier, SerialNo nvarchar(100), Quantity decimal(20,8), GSecUnitID uniqueidentifier, SecUnitQuantity decimal(20,8), SerialDate nvarchar(10), Description nvarchar(500), ExpDate nvarchar(10), WarrantyDate nvarchar(10), GCreatedBy uniqueidentifier, CreatedDate nvarchar(10))
CREATE TABLE TakmilDetail (OperKindCode int, MasterDetailKind int, GOperID uniqueidentifier, C0001 nvarchar(200), C0002 nvarchar(200), C0003 nvarchar(200), C0004 nvarchar(200), C0005 nvarchar(200), C0006 nvarchar(200), C0007 nvarchar(200), C0008 nvarchar(200), C0009 nvarchar(200), C0010 nvarchar(200), C0011 nvarchar(200), C0012 nvarchar(200), C0013 nvarchar(200), C0014 nvarchar(200), C0015 nvarchar(200), C0016 nvarchar(200), C0017 nvarchar(200), C0018 nvarchar(200), C0019 nvarchar(200), C0020 nvarchar(200), C0021 nvarchar(200), C0022 nvarchar(200), C0023 nvarchar(200), C0024 nvarchar(200), C0025 nvarchar(200), C0026 nvarchar(200))
CREATE TABLE Takmil (TakEng nvarchar(10), TakmilTitle nvarchar(100), TakOrder int)
CREATE TABLE MasrafUnit (MasrafUnitId uniqueidentifier, MasrafUnitCode nvarchar(50), MasrafUnitName nvarchar(200), GAccId uniqueidentifier, GSubDetailId uniqueidentifier, GSubDetailId5 uniqueidentifier, GSubDetailId6 uniqueidentifier)
CREATE TABLE ProjectInfo (GProjectInfoID uniqueidentifier, GSubDetailID uniqueidentifier)
EXEC('CREATE VIEW View_CenterProjects AS SELECT 1 AS Kind, dbo.tblCenterBase.GcbID AS gID, dbo.tblCenterBase.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName FROM dbo.tblCenterBase INNER JOIN dbo.tblSubDetailGroup ON dbo.tblCenterBase.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID UNION ALL SELECT 2 AS Kind, dbo.ProjectInfo.GProjectInfoID AS gID, dbo.ProjectInfo.GSubDetailID, dbo.tblSubDetailGroup.SubDetailCode, dbo.tblSubDetailGroup.SubDetailName FROM dbo.ProjectInfo INNER JOIN dbo.tblSubDetailGroup ON dbo.ProjectInfo.GSubDetailID = dbo.tblSubDetailGroup.GSubDetailID')
EXEC('CREATE VIEW View_SaleRequestMaster AS SELECT Sr.*, C.CustNo, C.CustName FROM dbo.SaleRequestMaster AS Sr LEFT OUTER JOIN dbo.tblCustomer AS C ON Sr.GCustomerID = C.GCustomerID')
EXEC('CREATE FUNCTION [dbo].[DateMDToSHD2](
@Date	datetime
)
Returns nVarChar(20)
AS Begin
Declare @SHD	nChar(10)
Select	@SHD	= (cast(year(@Date) AS varchar) + ''/'' +  cast(month(@Date) AS varchar) + ''/'' +   cast(day(@Date) AS varchar))
Declare	@Year 		int,
@Mon 		int,
@Day 		int,
@MiladiDay 	int,
@M_SH_DayDiff 	int,
@Div400 	int,
@Div100 	int,
@Div4 		int,
@KabCount 	int,
@NormalCount 	int,
@YearDayCount 	int,
@MonDayCount 	int,
@IsLeap 	int,
@Value 		int,
@Div33 		int,
@Mod33 		int,
@Mod4 		int,
@Div1 		int,
@Mod1 		int,
@FinallYear	varchar(4),
@FinallMon	varchar(2),
@FinallDay	varchar(2)
Select	@M_SH_DayDiff 	= 226894, -- Days difference between SHamsi and Milladi Calender
@SHD		= Replace(@SHD , ''-'' , ''/''),
@Year		= Cast( SubString(@SHD , 1 , CharIndex (''/'' ,@SHD)-1) AS Int),
@SHD		= SubString(@SHD , CharIndex (''/'' , @SHD) + 1, Len(@SHD) ),
@Mon		= Cast(SubString(@SHD , 1 , CharIndex (''/'' , @SHD) - 1) AS Int),
@SHD		= SubString(@SHD, CharIndex ( ''/'' , @SHD) + 1, Len(@SHD)),
@Day 		= Cast(@SHD AS Int),
@Div400		= (@Year - 1) /400,
@Div100		= (@Year - 1) /100,
@Div4		= (@Year - 1) / 4,
@KabCount	= @Div4 - @Div100 + @Div400,
@NormalCount	= @Year - @KabCount - 1,
@YearDayCount	= @KabCount * 366 + @NormalCount * 365,
@IsLeap		= Case
When (@Year % 4 = 0) And ((@Year % 100 <> 0) Or (@Year % 400 = 0))	Then	1
Else																	0
End,
@MonDayCount 	= Case
When @Mon = 1 	Then 0
When @Mon = 2 	Then 31
When @Mon = 3 	Then 28 + 31
When @Mon = 4 	Then 28 + 2 * 31
When @Mon = 5 	Then 28 + 2 * 31 + 30
When @Mon = 6 	Then 28 + 3 * 31 + 30
When @Mon = 7 	Then 28 + 3 * 31 + 2 * 30
When @Mon = 8 	Then 28 + 4 * 31 + 2 * 30
When @Mon = 9 	Then 28 + 5 * 31 + 2 * 30
When @Mon = 10 	Then 28 + 5 * 31 + 3 * 30
When @Mon = 11 	Then 28 + 6 * 31 + 3 * 30
When @Mon = 12 	Then 28 + 6 * 31 + 4 * 30
End,
@MonDayCount	= Case
When @IsLeap = 1 And @Mon > 2	Then 	@MonDayCount + 1
Else																	@MonDayCount
End,
@MiladiDay	= @YearDayCount + @MonDayCount + @Day,
@Value 		= @MiladiDay - @M_SH_DayDiff,
@Div33		= (@Value - 1) / (8 * 366 + 25 * 365),
@Mod33		= (@Value - 1) % (8 * 366 + 25 * 365)
If @Mod33 < 5 * 1461 + 365
Select	@Div4	= @Mod33 / 1461,
@Mod4	= @Mod33 % 1461,
@Div1	= 0
Else
Select 	@Div4	= (@Mod33 - 5 * 1461 - 365) / 1461  + 5,
@Mod4	= (@Mod33 - 5 * 1461 - 365) % 1461,
@Div1	= 1
If @Mod4 >= 366
Select 	@Div1	= @Div1 +(@Mod4 - 366)/365 + 1,
@Mod1	= (@Mod4 - 366) % 365
Else
Select 	@Mod1	= @Mod4
If @Mod1<(6*31)
Select	@Mon	= @Mod1 / 31 + 1,
@Day	= (@Mod1 % 31) + 1
Else
Select 	@Mon	= (@Mod1 -6 * 31) / 30 + 6 + 1,
@Day	= (@Mod1 -6 * 31) % 30 + 1
Select	@Year		= @Div33 * 33 + @Div4 * 4 + @Div1 + 1,
@FinallYear	= Cast(@Year AS varchar(4)),
@FinallMon 	= Replicate(''0'' , 2 - Len(@Mon)) + Cast(@Mon AS varchar),
@FinallDay 	= Replicate(''0'' , 2 - Len(@Day)) + Cast(@Day AS varchar)
Return  (@FinallYear +''/''+ @FinallMon +''/''+ @FinallDay)
End')
EXEC('CREATE PROCEDURE usp_WeeklyScheduleDetailSelectByWeeklyScheduleMasterId (@GWeeklyScheduleMasterId uniqueidentifier) AS SELECT D.*, S.WorkShiftTitle FROM WeeklyScheduleDetail AS D LEFT OUTER JOIN WorkShift AS S ON D.GWorkShiftId = S.GWorkShiftId WHERE D.GWeeklyScheduleMasterId = @GWeeklyScheduleMasterId')
EXEC('CREATE PROCEDURE usp_WeeklyScheduleSubDetailSelectByWeeklyScheduleDetailId (@GWeeklyScheduleDetailId uniqueidentifier) AS SELECT D.*, P.PauseCode, P.PauseTitle FROM WeeklyScheduleSubDetail AS D LEFT OUTER JOIN Pause AS P ON D.GPauseId = P.GPauseId WHERE D.GWeeklyScheduleDetailId = @GWeeklyScheduleDetailId')
EXEC('CREATE PROCEDURE usp_PauseSelectAll AS SELECT P.*, T.PauseTypeTitle FROM Pause AS P LEFT OUTER JOIN PauseType AS T ON P.PauseTypeCode = T.PauseTypeCode')
EXEC('CREATE PROCEDURE usp_MachineSelectAll AS SELECT M.*, K.KalaNo, K.KalaName, K.vahed1 FROM Machine AS M LEFT OUTER JOIN tblKala AS K ON M.GKalaId = K.GKalaID')
-- 001 production (cont.): the price of a service (the goods-from-contractor screen takes it as the line's unit price).
ALTER TABLE ServiceInfo ADD Price decimal(18, 0)
-- 008 customer: what the CRM customer screen (FormCustomerCrm) stores with each customer (dbo.tblCustomer, whose further
-- columns are added in the stand-in's seed after the seed creates it): the detail groups whose sub-details the customers
-- are, the provinces and cities, groups, further addresses, credits, contacts, map
-- places, subscription kinds and the CRM lookups they name (lead source, campaign, route, area).
CREATE TABLE tblDetailGroup (GDetailID uniqueidentifier NOT NULL PRIMARY KEY, DetailName nvarchar(100), GroupType int, MinSubDetailCode nvarchar(20), MaxSubDetailCode nvarchar(20), Description nvarchar(500), GroupTypeCode int, GCompanyID uniqueidentifier, GCode uniqueidentifier)
CREATE TABLE Province (GProvinceID uniqueidentifier NOT NULL PRIMARY KEY, ProvinceName nvarchar(50), ProvinceNameLatin nvarchar(50), ProvinceCode nvarchar(10))
CREATE TABLE Cities (GCitiesID uniqueidentifier NOT NULL PRIMARY KEY, GProvinceID uniqueidentifier, CityNameFarsi nvarchar(50), CityNameLatin nvarchar(50), CityTelCode nvarchar(10), CitiesCode nvarchar(10))
CREATE TABLE CustomerGroup (GCustomerGroupID uniqueidentifier NOT NULL PRIMARY KEY, GroupName nvarchar(100))
CREATE TABLE Customer2Group (GCustomerID uniqueidentifier NOT NULL, GCustomerGroupID uniqueidentifier NOT NULL)
CREATE TABLE CustomerAddress (GCustomerID uniqueidentifier NOT NULL PRIMARY KEY, Address1 nvarchar(500), Address2 nvarchar(500), Address3 nvarchar(500), Address4 nvarchar(500))
CREATE TABLE CustomerCredit (GCustomerCreditID uniqueidentifier NOT NULL PRIMARY KEY, GCustomerID uniqueidentifier NOT NULL, CashCredit decimal(18, 0), ChkdCredit decimal(18, 0), CreditDate datetime, ShamsiCreditDate nvarchar(10), CreditDesc nvarchar(500), CreatedBy uniqueidentifier, CreatedDate datetime, ShamsiCreatedDate nvarchar(10))
CREATE TABLE Contacts (GContactsID uniqueidentifier NOT NULL PRIMARY KEY, GCustomerID uniqueidentifier NOT NULL, ContactCode nvarchar(20), ContactName nvarchar(100), Semat nvarchar(100), Phone nvarchar(50), Mobile nvarchar(50), FaxNo nvarchar(50), Email nvarchar(100), PostCode nvarchar(50), Address nvarchar(500), GProvinceID uniqueidentifier, GCityID uniqueidentifier, GKalaGroupID uniqueidentifier, Status bit)
CREATE TABLE CustomerToMap (GCustomerToMapID uniqueidentifier NOT NULL PRIMARY KEY, GCustomerID uniqueidentifier NOT NULL, Lat nvarchar(50), Lng nvarchar(50))
CREATE TABLE EshterakType (GEshterakTypeId uniqueidentifier NOT NULL PRIMARY KEY, EshterakTypeName nvarchar(100))
CREATE TABLE KnowMode (KnowModeID int IDENTITY(1,1), GKnowModeID uniqueidentifier NOT NULL PRIMARY KEY, KnowModeTitle nvarchar(100), Description nvarchar(500))
CREATE TABLE AreaGeography (AreaGeographyID int IDENTITY(1,1), GAreaGeographyID uniqueidentifier NOT NULL PRIMARY KEY, GAreaGeographyParentID uniqueidentifier, Code nvarchar(20), Name nvarchar(100))
CREATE TABLE Route (RouteID int IDENTITY(1,1), GRouteID uniqueidentifier NOT NULL PRIMARY KEY, GAreaGeographyID uniqueidentifier, Code nvarchar(20), Title nvarchar(100))
-- 008 service order: the service orders (FormCRMDoServiceMain / Quick) with their lines, document elements and line
-- elements (008's FixTables add GCRMReceptionDetailID, already here, and alter the list procedures); the sale elements and
-- their periods per branch (additions and deductions, BuyAndSale.Data.SaleElementDAL), the price statements
-- (StatementPriceDAL), the operator columns PersonToOperatorDAL reads, the operators view (as 008's FixTables alter it) and
-- the list procedures whose columns the DAL reads (the inserts and deletes follow in the section "008 CRM receptions, ...").
CREATE TABLE CRMDoService (CRMDoServiceID int IDENTITY(1, 1), GCRMDoServiceID uniqueidentifier DEFAULT (newid()), CRMDoServiceNo nvarchar(50), CRMDoServiceDate nvarchar(10), GCRMReceptionDetailID uniqueidentifier, GBranchID uniqueidentifier, GCustomerID uniqueidentifier, CRMDoServiceStatusCode tinyint, CRMDoServiceDesc nvarchar(150), GOperatorID uniqueidentifier, GCRMFactorServiceID uniqueidentifier, AccYear int, GCompanyID uniqueidentifier, GCreatedBy uniqueidentifier, CreatedDate nvarchar(10), GLastUpdatedBy uniqueidentifier, LastUpdatedDate nvarchar(10), GOkBy uniqueidentifier, OkDate nvarchar(10), CRMDoServiceDescript1 nvarchar(1000), CRMDoServiceDescript2 nvarchar(1000), CRMDoServiceDescript3 nvarchar(1000), CRMDoServiceDescript4 nvarchar(1000), CRMDoServiceDescript5 nvarchar(1000))
CREATE TABLE CRMDoServiceDetail (CRMDoServiceDetailID int IDENTITY(1, 1), GCRMDoServiceDetailID uniqueidentifier DEFAULT (newid()), GCRMDoServiceID uniqueidentifier, GInvID uniqueidentifier, GServiceID uniqueidentifier, Quantity decimal(18, 3), UnitPrice decimal(18, 2), GKalaSecUnitID uniqueidentifier, SecUnitQuantity decimal(18, 3), SecUnitPrice decimal(18, 2), OtherCost decimal(18, 2), Discount decimal(18, 2), OtherCost_Koli decimal(18, 2), Discount_Koli decimal(18, 2), GCompanyID uniqueidentifier, SefareshNo nvarchar(50), RadyabiNo nvarchar(50), Descript nvarchar(500))
CREATE TABLE CRMDoServiceElement (CRMDoServiceElementID int IDENTITY(1, 1), GCRMDoServiceElementID uniqueidentifier DEFAULT (newid()), GCRMDoServiceID uniqueidentifier, GSaleElementID uniqueidentifier, ElementPercent decimal(18, 2), ElementPrice decimal(18, 2), GCompanyID uniqueidentifier)
CREATE TABLE CRMDoServiceDetailElement (CRMDoServiceDetailElementID int IDENTITY(1, 1), GCRMDoServiceDetailElementID uniqueidentifier DEFAULT (newid()), GCRMDoServiceDetailID uniqueidentifier, GCRMDoServiceID uniqueidentifier, GElementID uniqueidentifier, CalcKindCode tinyint, ElementPercent decimal(18, 2), ElementPrice decimal(18, 2), GCompanyID uniqueidentifier)
CREATE TABLE SaleElement (SaleElementsID int IDENTITY(1, 1), GSaleElementsID uniqueidentifier DEFAULT (newid()), ElementName nvarchar(50), CalcPreority int, PrintPreority int, ElementKindCode tinyint, CalcKindCode tinyint, OperativeCode tinyint, Active bit, ShowInHesabDocument tinyint, GAccID uniqueidentifier, GSubDetailID4 uniqueidentifier, GSubDetailID5 uniqueidentifier, GSubDetailID6 uniqueidentifier, GCompanyID uniqueidentifier)
CREATE TABLE SaleElementPeriod (SaleElementPeriodID int IDENTITY(1, 1), GSaleElementPeriodID uniqueidentifier DEFAULT (newid()), GSaleElementsID uniqueidentifier, GBranchID uniqueidentifier, FromDate nvarchar(10), ToDate nvarchar(10), ElementValue decimal(18, 2), FromPrice decimal(18, 0), ToPrice decimal(18, 0), GCompanyID uniqueidentifier)
CREATE TABLE StatementPriceMain (StatementPriceMainID int IDENTITY(1, 1), GStatementPriceMainID uniqueidentifier DEFAULT (newid()), StatementPriceNo nvarchar(50), StartDate nvarchar(10), StatementPriceDesc nvarchar(200))
CREATE TABLE StatementPrice (StatementPriceID int IDENTITY(1, 1), GStatementPriceID uniqueidentifier DEFAULT (newid()), GStatementPriceMainID uniqueidentifier, GKalaID uniqueidentifier, GCustomerGroupID uniqueidentifier, Price decimal(18, 0), PriceArz decimal(18, 2))
ALTER TABLE PersonToOperator ADD PersonToOperatorID int, GSubDetailID uniqueidentifier
EXEC('CREATE VIEW View_Operators AS
SELECT ''پرسنل'' AS OperatorTypeName, dbo.tblEmploy.empCode AS OperatorCode, dbo.tblEmploy.empName + '' '' + dbo.tblEmploy.empFamily AS OperatorName, empTel AS Mobile, '''' AS Fax, '''' AS Phone, empAddress AS [Address], dbo.tblEmploy.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblEmploy.GCompanyID
FROM dbo.PersonToOperator INNER JOIN dbo.tblEmploy ON dbo.PersonToOperator.GOperatorID = dbo.tblEmploy.GempID WHERE (dbo.PersonToOperator.PersonToOperatorType = 1)
UNION ALL
SELECT ''مشتری'' AS OperatorTypeName, dbo.tblCustomer.CustNo AS OperatorCode, dbo.tblCustomer.CustName AS OperatorName, Mobile, FaxNo, Phone, [Address], dbo.tblCustomer.GSubDetailID, dbo.PersonToOperator.GOperatorID, tblCustomer.GCompanyID
FROM dbo.PersonToOperator INNER JOIN dbo.tblCustomer ON dbo.PersonToOperator.GOperatorID = dbo.tblCustomer.GCustomerID WHERE (dbo.PersonToOperator.PersonToOperatorType = 2)
UNION ALL
SELECT ''تنخواه دار'' AS OperatorTypeName, CAST(dbo.Tankhah.TankhahId AS nvarchar(20)) AS OperatorCode, dbo.Tankhah.TankhahName AS OperatorName, '''' AS Mobile, '''' AS Fax, '''' AS Phone, '''' AS [Address], dbo.Tankhah.GTafzilID, dbo.PersonToOperator.GOperatorID, Tankhah.GCompanyID
FROM dbo.PersonToOperator INNER JOIN dbo.Tankhah ON dbo.PersonToOperator.GOperatorID = dbo.Tankhah.GTankhahID WHERE (dbo.PersonToOperator.PersonToOperatorType = 3)')
EXEC('CREATE PROCEDURE usp_CRMDoServiceSelectAll @AccYear int, @GCRMReceptionID uniqueidentifier AS
SELECT D.*, R.CRMReceptionNo, RD.GKalaID, RD.SerialNo, K.KalaNo, K.KalaName, K.vahed1, B.BranchCode, B.BranchName, C.CustNo, C.CustName, Opr.OperatorName,
    U.uName AS CreatedByName, U1.uName AS LastUpdatedByName, U2.uName AS OkByName
FROM dbo.CRMDoService AS D LEFT OUTER JOIN dbo.CRMReceptionDetail AS RD ON D.GCRMReceptionDetailID = RD.GCRMReceptionDetailID
    LEFT OUTER JOIN dbo.CRMReception AS R ON RD.GCRMReceptionID = R.GCRMReceptionID LEFT OUTER JOIN dbo.Branches AS B ON D.GBranchID = B.GBranchId
    LEFT OUTER JOIN dbo.View_Operators AS Opr ON D.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN dbo.tblKala AS K ON RD.GKalaID = K.GKalaID
    LEFT OUTER JOIN dbo.tblCustomer AS C ON D.GCustomerID = C.GCustomerID LEFT OUTER JOIN dbo.TUA_User AS U ON D.GCreatedBy = U.GuCode
    LEFT OUTER JOIN dbo.TUA_User AS U1 ON D.GLastUpdatedBy = U1.GuCode LEFT OUTER JOIN dbo.TUA_User AS U2 ON D.GOkBy = U2.GuCode
WHERE D.AccYear = @AccYear AND (R.GCRMReceptionID = @GCRMReceptionID OR @GCRMReceptionID IS NULL)')
EXEC('CREATE PROCEDURE usp_CRMDoServiceSelect @GCRMDoServiceID uniqueidentifier AS
SELECT D.*, R.CRMReceptionNo, RD.GKalaID, RD.SerialNo, K.KalaNo, K.KalaName, K.vahed1, B.BranchCode, B.BranchName, C.CustNo, C.CustName, Opr.OperatorName,
    U.uName AS CreatedByName, U1.uName AS LastUpdatedByName, U2.uName AS OkByName
FROM dbo.CRMDoService AS D LEFT OUTER JOIN dbo.CRMReceptionDetail AS RD ON D.GCRMReceptionDetailID = RD.GCRMReceptionDetailID
    LEFT OUTER JOIN dbo.CRMReception AS R ON RD.GCRMReceptionID = R.GCRMReceptionID LEFT OUTER JOIN dbo.Branches AS B ON D.GBranchID = B.GBranchId
    LEFT OUTER JOIN dbo.View_Operators AS Opr ON D.GOperatorID = Opr.GOperatorID LEFT OUTER JOIN dbo.tblKala AS K ON RD.GKalaID = K.GKalaID
    LEFT OUTER JOIN dbo.tblCustomer AS C ON D.GCustomerID = C.GCustomerID LEFT OUTER JOIN dbo.TUA_User AS U ON D.GCreatedBy = U.GuCode
    LEFT OUTER JOIN dbo.TUA_User AS U1 ON D.GLastUpdatedBy = U1.GuCode LEFT OUTER JOIN dbo.TUA_User AS U2 ON D.GOkBy = U2.GuCode
WHERE D.GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailSelectByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS
SELECT D.*, I.InvName, K.KalaNo, K.KalaName, K.vahed1 AS Vahed1, CASE WHEN K.GKalaID IS NULL THEN 0 ELSE 1 END AS GroupId, SU.SecUnitName FROM dbo.CRMDoServiceDetail AS D LEFT OUTER JOIN dbo.tblInv AS I ON D.GInvID = I.GInvID
    LEFT OUTER JOIN dbo.tblKala AS K ON D.GServiceID = K.GKalaID LEFT OUTER JOIN dbo.tblSecondaryUnits AS SU ON D.GKalaSecUnitID = SU.GSecUnitID
WHERE D.GCRMDoServiceID = @GCRMDoServiceID ORDER BY D.CRMDoServiceDetailID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceElementSelectByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS
SELECT E.*, SE.ElementName, SE.CalcKindCode, SE.CalcPreority, SE.ElementKindCode FROM dbo.CRMDoServiceElement AS E INNER JOIN dbo.SaleElement AS SE ON E.GSaleElementID = SE.GSaleElementsID
WHERE E.GCRMDoServiceID = @GCRMDoServiceID ORDER BY SE.CalcPreority')
-- 008 customer: the competitors at the customers, as 004's FixTables creates them (no program runs that update at start).
CREATE TABLE CustomertCompetitor (GCCID uniqueidentifier NOT NULL PRIMARY KEY, GCustomerID uniqueidentifier NOT NULL, CompanyName nvarchar(200) NOT NULL, CompTel nvarchar(50) NOT NULL, CompStaf nvarchar(100) NOT NULL, CompPartsType nvarchar(100) NOT NULL, CompBuyPrice decimal(18, 0) NOT NULL, CompDesc nvarchar(500))
-- 008 CRM (cont.): the goods of the goods-and-services view carry their group kind (GroupID 1 for every good of tblKala, as
-- 004's FixTables define the view) and their goods group's code and name, which 008's service-invoice lines read.
CREATE TABLE KalaGroup (GGroupID uniqueidentifier, GroupCode nvarchar(50), GroupName nvarchar(100), ParentGroupID int, GroupKind tinyint, GCompanyID uniqueidentifier, GParentGroupID uniqueidentifier)
ALTER TABLE tblKala ADD GGroupID uniqueidentifier
EXEC('ALTER VIEW View_KalaService AS SELECT 1 AS GroupID, KG.GroupCode, KG.GroupName, Kl.* FROM dbo.tblKala AS Kl LEFT OUTER JOIN dbo.KalaGroup AS KG ON Kl.GGroupID = KG.GGroupID')
-- The sub-detail columns dbo.SubDetailGroup reads (the customer list of the CRM pickers).
ALTER TABLE tblSubDetailGroup ADD DetailId int, CostKindID int
-- 002 transfer: the service groups that its "kala and services" transfer copies from one year catalog to the next (with
-- each group's accounts and sub-details per document row), as 004's FixTables create them (no program runs that update at
-- start); the transfer's other tables take their columns above.
CREATE TABLE ServiceGroup (SGroupName nvarchar(50), SGroupCode nvarchar(50), SGroupID uniqueidentifier, GCompanyID uniqueidentifier, GParentGroupID uniqueidentifier, RecivableAccID uniqueidentifier, RecivableTafzil4Kind int, RecivableTafzilID4 uniqueidentifier, RecivableTafzil5Kind int, RecivableTafzilID5 uniqueidentifier, RecivableTafzil6Kind int, RecivableTafzilID6 uniqueidentifier, ForoshAccID uniqueidentifier, ForoshTafzil4Kind int, ForoshTafzilID4 uniqueidentifier, ForoshTafzil5Kind int, ForoshTafzilID5 uniqueidentifier, ForoshTafzil6Kind int, ForoshTafzilID6 uniqueidentifier, DiscountAccID uniqueidentifier, DiscountTafzil4Kind int, DiscountTafzilID4 uniqueidentifier, DiscountTafzil5Kind int, DiscountTafzilID5 uniqueidentifier, DiscountTafzil6Kind int, DiscountTafzilID6 uniqueidentifier, EzafatAccID uniqueidentifier, EzafatTafzil4Kind int, EzafatTafzilID4 uniqueidentifier, EzafatTafzil5Kind int, EzafatTafzilID5 uniqueidentifier, EzafatTafzil6Kind int, EzafatTafzilID6 uniqueidentifier, TaxAccID uniqueidentifier, TaxTafzil4Kind int, TaxTafzilID4 uniqueidentifier, TaxTafzil5Kind int, TaxTafzilID5 uniqueidentifier, TaxTafzil6Kind int, TaxTafzilID6 uniqueidentifier, VatAccID uniqueidentifier, VatTafzil4Kind int, VatTafzilID4 uniqueidentifier, VatTafzil5Kind int, VatTafzilID5 uniqueidentifier, VatTafzil6Kind int, VatTafzilID6 uniqueidentifier, BForoshAccID uniqueidentifier, BForoshTafzil4Kind int, BForoshTafzilID4 uniqueidentifier, BForoshTafzil5Kind int, BForoshTafzilID5 uniqueidentifier, BForoshTafzil6Kind int, BForoshTafzilID6 uniqueidentifier, BTAccID uniqueidentifier, BTTafzil4Kind int, BTTafzilID4 uniqueidentifier, BTTafzil5Kind int, BTTafzilID5 uniqueidentifier, BTTafzil6Kind int, BTTafzilID6 uniqueidentifier)
-- 008 CRM price lists, campaigns, requests, customers, campaign responses and the RFM score: the procedures that 010's DAL
-- calls for these jobs of the CRM main window and that no FixTables step of 008 creates, with the parameters the DAL sends
-- (an insert returns the new key as its one column; a list returns the table's rows); the communication reasons that the
-- later View_CRMActivity joins (004's text of the CRMActivity step, which the CRM program runs at start) and the customer's
-- activities that the customer card lists (that step only alters the procedure); and the Shamsi ('yyyy/mm/dd') to Gregorian
-- date function that usp_RFMCustomerScore (008's FixTables) calls: days of the 33-year leap cycle from 1403/01/01 (2024-03-20).
EXEC('CREATE PROCEDURE usp_CRMPriceListInsert @Code nvarchar(100), @Name nvarchar(100), @Description nvarchar(500) AS
DECLARE @GCRMPriceListID uniqueidentifier
SET @GCRMPriceListID = NEWID()
INSERT INTO CRMPriceList (GCRMPriceListID, Code, Name, Description) VALUES (@GCRMPriceListID, @Code, @Name, @Description)
SELECT @GCRMPriceListID AS GCRMPriceListID')
EXEC('CREATE PROCEDURE usp_CRMPriceListSelectAll AS SELECT * FROM CRMPriceList')
EXEC('CREATE PROCEDURE usp_CRMPriceListDetailInsert @GCRMPriceListID uniqueidentifier, @GKalaID uniqueidentifier, @Price decimal(18, 2), @Description nvarchar(500) AS
DECLARE @GCRMPriceListDetailID uniqueidentifier
SET @GCRMPriceListDetailID = NEWID()
INSERT INTO CRMPriceListDetail (GCRMPriceListDetailID, GCRMPriceListID, GKalaID, Price, Description) VALUES (@GCRMPriceListDetailID, @GCRMPriceListID, @GKalaID, @Price, @Description)
SELECT @GCRMPriceListDetailID AS GCRMPriceListDetailID')
EXEC('CREATE PROCEDURE usp_CampainInsert @Name nvarchar(100), @GCampainTypeID uniqueidentifier, @GCRMPriceListID uniqueidentifier, @status int, @AnswerCount int,
    @Suggest nvarchar(500), @AlmostStartTime nvarchar(10), @AlmostFinishTime nvarchar(10), @RealStartTime nvarchar(10), @RealFinishTime nvarchar(10),
    @Description nvarchar(500), @CostPishBini decimal(18, 2), @Budje decimal(18, 2) AS
DECLARE @GCampainID uniqueidentifier
SET @GCampainID = NEWID()
INSERT INTO Campain (GCampainID, Name, GCampainTypeID, GCRMPriceListID, status, AnswerCount, Suggest, AlmostStartTime, AlmostFinishTime, RealStartTime, RealFinishTime, Description, CostPishBini, Budje)
VALUES (@GCampainID, @Name, @GCampainTypeID, @GCRMPriceListID, @status, @AnswerCount, @Suggest, @AlmostStartTime, @AlmostFinishTime, @RealStartTime, @RealFinishTime, @Description, @CostPishBini, @Budje)
SELECT @GCampainID AS GCampainID')
EXEC('CREATE PROCEDURE usp_CampainTypeSelectAll AS SELECT * FROM CampainType')
EXEC('CREATE PROCEDURE usp_ResponseTypeSelectAll AS SELECT * FROM ResponseType')
EXEC('CREATE PROCEDURE usp_CRMActivityKindSelectAll AS SELECT * FROM CRMActivityKind')
EXEC('CREATE PROCEDURE usp_CrmRequestInsert @CrmRequestNo nvarchar(100), @RequestDate datetime, @AtfNo nvarchar(100), @DeclarationType tinyint, @GDeclarationTypeID uniqueidentifier,
    @DeclarationWay tinyint, @StartTime nvarchar(10), @EndTime nvarchar(10) AS
DECLARE @GCrmRequestID uniqueidentifier
SET @GCrmRequestID = NEWID()
INSERT INTO CrmRequest (GCrmRequestID, CrmRequestNo, RequestDate, AtfNo, DeclarationType, GDeclarationTypeID, DeclarationWay, StartTime, EndTime)
VALUES (@GCrmRequestID, @CrmRequestNo, @RequestDate, @AtfNo, @DeclarationType, @GDeclarationTypeID, @DeclarationWay, @StartTime, @EndTime)
SELECT @GCrmRequestID AS GCrmRequestID')
EXEC('CREATE PROCEDURE usp_CrmRequestDetailInsert @GCrmRequestID uniqueidentifier, @CrmRequestDetailNo nvarchar(100), @GKalaID uniqueidentifier, @GCrmRequestTypeID uniqueidentifier,
    @Description nvarchar(500), @RespondDate datetime, @Forcible bit AS
DECLARE @GCrmRequestDetailID uniqueidentifier
SET @GCrmRequestDetailID = NEWID()
INSERT INTO CrmRequestDetail (GCrmRequestDetailID, GCrmRequestID, CrmRequestDetailNo, GKalaID, GCrmRequestTypeID, Description, RespondDate, Forcible)
VALUES (@GCrmRequestDetailID, @GCrmRequestID, @CrmRequestDetailNo, @GKalaID, @GCrmRequestTypeID, @Description, @RespondDate, @Forcible)
SELECT @GCrmRequestDetailID AS GCrmRequestDetailID')
EXEC('CREATE PROCEDURE usp_CrmRequestTypeSelectAll AS SELECT * FROM CrmRequestType')
EXEC('CREATE PROCEDURE usp_tblCustomerInsert @CustNo nvarchar(20), @CustName nvarchar(100), @Address nvarchar(250), @Phone nvarchar(50), @Mobile nvarchar(50), @FaxNo nvarchar(50),
    @GSubDetailID uniqueidentifier, @Status char(1), @SaleStatus tinyint, @EshterakNo nvarchar(20), @Credit decimal(18, 0), @Debit decimal(18, 0), @CompanyName nvarchar(100),
    @EconomNo nvarchar(50), @RegistNo nvarchar(50), @PostCode nvarchar(50), @GProvinceID uniqueidentifier, @GCityID uniqueidentifier, @Email nvarchar(100), @WebSite nvarchar(100),
    @CustDesc nvarchar(500), @CityTelCode nvarchar(10), @CreditChkd decimal(18, 0), @Semat nvarchar(100), @UserCount int, @CallStatus tinyint, @Ranking tinyint,
    @CallWithEmailSend bit, @CallWithTel bit, @CallWithFax bit, @CallWithLetter bit, @GCrmIndustryID uniqueidentifier, @CustTypeCode tinyint, @CreatedBy nvarchar(100),
    @CreatedDate nvarchar(10), @LastUpdatedBy nvarchar(100), @LastUpdatedDate nvarchar(10), @GKnowModeID uniqueidentifier, @GCampainID uniqueidentifier, @uID nvarchar(10),
    @GRouteID uniqueidentifier, @GAreaGeoghrafiID uniqueidentifier AS
DECLARE @GCustomerID uniqueidentifier
SET @GCustomerID = NEWID()
INSERT INTO tblCustomer (GCustomerID, CustNo, CustName, Address, Phone, Mobile, FaxNo, GSubDetailID, Status, SaleStatus, EshterakNo, Credit, Debit, CompanyName, EconomNo, RegistNo,
    PostCode, GProvinceID, GCityID, Email, WebSite, CustDesc, CityTelCode, CreditChkd, Semat, UserCount, CallStatus, Ranking, CallWithEmailSend, CallWithTel, CallWithFax,
    CallWithLetter, GCrmIndustryID, CustTypeCode, CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, GKnowModeID, GCampainID, uID, GRouteID, GAreaGeoghrafiID)
VALUES (@GCustomerID, @CustNo, @CustName, @Address, @Phone, @Mobile, @FaxNo, @GSubDetailID, @Status, @SaleStatus, @EshterakNo, @Credit, @Debit, @CompanyName, @EconomNo, @RegistNo,
    @PostCode, @GProvinceID, @GCityID, @Email, @WebSite, @CustDesc, @CityTelCode, @CreditChkd, @Semat, @UserCount, @CallStatus, @Ranking, @CallWithEmailSend, @CallWithTel, @CallWithFax,
    @CallWithLetter, @GCrmIndustryID, @CustTypeCode, @CreatedBy, @CreatedDate, @LastUpdatedBy, @LastUpdatedDate, @GKnowModeID, @GCampainID, @uID, @GRouteID, @GAreaGeoghrafiID)
SELECT @GCustomerID AS GCustomerID')
CREATE TABLE CommunicationReason (CommunicationReasonId int IDENTITY(1, 1), CommunicationReasonTitle nvarchar(100), IsPermanent bit DEFAULT 0)
EXEC('CREATE FUNCTION dbo.DateSHDTOMD (@Date nvarchar(10)) RETURNS datetime AS
BEGIN
DECLARE @Year int, @Month int, @Day int
SELECT @Year = CAST(LEFT(@Date, 4) AS int) + 1595, @Month = CAST(SUBSTRING(@Date, 6, 2) AS int), @Day = CAST(RIGHT(@Date, 2) AS int)
RETURN DATEADD(day, 365 * @Year + (@Year / 33) * 8 + ((@Year % 33) + 3) / 4 + @Day + CASE WHEN @Month < 7 THEN (@Month - 1) * 31 ELSE (@Month - 7) * 30 + 186 END - 1049629, 0)
END')
-- 008 CRM receptions, service orders and service invoices: the insert, update and delete procedures their BLL and DAL call
-- (each with the parameters the DAL sends; the inserts give the new key as their one result), the line-element lists
-- and the pickers of the reception screen (statuses, defects). 008's FixTables alter the reception-line, service-order
-- and service-invoice-line inserts at start; they are created here so that those ALTERs find them. The serials of an
-- operation are deleted as 004's FixTables text does (the service invoice's delete and 001's screens call it).
EXEC('CREATE PROCEDURE usp_CRMReceptionInsert @CRMReceptionNo nvarchar(100), @CRMReceptionDate nvarchar(10), @CRMReceptionAtf nvarchar(100), @FinancialYear int,
    @GCustomerID uniqueidentifier, @CustomerName nvarchar(100), @CustomerPhone nvarchar(100), @CustomerMobile nvarchar(100), @CustomerAddress nvarchar(100),
    @InstallationRequest bit, @GCRMReceptionStatusID uniqueidentifier, @CRMReceptionDesc nvarchar(500), @ExitDate nvarchar(10), @CreatedBy uniqueidentifier,
    @LastUpdatedBy uniqueidentifier, @CreatedDate nvarchar(10), @LastUpdatedDate nvarchar(10) AS
SET NOCOUNT ON
DECLARE @GCRMReceptionID uniqueidentifier
SET @GCRMReceptionID = NEWID()
INSERT INTO CRMReception (GCRMReceptionID, CRMReceptionNo, CRMReceptionDate, CRMReceptionAtf, FinancialYear, GCustomerID, CustomerName, CustomerPhone, CustomerMobile,
    CustomerAddress, InstallationRequest, GCRMReceptionStatusID, CRMReceptionDesc, ExitDate, CreatedBy, LastUpdatedBy, CreatedDate, LastUpdatedDate)
VALUES (@GCRMReceptionID, @CRMReceptionNo, @CRMReceptionDate, @CRMReceptionAtf, @FinancialYear, @GCustomerID, @CustomerName, @CustomerPhone, @CustomerMobile,
    @CustomerAddress, @InstallationRequest, @GCRMReceptionStatusID, @CRMReceptionDesc, @ExitDate, @CreatedBy, @LastUpdatedBy, @CreatedDate, @LastUpdatedDate)
SELECT @GCRMReceptionID AS GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMReceptionUpdate @GCRMReceptionID uniqueidentifier, @CRMReceptionNo nvarchar(100), @CRMReceptionDate nvarchar(10), @CRMReceptionAtf nvarchar(100),
    @FinancialYear int, @GCustomerID uniqueidentifier, @CustomerName nvarchar(100), @CustomerPhone nvarchar(100), @CustomerMobile nvarchar(100), @CustomerAddress nvarchar(100),
    @InstallationRequest bit, @GCRMReceptionStatusID uniqueidentifier, @CRMReceptionDesc nvarchar(500), @ExitDate nvarchar(10), @CreatedBy uniqueidentifier,
    @LastUpdatedBy uniqueidentifier, @CreatedDate nvarchar(10), @LastUpdatedDate nvarchar(10) AS
SET NOCOUNT ON
UPDATE CRMReception SET CRMReceptionNo = @CRMReceptionNo, CRMReceptionDate = @CRMReceptionDate, CRMReceptionAtf = @CRMReceptionAtf, FinancialYear = @FinancialYear,
    GCustomerID = @GCustomerID, CustomerName = @CustomerName, CustomerPhone = @CustomerPhone, CustomerMobile = @CustomerMobile, CustomerAddress = @CustomerAddress,
    InstallationRequest = @InstallationRequest, GCRMReceptionStatusID = @GCRMReceptionStatusID, CRMReceptionDesc = @CRMReceptionDesc, ExitDate = @ExitDate,
    CreatedBy = @CreatedBy, LastUpdatedBy = @LastUpdatedBy, CreatedDate = @CreatedDate, LastUpdatedDate = @LastUpdatedDate
WHERE GCRMReceptionID = @GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMReceptionDelete @GCRMReceptionID uniqueidentifier AS DELETE FROM CRMReception WHERE GCRMReceptionID = @GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMReceptionDetailInsert @GCRMReceptionID uniqueidentifier, @GDefectID uniqueidentifier, @DefectDesc nvarchar(500), @GSerialID uniqueidentifier,
    @SerialNo nvarchar(100), @GKalaID uniqueidentifier, @HasWarranty bit, @WarrantyCardNo nvarchar(100), @WarrantyExpireDate nvarchar(10), @GSaleFactorID uniqueidentifier,
    @SaleFactorNo nvarchar(100), @SaleFactorDate nvarchar(10), @EstimatedDate nvarchar(10), @EstimatedPrice decimal(18, 2) AS
SET NOCOUNT ON
DECLARE @GCRMReceptionDetailID uniqueidentifier
SET @GCRMReceptionDetailID = NEWID()
INSERT INTO CRMReceptionDetail (GCRMReceptionDetailID, GCRMReceptionID, GDefectID, DefectDesc, GSerialID, SerialNo, GKalaID, HasWarranty, WarrantyCardNo, WarrantyExpireDate,
    GSaleFactorID, SaleFactorNo, SaleFactorDate, EstimatedDate, EstimatedPrice)
VALUES (@GCRMReceptionDetailID, @GCRMReceptionID, @GDefectID, @DefectDesc, @GSerialID, @SerialNo, @GKalaID, @HasWarranty, @WarrantyCardNo, @WarrantyExpireDate,
    @GSaleFactorID, @SaleFactorNo, @SaleFactorDate, @EstimatedDate, @EstimatedPrice)
SELECT @GCRMReceptionDetailID AS GCRMReceptionDetailID')
EXEC('CREATE PROCEDURE usp_CRMReceptionDetailDeleteByGCRMReceptionID @GCRMReceptionID uniqueidentifier AS DELETE FROM CRMReceptionDetail WHERE GCRMReceptionID = @GCRMReceptionID')
EXEC('CREATE PROCEDURE usp_CRMReceptionStatusSelectAll AS SELECT * FROM CRMReceptionStatus ORDER BY ReceptionStatusCode')
EXEC('CREATE PROCEDURE usp_CRMDefectSelectAll AS SELECT * FROM CRMDefect ORDER BY DefectCode')
EXEC('CREATE PROCEDURE usp_CRMDoServiceInsert @CRMDoServiceNo nvarchar(50), @CRMDoServiceDate nvarchar(10), @GCRMReceptionDetailID uniqueidentifier, @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier, @CRMDoServiceStatusCode tinyint, @CRMDoServiceDesc nvarchar(150), @GOperatorID uniqueidentifier, @GCRMFactorServiceID uniqueidentifier,
    @AccYear int, @GCompanyID uniqueidentifier, @GCreatedBy uniqueidentifier, @CreatedDate nvarchar(10), @GLastUpdatedBy uniqueidentifier, @LastUpdatedDate nvarchar(10),
    @GOkBy uniqueidentifier, @OkDate nvarchar(10), @CRMDoServiceDescript1 nvarchar(1000), @CRMDoServiceDescript2 nvarchar(1000), @CRMDoServiceDescript3 nvarchar(1000),
    @CRMDoServiceDescript4 nvarchar(1000), @CRMDoServiceDescript5 nvarchar(1000) AS
SET NOCOUNT ON
DECLARE @GCRMDoServiceID uniqueidentifier
SET @GCRMDoServiceID = NEWID()
INSERT INTO CRMDoService (GCRMDoServiceID, CRMDoServiceNo, CRMDoServiceDate, GCRMReceptionDetailID, GBranchID, GCustomerID, CRMDoServiceStatusCode, CRMDoServiceDesc,
    GOperatorID, GCRMFactorServiceID, AccYear, GCompanyID, GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate, GOkBy, OkDate, CRMDoServiceDescript1,
    CRMDoServiceDescript2, CRMDoServiceDescript3, CRMDoServiceDescript4, CRMDoServiceDescript5)
VALUES (@GCRMDoServiceID, @CRMDoServiceNo, @CRMDoServiceDate, @GCRMReceptionDetailID, @GBranchID, @GCustomerID, @CRMDoServiceStatusCode, @CRMDoServiceDesc,
    @GOperatorID, @GCRMFactorServiceID, @AccYear, @GCompanyID, @GCreatedBy, @CreatedDate, @GLastUpdatedBy, @LastUpdatedDate, @GOkBy, @OkDate, @CRMDoServiceDescript1,
    @CRMDoServiceDescript2, @CRMDoServiceDescript3, @CRMDoServiceDescript4, @CRMDoServiceDescript5)
SELECT @GCRMDoServiceID AS GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceUpdate @GCRMDoServiceID uniqueidentifier, @CRMDoServiceNo nvarchar(50), @CRMDoServiceDate nvarchar(10), @GCRMReceptionDetailID uniqueidentifier,
    @GBranchID uniqueidentifier, @GCustomerID uniqueidentifier, @CRMDoServiceStatusCode tinyint, @CRMDoServiceDesc nvarchar(150), @GOperatorID uniqueidentifier,
    @GCRMFactorServiceID uniqueidentifier, @AccYear int, @GCompanyID uniqueidentifier, @GCreatedBy uniqueidentifier, @CreatedDate nvarchar(10), @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10), @GOkBy uniqueidentifier, @OkDate nvarchar(10), @CRMDoServiceDescript1 nvarchar(1000), @CRMDoServiceDescript2 nvarchar(1000),
    @CRMDoServiceDescript3 nvarchar(1000), @CRMDoServiceDescript4 nvarchar(1000), @CRMDoServiceDescript5 nvarchar(1000) AS
SET NOCOUNT ON
UPDATE CRMDoService SET CRMDoServiceNo = @CRMDoServiceNo, CRMDoServiceDate = @CRMDoServiceDate, GCRMReceptionDetailID = @GCRMReceptionDetailID, GBranchID = @GBranchID,
    GCustomerID = @GCustomerID, CRMDoServiceStatusCode = @CRMDoServiceStatusCode, CRMDoServiceDesc = @CRMDoServiceDesc, GOperatorID = @GOperatorID,
    GCRMFactorServiceID = @GCRMFactorServiceID, AccYear = @AccYear, GCompanyID = @GCompanyID, GCreatedBy = @GCreatedBy, CreatedDate = @CreatedDate,
    GLastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate, GOkBy = @GOkBy, OkDate = @OkDate, CRMDoServiceDescript1 = @CRMDoServiceDescript1,
    CRMDoServiceDescript2 = @CRMDoServiceDescript2, CRMDoServiceDescript3 = @CRMDoServiceDescript3, CRMDoServiceDescript4 = @CRMDoServiceDescript4,
    CRMDoServiceDescript5 = @CRMDoServiceDescript5
WHERE GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDelete @GCRMDoServiceID uniqueidentifier AS DELETE FROM CRMDoService WHERE GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailInsert @GCRMDoServiceID uniqueidentifier, @GInvID uniqueidentifier, @GServiceID uniqueidentifier, @Quantity decimal(18, 3),
    @UnitPrice decimal(18, 2), @GKalaSecUnitID uniqueidentifier, @SecUnitQuantity decimal(18, 3), @SecUnitPrice decimal(18, 2), @OtherCost decimal(18, 2),
    @Discount decimal(18, 2), @OtherCost_Koli decimal(18, 2), @Discount_Koli decimal(18, 2), @GCompanyID uniqueidentifier, @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50), @Descript nvarchar(500) AS
SET NOCOUNT ON
DECLARE @GCRMDoServiceDetailID uniqueidentifier
SET @GCRMDoServiceDetailID = NEWID()
INSERT INTO CRMDoServiceDetail (GCRMDoServiceDetailID, GCRMDoServiceID, GInvID, GServiceID, Quantity, UnitPrice, GKalaSecUnitID, SecUnitQuantity, SecUnitPrice,
    OtherCost, Discount, OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, Descript)
VALUES (@GCRMDoServiceDetailID, @GCRMDoServiceID, @GInvID, @GServiceID, @Quantity, @UnitPrice, @GKalaSecUnitID, @SecUnitQuantity, @SecUnitPrice,
    @OtherCost, @Discount, @OtherCost_Koli, @Discount_Koli, @GCompanyID, @SefareshNo, @RadyabiNo, @Descript)
SELECT @GCRMDoServiceDetailID AS GCRMDoServiceDetailID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailDeleteByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS DELETE FROM CRMDoServiceDetail WHERE GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceElementInsert @GCRMDoServiceID uniqueidentifier, @GSaleElementID uniqueidentifier, @ElementPercent decimal(18, 2),
    @ElementPrice decimal(18, 2), @GCompanyID uniqueidentifier AS
SET NOCOUNT ON
DECLARE @GCRMDoServiceElementID uniqueidentifier
SET @GCRMDoServiceElementID = NEWID()
INSERT INTO CRMDoServiceElement (GCRMDoServiceElementID, GCRMDoServiceID, GSaleElementID, ElementPercent, ElementPrice, GCompanyID)
VALUES (@GCRMDoServiceElementID, @GCRMDoServiceID, @GSaleElementID, @ElementPercent, @ElementPrice, @GCompanyID)
SELECT @GCRMDoServiceElementID AS GCRMDoServiceElementID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceElementDeleteByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS DELETE FROM CRMDoServiceElement WHERE GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailElementInsert @GCRMDoServiceDetailID uniqueidentifier, @GCRMDoServiceID uniqueidentifier, @GElementID uniqueidentifier,
    @CalcKindCode tinyint, @ElementPercent decimal(18, 2), @ElementPrice decimal(18, 2), @GCompanyID uniqueidentifier AS
SET NOCOUNT ON
DECLARE @GCRMDoServiceDetailElementID uniqueidentifier
SET @GCRMDoServiceDetailElementID = NEWID()
INSERT INTO CRMDoServiceDetailElement (GCRMDoServiceDetailElementID, GCRMDoServiceDetailID, GCRMDoServiceID, GElementID, CalcKindCode, ElementPercent, ElementPrice, GCompanyID)
VALUES (@GCRMDoServiceDetailElementID, @GCRMDoServiceDetailID, @GCRMDoServiceID, @GElementID, @CalcKindCode, @ElementPercent, @ElementPrice, @GCompanyID)
SELECT @GCRMDoServiceDetailElementID AS GCRMDoServiceDetailElementID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailElementDeleteByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS DELETE FROM CRMDoServiceDetailElement WHERE GCRMDoServiceID = @GCRMDoServiceID')
EXEC('CREATE PROCEDURE usp_CRMDoServiceDetailElementSelectByGCRMDoServiceID @GCRMDoServiceID uniqueidentifier AS
SELECT * FROM CRMDoServiceDetailElement WHERE GCRMDoServiceID = @GCRMDoServiceID ORDER BY CRMDoServiceDetailElementID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceInsert @CRMFactorServiceNo nvarchar(100), @CRMFactorServiceDate nvarchar(10), @GCRMReceptionID uniqueidentifier,
    @GBranchID uniqueidentifier, @GCustomerID uniqueidentifier, @CRMFactorServiceStatusCode tinyint, @CRMFactorServiceDesc nvarchar(500), @AccYear int,
    @GMDaryaftAccID uniqueidentifier, @GOrderStockID uniqueidentifier, @GSanadID uniqueidentifier, @GSubDetailID uniqueidentifier, @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier, @CreatedDate nvarchar(10), @GLastUpdatedBy uniqueidentifier, @LastUpdatedDate nvarchar(10), @GOkBy uniqueidentifier, @OkDate nvarchar(10),
    @CRMFactorServiceDescript1 nvarchar(500), @CRMFactorServiceDescript2 nvarchar(500), @CRMFactorServiceDescript3 nvarchar(500), @CRMFactorServiceDescript4 nvarchar(500),
    @CRMFactorServiceDescript5 nvarchar(500) AS
SET NOCOUNT ON
DECLARE @GCRMFactorServiceID uniqueidentifier
SET @GCRMFactorServiceID = NEWID()
INSERT INTO CRMFactorService (GCRMFactorServiceID, CRMFactorServiceNo, CRMFactorServiceDate, GCRMReceptionID, GBranchID, GCustomerID, CRMFactorServiceStatusCode,
    CRMFactorServiceDesc, AccYear, GMDaryaftAccID, GOrderStockID, GSanadID, GSubDetailID, GCompanyID, GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate, GOkBy,
    OkDate, CRMFactorServiceDescript1, CRMFactorServiceDescript2, CRMFactorServiceDescript3, CRMFactorServiceDescript4, CRMFactorServiceDescript5)
VALUES (@GCRMFactorServiceID, @CRMFactorServiceNo, @CRMFactorServiceDate, @GCRMReceptionID, @GBranchID, @GCustomerID, @CRMFactorServiceStatusCode,
    @CRMFactorServiceDesc, @AccYear, @GMDaryaftAccID, @GOrderStockID, @GSanadID, @GSubDetailID, @GCompanyID, @GCreatedBy, @CreatedDate, @GLastUpdatedBy, @LastUpdatedDate, @GOkBy,
    @OkDate, @CRMFactorServiceDescript1, @CRMFactorServiceDescript2, @CRMFactorServiceDescript3, @CRMFactorServiceDescript4, @CRMFactorServiceDescript5)
SELECT @GCRMFactorServiceID AS GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceUpdate @GCRMFactorServiceID uniqueidentifier, @CRMFactorServiceNo nvarchar(100), @CRMFactorServiceDate nvarchar(10),
    @GCRMReceptionID uniqueidentifier, @GBranchID uniqueidentifier, @GCustomerID uniqueidentifier, @CRMFactorServiceStatusCode tinyint, @CRMFactorServiceDesc nvarchar(500),
    @AccYear int, @GMDaryaftAccID uniqueidentifier, @GOrderStockID uniqueidentifier, @GSanadID uniqueidentifier, @GSubDetailID uniqueidentifier, @GCompanyID uniqueidentifier,
    @GCreatedBy uniqueidentifier, @CreatedDate nvarchar(10), @GLastUpdatedBy uniqueidentifier, @LastUpdatedDate nvarchar(10), @GOkBy uniqueidentifier, @OkDate nvarchar(10),
    @CRMFactorServiceDescript1 nvarchar(500), @CRMFactorServiceDescript2 nvarchar(500), @CRMFactorServiceDescript3 nvarchar(500), @CRMFactorServiceDescript4 nvarchar(500),
    @CRMFactorServiceDescript5 nvarchar(500) AS
SET NOCOUNT ON
UPDATE CRMFactorService SET CRMFactorServiceNo = @CRMFactorServiceNo, CRMFactorServiceDate = @CRMFactorServiceDate, GCRMReceptionID = @GCRMReceptionID, GBranchID = @GBranchID,
    GCustomerID = @GCustomerID, CRMFactorServiceStatusCode = @CRMFactorServiceStatusCode, CRMFactorServiceDesc = @CRMFactorServiceDesc, AccYear = @AccYear,
    GMDaryaftAccID = @GMDaryaftAccID, GOrderStockID = @GOrderStockID, GSanadID = @GSanadID, GSubDetailID = @GSubDetailID, GCompanyID = @GCompanyID, GCreatedBy = @GCreatedBy,
    CreatedDate = @CreatedDate, GLastUpdatedBy = @GLastUpdatedBy, LastUpdatedDate = @LastUpdatedDate, GOkBy = @GOkBy, OkDate = @OkDate,
    CRMFactorServiceDescript1 = @CRMFactorServiceDescript1, CRMFactorServiceDescript2 = @CRMFactorServiceDescript2, CRMFactorServiceDescript3 = @CRMFactorServiceDescript3,
    CRMFactorServiceDescript4 = @CRMFactorServiceDescript4, CRMFactorServiceDescript5 = @CRMFactorServiceDescript5
WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDelete @GCRMFactorServiceID uniqueidentifier AS DELETE FROM CRMFactorService WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailInsert @GCRMFactorServiceID uniqueidentifier, @SerialNo nvarchar(100), @GKalaID uniqueidentifier, @GOperatorID uniqueidentifier,
    @GInvID uniqueidentifier, @GServiceID uniqueidentifier, @Quantity decimal(18, 2), @UnitPrice decimal(18, 2), @GKalaSecUnitID uniqueidentifier, @SecUnitQuantity decimal(18, 2),
    @SecUnitPrice decimal(18, 2), @OtherCost decimal(18, 2), @Discount decimal(18, 2), @OtherCost_Koli decimal(18, 2), @Discount_Koli decimal(18, 2), @GCompanyID uniqueidentifier,
    @SefareshNo nvarchar(100), @RadyabiNo nvarchar(100), @Descript nvarchar(500), @WarrantyCardNo nvarchar(100), @WarrantyExpireDate nvarchar(10), @HasWarranty bit AS
SET NOCOUNT ON
DECLARE @GCRMFactorServiceDetailID uniqueidentifier
SET @GCRMFactorServiceDetailID = NEWID()
INSERT INTO CRMFactorServiceDetail (GCRMFactorServiceDetailID, GCRMFactorServiceID, SerialNo, GKalaID, GOperatorID, GInvID, GServiceID, Quantity, UnitPrice, GKalaSecUnitID,
    SecUnitQuantity, SecUnitPrice, OtherCost, Discount, OtherCost_Koli, Discount_Koli, GCompanyID, SefareshNo, RadyabiNo, Descript, WarrantyCardNo, WarrantyExpireDate, HasWarranty)
VALUES (@GCRMFactorServiceDetailID, @GCRMFactorServiceID, @SerialNo, @GKalaID, @GOperatorID, @GInvID, @GServiceID, @Quantity, @UnitPrice, @GKalaSecUnitID,
    @SecUnitQuantity, @SecUnitPrice, @OtherCost, @Discount, @OtherCost_Koli, @Discount_Koli, @GCompanyID, @SefareshNo, @RadyabiNo, @Descript, @WarrantyCardNo, @WarrantyExpireDate, @HasWarranty)
SELECT @GCRMFactorServiceDetailID AS GCRMFactorServiceDetailID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailDeleteByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS DELETE FROM CRMFactorServiceDetail WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceElementInsert @GCRMFactorServiceID uniqueidentifier, @GSaleElementID uniqueidentifier, @ElementPercent decimal(18, 2),
    @ElementPrice decimal(18, 2), @GCompanyID uniqueidentifier AS
SET NOCOUNT ON
DECLARE @GCRMFactorServiceElementID uniqueidentifier
SET @GCRMFactorServiceElementID = NEWID()
INSERT INTO CRMFactorServiceElement (GCRMFactorServiceElementID, GCRMFactorServiceID, GSaleElementID, ElementPercent, ElementPrice, GCompanyID)
VALUES (@GCRMFactorServiceElementID, @GCRMFactorServiceID, @GSaleElementID, @ElementPercent, @ElementPrice, @GCompanyID)
SELECT @GCRMFactorServiceElementID AS GCRMFactorServiceElementID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceElementDeleteByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS DELETE FROM CRMFactorServiceElement WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceElementSelectByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS
SELECT E.*, SE.ElementName, SE.CalcKindCode, SE.CalcPreority, SE.ElementKindCode FROM CRMFactorServiceElement AS E INNER JOIN SaleElement AS SE ON E.GSaleElementID = SE.GSaleElementsID
WHERE E.GCRMFactorServiceID = @GCRMFactorServiceID ORDER BY SE.CalcPreority')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailElementInsert @GCRMFactorServiceDetailID uniqueidentifier, @GCRMFactorServiceID uniqueidentifier, @GElementID uniqueidentifier,
    @CalcKindCode tinyint, @ElementPercent decimal(18, 2), @ElementPrice decimal(18, 2), @GCompanyID uniqueidentifier AS
SET NOCOUNT ON
DECLARE @GCRMFactorServiceDetailElementID uniqueidentifier
SET @GCRMFactorServiceDetailElementID = NEWID()
INSERT INTO CRMFactorServiceDetailElement (GCRMFactorServiceDetailElementID, GCRMFactorServiceDetailID, GCRMFactorServiceID, GElementID, CalcKindCode, ElementPercent,
    ElementPrice, GCompanyID)
VALUES (@GCRMFactorServiceDetailElementID, @GCRMFactorServiceDetailID, @GCRMFactorServiceID, @GElementID, @CalcKindCode, @ElementPercent, @ElementPrice, @GCompanyID)
SELECT @GCRMFactorServiceDetailElementID AS GCRMFactorServiceDetailElementID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailElementDeleteByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS
DELETE FROM CRMFactorServiceDetailElement WHERE GCRMFactorServiceID = @GCRMFactorServiceID')
EXEC('CREATE PROCEDURE usp_CRMFactorServiceDetailElementSelectByGCRMFactorServiceID @GCRMFactorServiceID uniqueidentifier AS
SELECT * FROM CRMFactorServiceDetailElement WHERE GCRMFactorServiceID = @GCRMFactorServiceID ORDER BY CRMFactorServiceDetailElementID')
EXEC('CREATE PROCEDURE usp_SerialDeleteByOperation @GOperID uniqueidentifier, @OperKind tinyint AS
SET NOCOUNT ON
DELETE FROM Serial WHERE ISNULL(GOperID, ''00000000-0000-0000-0000-000000000000'') = @GOperID AND OperKind = @OperKind')
-- 001 production: the procedures that 001's jobs call and no FixTables step that the production program runs creates, with the
-- parameters 003's DAL sends: formula and production edits and deletes (their lines deleted by formula or production; the
-- serials of an operation by the CRM section's usp_SerialDeleteByOperation), the shifts, work station types, production
-- units, order create types and weekly schedules the screens pick from, work stations with their staff, the weekly schedule's
-- pauses, and one cost-centre row of a production (as usp_ProductionToCenterBaseSelectAllByProductionId reads them); the
-- services' production flag (as 004's FixTables adds it), by which the work station's service picker lists them.
ALTER TABLE ServiceInfo ADD IsTolid bit
EXEC('CREATE PROCEDURE usp_FormulaDelete (@GFormulaId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [Formula] WHERE [GFormulaId] = @GFormulaId')
EXEC('CREATE PROCEDURE usp_IngredientsDeleteByFormulaId (@GFormulaId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [Ingredients] WHERE [GFormulaId] = @GFormulaId')
EXEC('CREATE PROCEDURE usp_LossProductDeleteByFormulaId (@GFormulaId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [LossProduct] WHERE [GFormulaId] = @GFormulaId')
EXEC('CREATE PROCEDURE usp_ProductionDelete (@GProductionId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [Production] WHERE [GProductionId] = @GProductionId')
EXEC('CREATE PROCEDURE usp_ProductionIngredientsDeleteByProductionId (@GProductionId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [ProductionIngredients] WHERE [GProductionId] = @GProductionId')
EXEC('CREATE PROCEDURE usp_ProductionLossProductDeleteByProductionId (@GProductionId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [ProductionLossProduct] WHERE [GProductionId] = @GProductionId')
EXEC('CREATE PROCEDURE usp_WorkShiftSelect (@GWorkShiftId uniqueidentifier) AS SET NOCOUNT ON SELECT [WorkShiftId], [GWorkShiftId], [WorkShiftCode], [WorkShiftTitle], [FromHour], [ToHour] FROM [WorkShift] WHERE [GWorkShiftId] = @GWorkShiftId')
EXEC('CREATE PROCEDURE usp_WorkShiftSelectAll AS SET NOCOUNT ON SELECT [WorkShiftId], [GWorkShiftId], [WorkShiftCode], [WorkShiftTitle], [FromHour], [ToHour] FROM [WorkShift]')
EXEC('CREATE PROCEDURE usp_WorkStationTypeSelectAll AS SET NOCOUNT ON SELECT [WorkStationTypeCode], [WorkStationTypeTitle] FROM [WorkStationType]')
EXEC('CREATE PROCEDURE usp_ProductionUnitSelectAll AS SET NOCOUNT ON SELECT [ProductionUnitID], [GProductionUnitID], [ProductionUnitTitle] FROM [ProductionUnit]')
EXEC('CREATE PROCEDURE usp_CreateTypeSelectAll AS SET NOCOUNT ON SELECT [CreateTypeCode], [CreateTypeTitle] FROM [CreateType]')
EXEC('CREATE PROCEDURE usp_WeeklyScheduleMasterSelectAll AS SET NOCOUNT ON SELECT [WeeklyScheduleMasterId], [GWeeklyScheduleMasterId], [ProgramCode], [ProgramTitle] FROM [WeeklyScheduleMaster]')
EXEC('CREATE PROCEDURE usp_WorkStationInsert (@WorkStationTypeCode tinyint, @WorkStationCode nvarchar(20), @WorkStationName nvarchar(100), @GMachineId uniqueidentifier, @PersonCount int, @GProductionUnitID uniqueidentifier) AS
SET NOCOUNT ON
DECLARE @GWorkStationId uniqueidentifier
SET @GWorkStationId = NEWID()
INSERT INTO [WorkStation] ([GWorkStationId], [WorkStationTypeCode], [WorkStationCode], [WorkStationName], [GMachineId], [PersonCount], [GProductionUnitID])
VALUES (@GWorkStationId, @WorkStationTypeCode, @WorkStationCode, @WorkStationName, @GMachineId, @PersonCount, @GProductionUnitID)
SELECT @GWorkStationId AS GWorkStationId')
EXEC('CREATE PROCEDURE usp_WorkStationUpdate (@GWorkStationId uniqueidentifier, @WorkStationTypeCode tinyint, @WorkStationCode nvarchar(20), @WorkStationName nvarchar(100), @GMachineId uniqueidentifier, @PersonCount int, @GProductionUnitID uniqueidentifier) AS
SET NOCOUNT ON
UPDATE [WorkStation] SET [WorkStationTypeCode] = @WorkStationTypeCode, [WorkStationCode] = @WorkStationCode, [WorkStationName] = @WorkStationName, [GMachineId] = @GMachineId,
    [PersonCount] = @PersonCount, [GProductionUnitID] = @GProductionUnitID
WHERE [GWorkStationId] = @GWorkStationId')
EXEC('CREATE PROCEDURE usp_WorkStationDelete (@GWorkStationId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [WorkStation] WHERE [GWorkStationId] = @GWorkStationId')
EXEC('CREATE PROCEDURE usp_WorkStationToPersonsInsert (@GPersonId uniqueidentifier, @GWorkStationId uniqueidentifier) AS
SET NOCOUNT ON
DECLARE @GWorkStationToPersonsId uniqueidentifier
SET @GWorkStationToPersonsId = NEWID()
INSERT INTO [WorkStationToPersons] ([GWorkStationToPersonsId], [GWorkStationId], [GPersonId]) VALUES (@GWorkStationToPersonsId, @GWorkStationId, @GPersonId)
SELECT @GWorkStationToPersonsId AS GWorkStationToPersonsId')
EXEC('CREATE PROCEDURE usp_WorkStationToPersonsDelete (@GWorkStationToPersonsId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [WorkStationToPersons] WHERE [GWorkStationToPersonsId] = @GWorkStationToPersonsId')
EXEC('CREATE PROCEDURE usp_WorkStationToPersonsSelectByWorkStationIdTop (@GWorkStationId uniqueidentifier) AS SET NOCOUNT ON SELECT TOP 1 1 FROM [WorkStationToPersons] WHERE [GWorkStationId] = @GWorkStationId')
EXEC('CREATE PROCEDURE usp_WeeklyScheduleSubDetailInsert (@GWeeklyScheduleDetailId uniqueidentifier, @GPauseId uniqueidentifier, @FromHour nvarchar(5), @ToHour nvarchar(5), @TimeCount nvarchar(5)) AS
SET NOCOUNT ON
DECLARE @GWeeklyScheduleSubDetailId uniqueidentifier
SET @GWeeklyScheduleSubDetailId = NEWID()
INSERT INTO [WeeklyScheduleSubDetail] ([GWeeklyScheduleSubDetailId], [GWeeklyScheduleDetailId], [GPauseId], [FromHour], [ToHour], [TimeCount])
VALUES (@GWeeklyScheduleSubDetailId, @GWeeklyScheduleDetailId, @GPauseId, @FromHour, @ToHour, @TimeCount)
SELECT @GWeeklyScheduleSubDetailId AS GWeeklyScheduleSubDetailId')
EXEC('CREATE PROCEDURE usp_WeeklyScheduleSubDetailDelete (@GWeeklyScheduleSubDetailId uniqueidentifier) AS SET NOCOUNT ON DELETE FROM [WeeklyScheduleSubDetail] WHERE [GWeeklyScheduleSubDetailId] = @GWeeklyScheduleSubDetailId')
EXEC('CREATE PROCEDURE usp_ProductionToCenterBaseSelect (@GProductionToCenterBaseId uniqueidentifier) AS
SET NOCOUNT ON
SELECT ProductionToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GCbId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionToCenterBase.MasrafUnitId = Mu.MasrafUnitId
WHERE GProductionToCenterBaseId = @GProductionToCenterBaseId')
-- Procedures that the FixTables updates of 001 and 008 (and the steps of 004 that they run) ALTER at each start and
-- that no step creates: each is created here with an empty body, which the program's start replaces with its text
-- (ALTER needs the procedure to exist).
EXEC('CREATE PROCEDURE usp_CRMActivityInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMActivitySelect AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMActivitySelectAll AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMActivitySelectAllByCustomerID AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMActivitySelectAllByDate AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMActivityUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_CRMReceptionDetailSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_CenterBaseHourRateInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_CenterBaseHourRateUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailDelete AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailDeleteByMasterID AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailSelectAll AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailSelectAllByFPCMasterID AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCDetailUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCMasterDelete AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCMasterInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCMasterSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCMasterSelectAll AS RETURN')
EXEC('CREATE PROCEDURE usp_FPCMasterUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaToCenterBaseInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaToCenterBaseSelectAllByFormulaId AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaToWorkStationInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaToWorkStationSelectAllByFormulaId AS RETURN')
EXEC('CREATE PROCEDURE usp_FormulaUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_IndustrySanadSettingInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_IndustrySanadSettingSelectAll AS RETURN')
EXEC('CREATE PROCEDURE usp_IngredientsInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_IngredientsSelectAllByFormulaId AS RETURN')
EXEC('CREATE PROCEDURE usp_LossProductInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_LossProductSelectAllByFormulaId AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionIngredientsInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionIngredientsSelectAllByProductionId AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionLossProductInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionLossProductSelectAllByProductionId AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionSelectAll AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionSelectReport AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionToCenterBaseInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionToCenterBaseSelectAllByProductionId AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionToCenterBaseUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionToWorkStationInsert AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionToWorkStationSelectAllByProductionId AS RETURN')
EXEC('CREATE PROCEDURE usp_ProductionUpdate AS RETURN')
EXEC('CREATE PROCEDURE usp_WorkStationSelect AS RETURN')
EXEC('CREATE PROCEDURE usp_WorkStationSelectAll AS RETURN')
