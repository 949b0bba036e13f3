/*
 * Brings the customer schema up to date and creates a customer kardex table, sending each SQL
 * statement as its own command through ExecuteCommand. Alter_Customer adds, widens and drops
 * columns on tblCustomer, then rewrites View_Customer and the insert and update procedures so they
 * use the new columns. CustomerKardex creates a table with the same customer columns plus deletion
 * fields, then defines a view over it shaped like View_Customer. The order of calls inside each
 * method matters, because a view or procedure can only name columns and tables that the earlier
 * statements have already created.
 */
using System;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Columns are added and dropped before the view and procedures are rewritten, because SQL
        /// Server checks the column names when it runs ALTER VIEW and ALTER PROCEDURE. Each
        /// statement is a separate string and a separate call, since ALTER VIEW and ALTER PROCEDURE
        /// must each be the only statement in their batch.
        /// </summary>
        private void Alter_Customer()
        {

            // The column is nullable, so existing rows get NULL and no default is needed.
            string query = "ALTER TABLE tblCustomer ADD CardNo Nvarchar(50) NULL";
            ExecuteCommand(query);

            // Because both columns are NOT NULL with a default, SQL Server fills existing rows
            // with 2 and 4. The update procedure uses the same defaults, 2 and 4, for its matching
            // parameters.
            query = "ALTER TABLE dbo.tblCustomer ADD\r\n\tCustomerTypeCode tinyint NOT NULL CONSTRAINT DF_tblCustomer_CustomerTypeCode DEFAULT 2,\r\n\tCustomerTaxType tinyint NOT NULL CONSTRAINT DF_tblCustomer_CustomerTaxType DEFAULT 4";
            ExecuteCommand(query);

            // This default only applies to later inserts that leave Status out. It does not fill
            // NULLs that are already in the table.
            query = "ALTER TABLE dbo.tblCustomer ADD CONSTRAINT DF_tblCustomer_Status DEFAULT 1 FOR Status";
            ExecuteCommand(query);

            // This change to NOT NULL only succeeds if no existing row has a NULL Status.
            query = "ALTER TABLE dbo.tblCustomer ALTER COLUMN Status Char(1) NOT NULL";
            ExecuteCommand(query);

            // Existing rows get 0. With a scale of 0 the column holds whole numbers only, just
            // like Credit.
            query = "ALTER TABLE dbo.tblCustomer ADD Debit decimal(18, 0) NOT NULL CONSTRAINT DF_tblCustomer_Debit DEFAULT 0";
            ExecuteCommand(query);

            // After this, CustomerID is bigint, which matches the bigint CustomerID column in
            // CustomerKardex.
            query = "ALTER TABLE dbo.tblCustomer ALTER COLUMN CustomerID bigint NOT NULL";
            ExecuteCommand(query);

            // The view and procedures below refer only to the G-prefixed uniqueidentifier columns,
            // such as GProvinceID and GCityID, so none of them use the six dropped columns. SDID
            // in the view comes from the joined tblSubDetailGroup row, not from tblCustomer.
            query = "ALTER TABLE dbo.tblCustomer DROP COLUMN SubDetailID, ProvinceID, CityID, CrmIndustryID, KnowModeID, CampainID";
            ExecuteCommand(query);

            // This column and the five Mobile and Phone columns that follow are nullable. Both
            // procedures give their matching parameters a default of NULL, so callers that do not
            // pass them still work.
            query = "ALTER TABLE tblCustomer ADD CustomerName Nvarchar(200) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE tblCustomer ADD Mobile2 Nvarchar(100) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE tblCustomer ADD Mobile3 Nvarchar(100) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE tblCustomer ADD Mobile4 Nvarchar(100) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE tblCustomer ADD Phone2 Nvarchar(100) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE tblCustomer ADD Phone3 Nvarchar(100) NULL";
            ExecuteCommand(query);

            // Each customer row keeps its own values and falls back to the joined sub-detail group
            // only through ISNULL. For example, a customer with a NULL CustNo whose group has
            // SubDetailCode 'A12' shows Code 'A12'. Every join is LEFT OUTER and both APPLYs are
            // OUTER, so a customer with no matching lookup, activity or group still appears, with
            // NULLs in those columns. Each TOP 1 returns at most one row, so neither APPLY adds
            // extra rows for a customer. The activity APPLY takes the row with the latest DueDate.
            // COLLATE on the user join stops SQL Server from raising a collation conflict between
            // the two uID columns.
            query = @"ALTER VIEW [dbo].[View_Customer]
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
	 WHERE  GCustomerID = Cust.GCustomerID) AS CstGrp";
            ExecuteCommand(query);

            // The procedure creates the GUID key itself with NEWID and returns it through the
            // final SELECT, as a one-row result set with a GCustomerID column. SET NOCOUNT ON
            // stops row-count messages from coming before that result. Debit has no default, so
            // callers must now pass it. CardNo, CustomerTypeCode and CustomerTaxType are not in
            // the insert list, so new rows take the column defaults: NULL, 2 and 4.
            query = @"ALTER PROCEDURE [dbo].[usp_tblCustomerInsert]
(
	@CustNo nvarchar(20),
	@CustName nvarchar(100),
	@CustomerName nvarchar(200) = NULL,
	@Address nvarchar(250),
	@Phone varchar(100),
	@Phone2 varchar(100) = NULL,
	@Phone3 varchar(100) = NULL,
	@Mobile varchar(100),
	@Mobile2 varchar(100) = NULL,
	@Mobile3 varchar(100) = NULL,
	@Mobile4 varchar(100) = NULL,
	@FaxNo varchar(50),
	@GSubDetailID uniqueidentifier,
	@Status char(1),
	@SaleStatus tinyint,
	@EshterakNo nvarchar(50),
	@Credit numeric(18, 0),
	@Debit numeric(18, 0),
	@CompanyName nvarchar(50),
	@EconomNo nvarchar(50),
	@RegistNo nvarchar(50),
	@PostCode nvarchar(50),
	@GProvinceID uniqueidentifier,
	@GCityID uniqueidentifier,
	@Email nvarchar(50),
	@WebSite nvarchar(50),
	@CustDesc nvarchar(500),
	@CityTelCode nvarchar(10),
	@CreditChkd numeric(18, 0),
	@Semat nvarchar(50),
	@UserCount int,
	@CallStatus tinyint,
	@Ranking tinyint,
	@CallWithEmailSend bit,
	@CallWithTel bit,
	@CallWithFax bit,
	@CallWithLetter bit,
	@GCrmIndustryID uniqueidentifier,
	@CustTypeCode tinyint,
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
	@GKnowModeID uniqueidentifier,
	@GCampainID uniqueidentifier,
	@uID varchar(10),
	@GRouteID uniqueidentifier,
	@GAreaGeoghrafiID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GCustomerID UNIQUEIDENTIFIER
SET @GCustomerID = NEWID()
INSERT INTO [tblCustomer]
(
	[GCustomerID],
	[CustNo],
	[CustName],
    [CustomerName],
	[Address],
	[Phone],
	[Phone2],
	[Phone3],
	[Mobile],
	[Mobile2],
	[Mobile3],
	[Mobile4],
	[FaxNo],
	[GSubDetailID],
	[Status],
	[SaleStatus],
	[EshterakNo],
	[Credit],
    [Debit],
	[CompanyName],
	[EconomNo],
	[RegistNo],
	[PostCode],
	[GProvinceID],
	[GCityID],
	[Email],
	[WebSite],
	[CustDesc],
	[CityTelCode],
	[CreditChkd],
	[Semat],
	[UserCount],
	[CallStatus],
	[Ranking],
	[CallWithEmailSend],
	[CallWithTel],
	[CallWithFax],
	[CallWithLetter],
	[GCrmIndustryID],
	[CustTypeCode],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
	[GKnowModeID],
	[GCampainID],
	[uID],
	[GRouteID],
	[GAreaGeoghrafiID]
) VALUES (
	@GCustomerID,
	@CustNo,
	@CustName,
    @CustomerName,
	@Address,
	@Phone,
	@Phone2,
	@Phone3,
	@Mobile,
	@Mobile2,
	@Mobile3,
	@Mobile4,
	@FaxNo,
	@GSubDetailID,
	@Status,
	@SaleStatus,
	@EshterakNo,
	@Credit,
    @Debit,
	@CompanyName,
	@EconomNo,
	@RegistNo,
	@PostCode,
	@GProvinceID,
	@GCityID,
	@Email,
	@WebSite,
	@CustDesc,
	@CityTelCode,
	@CreditChkd,
	@Semat,
	@UserCount,
	@CallStatus,
	@Ranking,
	@CallWithEmailSend,
	@CallWithTel,
	@CallWithFax,
	@CallWithLetter,
	@GCrmIndustryID,
	@CustTypeCode,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
	@GKnowModeID,
	@GCampainID,
	@uID,
	@GRouteID,
	@GAreaGeoghrafiID
)
SELECT @GCustomerID AS GCustomerID ";
            ExecuteCommand(query);

            // Every column is overwritten, so callers must pass the current values of fields they
            // do not mean to change. A parameter that is left out writes its default, not the
            // stored value. For example, a customer with CustomerTaxType 1 that is updated without
            // @CustomerTaxType ends up with 4, and CardNo becomes an empty string. If no row has
            // the given GCustomerID, nothing is updated and no error is raised.
            query = @"ALTER PROCEDURE [dbo].[usp_tblCustomerUpdate]
(
	@GCustomerID uniqueidentifier,
	@CustNo nvarchar(20),
	@CustName nvarchar(100),
	@CustomerName nvarchar(200) = NULL,
	@Address nvarchar(250),
	@Phone varchar(100),
	@Phone2 varchar(100) = NULL,
	@Phone3 varchar(100) = NULL,
	@Mobile varchar(100),
	@Mobile2 varchar(100) = NULL,
	@Mobile3 varchar(100) = NULL,
	@Mobile4 varchar(100) = NULL,
	@FaxNo nvarchar(50),
	@GSubDetailID uniqueidentifier,
	@Status char(1),
	@SaleStatus tinyint,
	@EshterakNo nvarchar(50),
	@Credit numeric(18, 0),
	@Debit numeric(18, 0),
	@CompanyName nvarchar(50),
	@EconomNo nvarchar(50),
	@RegistNo nvarchar(50),
	@PostCode nvarchar(50),
	@GProvinceID uniqueidentifier,
	@GCityID uniqueidentifier,
	@Email nvarchar(50),
	@WebSite nvarchar(50),
	@CustDesc nvarchar(500),
	@CityTelCode nvarchar(10),
	@CreditChkd numeric(18, 0),
	@Semat nvarchar(50),
	@UserCount int,
	@CallStatus tinyint,
	@Ranking tinyint,
	@CallWithEmailSend bit,
	@CallWithTel bit,
	@CallWithFax bit,
	@CallWithLetter bit,
	@GCrmIndustryID uniqueidentifier,
	@CustTypeCode tinyint,
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
	@GKnowModeID uniqueidentifier = null,
	@GCampainID uniqueidentifier = null,
	@uID nvarchar(10) = null,
	@CardNo nvarchar(50) = '',
    @CustomerTypeCode tinyint = 2,
    @CustomerTaxType tinyint = 4,
    @GRouteID uniqueidentifier = null,
    @GAreaGeoghrafiID uniqueidentifier = null
)
AS
SET NOCOUNT ON
UPDATE
	[tblCustomer]
SET
	[CustNo] = @CustNo,
	[CustName] = @CustName,
	[CustomerName] = @CustomerName,
	[Address] = @Address,
	[Phone] = @Phone,
	[Phone2] = @Phone2,
	[Phone3] = @Phone3,
	[Mobile] = @Mobile,
	[Mobile2] = @Mobile2,
	[Mobile3] = @Mobile3,
	[Mobile4] = @Mobile4,
	[FaxNo] = @FaxNo,
	[GSubDetailID] = @GSubDetailID,
	[Status] = @Status,
	[SaleStatus] = @SaleStatus,
	[EshterakNo] = @EshterakNo,
	[Credit] = @Credit,
	[Debit] = @Debit,
	[CompanyName] = @CompanyName,
	[EconomNo] = @EconomNo,
	[RegistNo] = @RegistNo,
	[PostCode] = @PostCode,
	[GProvinceID] = @GProvinceID,
	[GCityID] = @GCityID,
	[Email] = @Email,
	[WebSite] = @WebSite,
	[CustDesc] = @CustDesc,
	[CityTelCode] = @CityTelCode,
	[CreditChkd] = @CreditChkd,
	[Semat] = @Semat,
	[UserCount] = @UserCount,
	[CallStatus] = @CallStatus,
	[Ranking] = @Ranking,
	[CallWithEmailSend] = @CallWithEmailSend,
	[CallWithTel] = @CallWithTel,
	[CallWithFax] = @CallWithFax,
	[CallWithLetter] = @CallWithLetter,
	[GCrmIndustryID] = @GCrmIndustryID,
	[CustTypeCode] = @CustTypeCode,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GKnowModeID] = @GKnowModeID,
	[GCampainID] = @GCampainID,
	[uID] = @uID,
	[CardNo] = @CardNo,
    [CustomerTypeCode] = @CustomerTypeCode,
    [CustomerTaxType] = @CustomerTaxType,
    [GRouteID] = @GRouteID,
    [GAreaGeoghrafiID] = @GAreaGeoghrafiID
WHERE
	[GCustomerID] = @GCustomerID";
            ExecuteCommand(query);

        }

        /// <summary>
        /// The table repeats the tblCustomer columns and adds its own bigint identity, its own GUID
        /// key, DeletedBy and DeletedDate. A customer can therefore appear in it more than once,
        /// because CustomerID and GCustomerID are not keys here. CREATE TABLE fails if the table
        /// already exists.
        /// </summary>
        private void CustomerKardex()
        {
            // The clustered primary key is GCustomerKardexID, not the identity column. That column
            // is NOT NULL and has no default, so every insert must supply the GUID. RegisterDate,
            // VisitPriod, CustomerTypeCode, CustomerTaxType and Debit are also NOT NULL without
            // defaults here, unlike in tblCustomer.
            string query = @"CREATE TABLE [dbo].[CustomerKardex](
	[CustomerKardexID] [bigint] IDENTITY(1,1) NOT NULL,
	[GCustomerKardexID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CustomerID] [bigint] NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[CustNo] [nvarchar](50) NOT NULL,
	[CustName] [nvarchar](100) NOT NULL,
	[Address] [nvarchar](250) NULL,
	[Phone] [nvarchar](100) NULL,
	[Mobile] [nvarchar](100) NULL,
	[FaxNo] [varchar](50) NULL,
	[Status] [char](1) NOT NULL,
	[SaleStatus] [tinyint] NOT NULL,
	[EshterakNo] [nvarchar](50) NULL,
	[Credit] [numeric](18, 0) NOT NULL,
	[CompanyName] [nvarchar](50) NULL,
	[EconomNo] [nvarchar](50) NULL,
	[RegistNo] [nvarchar](50) NULL,
	[PostCode] [nvarchar](50) NULL,
	[Email] [nvarchar](50) NULL,
	[WebSite] [nvarchar](50) NULL,
	[CustDesc] [nvarchar](500) NULL,
	[CityTelCode] [nvarchar](10) NULL,
	[CreditChkd] [numeric](18, 0) NULL,
	[Semat] [nvarchar](50) NULL,
	[UserCount] [int] NULL,
	[CallStatus] [tinyint] NULL,
	[Ranking] [tinyint] NULL,
	[CallWithEmailSend] [bit] NULL,
	[CallWithTel] [bit] NULL,
	[CallWithFax] [bit] NULL,
	[CallWithLetter] [bit] NULL,
	[CustTypeCode] [tinyint] NULL,
	[CreatedBy] [nvarchar](100) NULL,
	[CreatedDate] [nvarchar](10) NULL,
	[LastUpdatedBy] [nvarchar](100) NULL,
	[LastUpdatedDate] [nvarchar](10) NULL,
	[uID] [varchar](10) NULL,
	[GCampainID] [uniqueidentifier] NULL,
	[GKnowModeID] [uniqueidentifier] NULL,
	[GCrmIndustryID] [uniqueidentifier] NULL,
	[GProvinceID] [uniqueidentifier] NULL,
	[GCityID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[NationalID] [nvarchar](50) NULL,
	[GEshterakTypeID] [uniqueidentifier] NULL,
	[PreName] [nvarchar](50) NULL,
	[GRouteID] [uniqueidentifier] NULL,
	[GAreaGeoghrafiID] [uniqueidentifier] NULL,
	[BirthDate] [nvarchar](10) NULL,
	[SentStatusCode] [int] NULL,
	[RegisterDate] [datetime] NOT NULL,
	[VisitPriod] [int] NOT NULL,
	[CardNo] [nvarchar](50) NULL,
	[CustomerTypeCode] [tinyint] NOT NULL,
	[CustomerTaxType] [tinyint] NOT NULL,
	[Debit] [decimal](18, 0) NOT NULL,
	[DeletedBy] [uniqueidentifier] NULL,
	[DeletedDate] [nvarchar](10) NULL,
	[CustomerName] [nvarchar](200) NULL,
	[Mobile2] [nvarchar](100) NULL,
	[Mobile3] [nvarchar](100) NULL,
	[Mobile4] [nvarchar](100) NULL,
	[Phone2] [nvarchar](100) NULL,
	[Phone3] [nvarchar](100) NULL,
 CONSTRAINT [PK_CustomerKardex] PRIMARY KEY CLUSTERED
(
	[GCustomerKardexID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);



            // The view is first created with a simple SELECT * so that the ALTER VIEW below has an
            // object to change. It runs as its own command because CREATE VIEW must be the first
            // statement in its batch.
            query = @"CREATE VIEW [dbo].[View_CustomerKardex]
AS
SELECT * FROM CustomerKardex";
            ExecuteCommand(query);

            // The column list follows View_Customer so that code reading either view sees the same
            // names. The two kardex keys come first, and the two customer-group columns are left
            // out. Fields that View_Customer takes from the sub-detail group or the latest
            // activity are constants here: SDID is 0, SubDetailCode and the activity columns are
            // empty strings, and GDetailID is NULL. As in View_Customer, every lookup is a LEFT
            // OUTER JOIN, so kardex rows without matches are kept.
            query = @"ALTER VIEW [dbo].[View_CustomerKardex]
AS
SELECT CustomerKardexID, GCustomerKardexID, ISNULL(Cust.CustomerID, 0) AS CustID, Cust.CustNo AS Code, Cust.PreName, Cust.CustName AS [Name],
	Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, 0 AS SDID, Cust.GSubDetailID AS GSDID, Cust.Status, Cust.SaleStatus, Cust.EshterakNo,
    Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc, Cust.CityTelCode,
    Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,
	Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.BirthDate,
	'' AS SubDetailCode, CT.CityNameFarsi, CT.CityNameLatin, PV.ProvinceName, PV.ProvinceNameLatin, CI.CrmIndustryTitle, Cust.GCustomerID,
	Cust.GCompanyID, Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, GSubDetailID, NULL AS GDetailID,
    Cust.NationalID, Cust.uID, NM.KnowModeTitle, CP.Name AS CampainName, TU.uName, Cust.GEshterakTypeID, Cust.SentStatusCode, ET.EshterakTypeName,
	Cust.GRouteID, Cust.GAreaGeoghrafiID, RT.Title AS RouteName, CT.CitiesCode, AG.Name AS AreaGeoghrafiName, PV.ProvinceCode, Cust.RegisterDate,
    Cust.VisitPriod, Cust.CardNo, CustomerTypeCode, CustomerTaxType, CstE.CrmCustomerBudjectID, '' AS LastActivityName, '' AS LastActivityDate,
    '' AS CRMActivityResultTitle, '' AS CRMActivityResultDesc, '' AS LastActivityKindName, '' AS LastActivityUser, Cust.Debit, Cust.CustomerName,
    Cust.Phone2, Cust.Phone3, Cust.Mobile2, Cust.Mobile3, Cust.Mobile4
FROM  dbo.CustomerKardex AS Cust LEFT OUTER JOIN
    dbo.tblCustomerExt AS CstE ON Cust.GCustomerID = CstE.GCustomerID LEFT OUTER JOIN
    dbo.AreaGeography AS AG ON Cust.GAreaGeoghrafiID = AG.GAreaGeographyID LEFT OUTER JOIN
    dbo.Route AS RT ON Cust.GRouteID = RT.GRouteID LEFT OUTER JOIN
    dbo.EshterakType AS ET ON Cust.GEshterakTypeID = ET.GEshterakTypeId LEFT OUTER JOIN
    dbo.KnowMode AS NM ON Cust.GKnowModeID = NM.GKnowModeID LEFT OUTER JOIN
    dbo.TUA_User AS TU ON Cust.uID = TU.uID LEFT OUTER JOIN
    dbo.Campain AS CP ON Cust.GCampainID = CP.GCampainID LEFT OUTER JOIN
    dbo.CrmIndustry AS CI ON Cust.GCrmIndustryID = CI.GCrmIndustryID LEFT OUTER JOIN
    dbo.Cities AS CT ON Cust.GCityID = CT.GCitiesID LEFT OUTER JOIN
    dbo.Province AS PV ON Cust.GProvinceID = PV.GProvinceID";
            ExecuteCommand(query);
        }
    }
}
