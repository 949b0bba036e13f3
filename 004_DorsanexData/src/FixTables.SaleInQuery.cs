/*
 * Sets up the SQL Server objects for sale-inquiry master records: the SaleInQueryMaster table and
 * its added columns, a status lookup table with seed rows, a reporting view, and stored procedures
 * for insert, update, select, delete and import from spreadsheet staging tables. One private
 * method sends each script in turn through ExecuteCommand, so the call order is the dependency
 * order. The table comes before its defaults and added columns, duplicate renumbering before the
 * unique index, and the status table before the view that joins it. The view comes before the
 * procedures that read it. Most views and procedures are first created as a trivial stub and then
 * redefined with ALTER, so the working body is the one in the ALTER script.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sends the scripts to the server one by one, each string as its own batch. CREATE VIEW
        /// and CREATE PROCEDURE must be the first statement in a batch, which is why they are never
        /// combined with other statements. Reordering the calls can break later scripts: the ALTER
        /// scripts, the unique index and the procedures all depend on objects made earlier.
        /// </summary>
        private void SaleInQuery()
        {
            // The clustered primary key is the GUID column, not the IDENTITY integer.
            // SaleInQueryMasterID only serves as a tie-breaker in the renumbering script below.
            // Dates are stored as char(10) text and times as nvarchar(8), so every comparison and
            // sort on them is a string comparison.
            string str = @"CREATE TABLE [dbo].[SaleInQueryMaster](
	[SaleInQueryMasterID] [int] IDENTITY(1,1) NOT NULL,
	[SaleInQueryNo] [nvarchar](50) NOT NULL,
	[SaleInQueryDate] [char](10) NOT NULL,
	[ReceiptTypeCode] [tinyint] NULL,
	[SaleInQueryStatusCode] [tinyint] NOT NULL,
	[TypeSaleCode] [tinyint] NULL,
	[TransferLocationCode] [tinyint] NULL,
	[AccYear] [int] NOT NULL,
	[Descriptions] [nvarchar](200) NULL,
	[GSaleInQueryMasterID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[TotalSumEfect] [tinyint] NULL,
	[CreditDuration] [int] NULL,
	[CreatedDate] [char](10) NULL,
	[LastUpdatedDate] [char](10) NULL,
	[OkDate] [char](10) NULL,
	[AtfNo] [nvarchar](50) NULL,
	[IsPersonal] [bit] NULL,
	[GBranchID] [uniqueidentifier] NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[GSubDetailID4] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[SaleInQueryDescript1] [nvarchar](1000) NULL,
	[SaleInQueryDescript2] [nvarchar](1000) NULL,
	[SaleInQueryDescript3] [nvarchar](1000) NULL,
	[SaleInQueryDescript4] [nvarchar](1000) NULL,
	[SaleInQueryDescript5] [nvarchar](1000) NULL,
	[SaleRequestTypeCode] [int] NOT NULL,
	[CreatedTime] [nvarchar](8) NULL,
	[GCustVendorID] [uniqueidentifier] NULL,
	[GDistributorID] [uniqueidentifier] NULL,
	[GOrderStockID] [uniqueidentifier] NULL,
	[LastUpdatedTime] [nvarchar](8) NULL,
	[OkTime] [nvarchar](8) NULL,
	[RequestNumber] [nvarchar](10) NULL,
	[TahvilDate] [nvarchar](10) NULL,
	[GInvId] [uniqueidentifier] NULL,
	[GContractId] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryMaster] PRIMARY KEY CLUSTERED
(
	[GSaleInQueryMasterID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // These defaults matter to callers that omit the columns. The spreadsheet import
            // procedure below inserts masters without GSaleInQueryMasterID or SaleRequestTypeCode,
            // so newid() supplies the key and 1 fills the NOT NULL request type.
            str = @"ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_GSaleInQueryMasterID]  DEFAULT (newid()) FOR [GSaleInQueryMasterID]
ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_IsPersonal]  DEFAULT ((0)) FOR [IsPersonal]
ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_SaleRequestTypeCode]  DEFAULT ((1)) FOR [SaleRequestTypeCode]";
            ExecuteCommand(str);

            // CurrencyRate is added as NOT NULL, so it needs the default. Rows already in the
            // table receive 0 when the column is added, and later inserts that leave it out also
            // get 0.
            str = @"ALTER TABLE dbo.SaleInQueryMaster ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleInQueryMaster_CurrencyRate DEFAULT 0";
            ExecuteCommand(str);

            str = @"ALTER TABLE dbo.SaleInQueryMaster ADD RequestMan nvarchar(100) NULL";
            ExecuteCommand(str);

            // PenaltyPercent keeps 8 decimal places, while PenaltyPrice has scale 0 and holds
            // whole amounts only. A value such as 12.6 passed for the price is rounded to 13 when
            // stored.
            str = @"ALTER TABLE dbo.SaleInQueryMaster ADD
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(str);

            // This step must run before the unique index below, which cannot be built while any
            // (AccYear, SaleInQueryNo) pair repeats. When even one duplicate exists, every row in
            // every year is renumbered, not only the duplicates. Numbering starts again at 1 for
            // each AccYear and follows date, then old number, then identity id. The numbers are
            // zero-padded to six characters: NID 7 gives '0000007', and RIGHT(...,6) turns that
            // into '000007'. Counts above 999999 lose their leading digits.
            str = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleInQueryMaster] GROUP BY [AccYear], [SaleInQueryNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE SaleInQueryMaster SET [SaleInQueryNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM SaleInQueryMaster INNER JOIN (
		SELECT GSaleInQueryMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleInQueryDate, SaleInQueryNo, SaleInQueryMasterID) AS NID
		FROM SaleInQueryMaster) AS PPT ON SaleInQueryMaster.GSaleInQueryMasterID = PPT.GSaleInQueryMasterID
END";
            ExecuteCommand(str);

            // From here on, the server rejects any insert, update or import that gives two masters
            // the same number within one AccYear. The same number may repeat in different years.
            str = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleInqueryMaster_No ON dbo.SaleInqueryMaster
(
	SaleInqueryNo,
	AccYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(str);

            // Status codes are tinyint and serve as the primary key. Because of that, each code
            // can be seeded only once, and re-inserting an existing code fails with a key
            // violation.
            str = @"CREATE TABLE [dbo].[SaleInQueryStatus]
(
	[SaleInQueryStatusCode] [tinyint] NOT NULL,
	[SaleInQueryStatusName] [nvarchar](50) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryStatus] PRIMARY KEY CLUSTERED
(
	[SaleInQueryStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(str);

            // Seeds codes 1 to 6. Code 1 is the status the spreadsheet import gives new masters.
            // SelectAll and SelectByStatus also treat code 1 rows as visible in every accounting
            // year.
            str = @"INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (1, N'ثبت شده')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (2, N'ارسال به تولید')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (3, N'تائید شده')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (4, N'تبدیل به فاکتور')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (5, N'تبدیل به پیش فاکتور')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (6, N'تبدیل به حواله انبار')";
            ExecuteCommand(str);

            // Sets the name for code 3 explicitly, so the row ends with this text whatever it held
            // before.
            str = @"UPDATE SaleInQueryStatus SET SaleInQueryStatusName = N'تائید شده' WHERE SaleInQueryStatusCode = 3";
            ExecuteCommand(str);

            // Code 7 is never seeded. Code 8 gets special handling in
            // usp_SaleInQueryMasterSelectByStatus, where it is returned for every requested status
            // and every year.
            str = @"INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (8, N'پیگیری')";
            ExecuteCommand(str);

            str = @"INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (9, N'ابطال شده')";
            // The view stub is created whether or not the status 9 insert succeeds, so the ALTER
            // below always has a view to change.
            ExecuteCommand(str);
            // A placeholder so that the ALTER VIEW below has an existing view to redefine.
            str = @"CREATE VIEW [dbo].[View_SaleInQueryMaster]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // The two SELECTs split masters by IsPersonal: 1 goes to the first branch, while 0 or
            // NULL goes to the second, so no master appears in both. Personal rows take customer
            // data from tblEmploy and fill customer-only columns with constants such as '' and 0,
            // and CustTypeCode 2. UNION ALL matches columns by position, so a new column must be
            // added to both SELECTs at the same place. The INNER JOINs drop some masters from the
            // view entirely. Personal rows need a tblEmploy match. Non-personal rows need a
            // tblCustomer match plus matching SaleRequestType and SaleInQueryStatus rows. OUTER
            // APPLY TOP 1 without ORDER BY keeps one row per master when several visitors exist,
            // and which visitor name is returned is not fixed.
            str = @"ALTER VIEW [dbo].[View_SaleInQueryMaster]
AS
SELECT  SRM.SaleInQueryMasterID, SRM.GSaleInQueryMasterID, SRM.SaleInQueryNo, TahvilDate, SRM.SaleInQueryDate, SRM.GBranchID,
    SRM.ReceiptTypeCode, SRM.GInvId, InvCode, InvName, SRM.SaleInQueryStatusCode, SRM.TypeSaleCode, Branches.BranchName,
    SRM.TransferLocationCode, SRM.AccYear, SRM.Descriptions, SRM.CreditDuration, '' AS NationalID, SRM.AtfNo, SRM.GSubDetailID5,
    SRM.IsPersonal, SRM.GSubDetailID4, SRM.GCustomerID, EMP.empCode AS CustNo, EMP.empName + ' ' + EMP.empFamily AS CustName,
    EMP.empAddress AS [Address], EMP.empTel AS Phone, '' AS Mobile, '' AS FaxNo, NULL AS SubDetailID, 0 AS Status, 0 AS SaleStatus,
    '' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID,
    NULL AS GCityID, '' AS Email, '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode,
    0 AS CallStatus, '' AS CallWithEmailSend, '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, NULL AS GCrmIndustryID,
    '' AS Ranking, '' AS CityNameFarsi, '' AS ProvinceName, '' AS CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate,
    SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy, SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,
    TUA_User_2.uName AS OkByName, T1.VizitorName, SRM.GCompanyID,[SaleInQueryDescript1], [SaleInQueryDescript2],[SaleInQueryDescript3]
    ,[SaleInQueryDescript4],[SaleInQueryDescript5], SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber,
    Cust.CustName AS CustVendorName, SaleInQueryStatusName, SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID,
	Distributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo, Sr.SubDetailName AS ContractName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
	SRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID, Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate,
    SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate, SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice
FROM dbo.SaleInQueryMaster AS SRM INNER JOIN dbo.tblEmploy AS EMP ON SRM.GCustomerID = EMP.GempID LEFT OUTER JOIN
    dbo.TUA_User ON SRM.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON SRM.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON SRM.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SRM.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.Branches ON SRM.GBranchID = Branches.GBranchID LEFT OUTER JOIN
    dbo.CustVendor  ON SRM.GCustVendorID = CustVendor.GCustVendorID LEFT OUTER JOIN
    dbo.tblCustomer AS Cust ON Cust.GCustomerID = dbo.CustVendor.GCustomerID LEFT OUTER JOIN
    dbo.tblInv ON SRM.GInvId = dbo.tblInv.GCustomerID OUTER APPLY
    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV1.GSaleInQueryId
        FROM  dbo.SaleInQueryToVisitor PTV1 INNER JOIN View_AllVisitors ON PTV1.GVisitorID = View_AllVisitors.GVisitorID
        WHERE PTV1.GSaleInQueryId = SRM.GSaleInQueryMasterID) T1 LEFT OUTER JOIN
    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode LEFT OUTER JOIN
    SaleInQueryStatus ON SRM.SaleInQueryStatusCode = SaleInQueryStatus.SaleInQueryStatusCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID
WHERE     (SRM.IsPersonal = 1)
UNION ALL
SELECT SRM.SaleInQueryMasterID, SRM.GSaleInQueryMasterID, SRM.SaleInQueryNo, TahvilDate, SRM.SaleInQueryDate, SRM.GBranchID, SRM.ReceiptTypeCode,
	SRM.GInvId, InvCode, InvName, SRM.SaleInQueryStatusCode, SRM.TypeSaleCode, Branches.BranchName, SRM.TransferLocationCode, SRM.AccYear,
    SRM.Descriptions, SRM.CreditDuration, Cust.NationalID, SRM.AtfNo, SRM.GSubDetailID5, SRM.IsPersonal, SRM.GSubDetailID4, Cust.GCustomerID,
    Cust.CustNo, Cust.CustName, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.GSubDetailID, Cust.Status, Cust.SaleStatus, Cust.EshterakNo,
    Cust.Credit, Cust.CreditChkd, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.GProvinceID, Cust.GCityID, Cust.Email,
    Cust.WebSite, Cust.CustDesc, Cust.CityTelCode, Cust.Semat, Cust.UserCount, Cust.CustTypeCode, Cust.CallStatus, Cust.CallWithEmailSend,
    Cust.CallWithFax, Cust.CallWithLetter, Cust.CallWithTel, Cust.GCrmIndustryID, Cust.Ranking, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName,
    dbo.CrmIndustry.CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate, SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy,
    SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, T2.VizitorName,
    SRM.GCompanyID,[SaleInQueryDescript1], [SaleInQueryDescript2],[SaleInQueryDescript3], [SaleInQueryDescript4],[SaleInQueryDescript5],
    SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber, TbCust.CustName AS CustVendorName, SaleInQueryStatusName,
    SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID, Distributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo,
	Sr.SubDetailName AS ContractName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, SRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID,
	Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate, SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate,
    SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice
FROM  dbo.SaleInQueryMaster AS SRM INNER JOIN
    dbo.tblCustomer AS Cust ON SRM.GCustomerID = Cust.GCustomerID INNER JOIN
    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode INNER JOIN
    SaleInQueryStatus ON SRM.SaleInQueryStatusCode = SaleInQueryStatus.SaleInQueryStatusCode LEFT OUTER JOIN
    dbo.Cities ON Cust.GCityID = dbo.Cities.GCitiesID LEFT OUTER JOIN
    dbo.Province ON Cust.GProvinceID = dbo.Province.GProvinceID LEFT OUTER JOIN
    dbo.CrmIndustry ON Cust.GCrmIndustryID = dbo.CrmIndustry.GCrmIndustryID LEFT OUTER JOIN
    dbo.TUA_User ON SRM.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON SRM.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON SRM.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SRM.GDistributorID = Distributor.GuCode  LEFT OUTER JOIN
    dbo.CustVendor ON SRM.GCustVendorID = CustVendor.GCustVendorID LEFT OUTER JOIN
    dbo.tblCustomer AS TbCust ON TbCust.GCustomerID = dbo.CustVendor.GCustomerID LEFT OUTER JOIN
    dbo.Branches ON SRM.GBranchID = Branches.GBranchID LEFT OUTER JOIN
    dbo.tblInv ON SRM.GInvId = dbo.tblInv.GCustomerID OUTER APPLY
    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV.GSaleInQueryId
        FROM  dbo.SaleInQueryToVisitor PTV INNER JOIN View_AllVisitors ON PTV.GVisitorID = View_AllVisitors.GVisitorID
        WHERE PTV.GSaleInQueryId = SRM.GSaleInQueryMasterID) T2 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID
WHERE  ISNULL(SRM.IsPersonal, 0) = 0";
            ExecuteCommand(str);

            // A placeholder so the ALTER below can redefine the procedure.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterInsert]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // The procedure creates the key itself with NEWID() and returns it as the only result
            // set. SET NOCOUNT ON keeps the insert's row count from reaching the caller.
            // Parameters with defaults may be omitted. String ones then store '' rather than NULL,
            // and CurrencyRate and the penalty values store 0. LastUpdatedTime and OkTime are not
            // set here and stay NULL. A duplicate number within the same AccYear fails on the
            // unique index.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterInsert]
(
    @SaleInQueryNo nvarchar(50),
    @SaleInQueryDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleInQueryStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @TotalSumEfect tinyint,
    @CreditDuration int,
    @AccYear int,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nchar(10),
    @Descriptions nvarchar(500),
    @AtfNo nvarchar(50),
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @IsPersonal bit,
    @GCompanyID uniqueidentifier,
    @SaleInQueryDescript1 nvarchar(500),
    @SaleInQueryDescript2 nvarchar(500),
    @SaleInQueryDescript3 nvarchar(500),
    @SaleInQueryDescript4 nvarchar(500),
    @SaleInQueryDescript5 nvarchar(500),
    @SaleRequestTypeCode int,
    @GCustVendorID uniqueidentifier,
    @RequestNumber nvarchar(10),
    @TahvilDate nvarchar(10),
    @CreatedTime nvarchar(8),
    @GOrderStockID uniqueidentifier = null,
    @GDistributorID uniqueidentifier = null,
    @GInvId uniqueidentifier = null,
    @GContractId uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate money = 0,
	@RequestMan nvarchar(100) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryMasterID uniqueidentifier
SET @GSaleInQueryMasterID = NEWID()
INSERT INTO [SaleInQueryMaster] (
    [GSaleInQueryMasterID],
    [SaleInQueryNo],
    [SaleInQueryDate],
    [GBranchID],
    [GCustomerID],
    [ReceiptTypeCode],
    [SaleInQueryStatusCode],
    [TypeSaleCode],
    [TransferLocationCode],
    [TotalSumEfect],
    [CreditDuration],
    [AccYear],
    [GCreatedBy],
    [CreatedDate],
    [GLastUpdatedBy],
    [LastUpdatedDate],
    [GOkBy],
    [OkDate],
    [Descriptions],
    [AtfNo],
    [GSubDetailID4],
    [GSubDetailID5],
    [IsPersonal],
    [GCompanyID],
    [SaleInQueryDescript1],
    [SaleInQueryDescript2],
    [SaleInQueryDescript3],
    [SaleInQueryDescript4],
    [SaleInQueryDescript5],
    [SaleRequestTypeCode],
    [GCustVendorID],
    [RequestNumber],
    [TahvilDate],
    [GOrderStockID],
    [CreatedTime],
    [GDistributorID],
    [GInvId],
    [GContractId],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [EstelamNo],
	[EstelamDate],
	[GCurrencyTypeID],
	[CurrencyRate],
	[RequestMan],
    [FaniExpireDate],
	[MaliExpireDate],
	[MohlatTahvilDate],
	[MainTahvilDate],
	[PenaltyPercent],
	[PenaltyPrice]
) VALUES (
    @GSaleInQueryMasterID,
    @SaleInQueryNo,
    @SaleInQueryDate,
    @GBranchID,
    @GCustomerID,
    @ReceiptTypeCode,
    @SaleInQueryStatusCode,
    @TypeSaleCode,
    @TransferLocationCode,
    @TotalSumEfect,
    @CreditDuration,
    @AccYear,
    @GCreatedBy,
    @CreatedDate,
    @GLastUpdatedBy,
    @LastUpdatedDate,
    @GOkBy,
    @OkDate,
    @Descriptions,
    @AtfNo,
    @GSubDetailID4,
    @GSubDetailID5,
    @IsPersonal,
    @GCompanyID,
    @SaleInQueryDescript1,
    @SaleInQueryDescript2,
    @SaleInQueryDescript3,
    @SaleInQueryDescript4,
    @SaleInQueryDescript5,
    @SaleRequestTypeCode,
    @GCustVendorID,
    @RequestNumber,
    @TahvilDate,
    @GOrderStockID,
    @CreatedTime,
    @GDistributorID,
    @GInvId,
    @GContractId,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @EstelamNo,
	@EstelamDate,
	@GCurrencyTypeID,
	@CurrencyRate,
	@RequestMan,
    @FaniExpireDate,
	@MaliExpireDate,
	@MohlatTahvilDate,
	@MainTahvilDate,
	@PenaltyPercent,
	@PenaltyPrice
)
SELECT @GSaleInQueryMasterID AS GSaleInQueryMasterID";
            ExecuteCommand(str);

            // A placeholder so the ALTER below can redefine the procedure.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterUpdate]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // GCreatedBy, CreatedDate, GOkBy and OkDate are accepted as parameters but not
            // written. Creation and OK audit fields, CreatedTime and GCompanyID therefore keep
            // their stored values. Every column in the SET list is overwritten, so leaving out an
            // optional parameter resets its column. For example, omitting @CurrencyRate sets it to
            // 0 and omitting @EstelamNo sets it to ''. An id that matches no row updates nothing
            // and raises no error.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterUpdate]
(
    @GSaleInQueryMasterID uniqueidentifier,
    @SaleInQueryNo nvarchar(50),
    @SaleInQueryDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleInQueryStatusCode tinyint,
    @TypeSaleCode tinyint,
    @TransferLocationCode tinyint,
    @TotalSumEfect tinyint,
    @CreditDuration int,
    @AccYear int,
    @GCreatedBy uniqueidentifier,
    @CreatedDate nchar(10),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nchar(10),
    @GOkBy uniqueidentifier,
    @OkDate nchar(10),
    @Descriptions nvarchar(500),
    @AtfNo nvarchar(50),
    @GSubDetailID4 uniqueidentifier,
    @GSubDetailID5 uniqueidentifier,
    @IsPersonal bit,
    @SaleInQueryDescript1 nvarchar(500),
    @SaleInQueryDescript2 nvarchar(500),
    @SaleInQueryDescript3 nvarchar(500),
    @SaleInQueryDescript4 nvarchar(500),
    @SaleInQueryDescript5 nvarchar(500),
    @SaleRequestTypeCode int,
    @GCustVendorID uniqueidentifier,
    @RequestNumber nvarchar(10),
    @TahvilDate nvarchar(10),
    @LastUpdatedTime nvarchar(8),
    @GOrderStockID uniqueidentifier = null,
    @GDistributorID uniqueidentifier = null,
    @GInvId uniqueidentifier = null,
    @GContractId uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @EstelamNo nvarchar(20) = '',
	@EstelamDate nvarchar(10) = '',
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyRate money = 0,
	@RequestMan nvarchar(100) = '',
    @FaniExpireDate nvarchar(10) = '',
	@MaliExpireDate nvarchar(10) = '',
	@MohlatTahvilDate nvarchar(10) = '',
	@MainTahvilDate nvarchar(10) = '',
	@PenaltyPercent decimal(18, 8) = 0,
	@PenaltyPrice decimal(18, 0) = 0
)
AS
SET NOCOUNT ON
UPDATE
    [SaleInQueryMaster]
SET
    [SaleInQueryNo] = @SaleInQueryNo,
    [SaleInQueryDate] = @SaleInQueryDate,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [ReceiptTypeCode] = @ReceiptTypeCode,
    [SaleInQueryStatusCode] = @SaleInQueryStatusCode,
    [TypeSaleCode] = @TypeSaleCode,
    [TransferLocationCode] = @TransferLocationCode,
    [TotalSumEfect] = @TotalSumEfect,
    [CreditDuration] = @CreditDuration,
    [AccYear] = @AccYear,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [Descriptions] = @Descriptions,
    [AtfNo] = @AtfNo,
    [GSubDetailID4] = @GSubDetailID4,
    [GSubDetailID5] = @GSubDetailID5,
    [IsPersonal] = @IsPersonal,
    [SaleInQueryDescript1] = @SaleInQueryDescript1,
    [SaleInQueryDescript2] = @SaleInQueryDescript2,
    [SaleInQueryDescript3] = @SaleInQueryDescript3,
    [SaleInQueryDescript4] = @SaleInQueryDescript4,
    [SaleInQueryDescript5] = @SaleInQueryDescript5,
    [SaleRequestTypeCode] = @SaleRequestTypeCode,
    [GCustVendorID] = @GCustVendorID,
    [RequestNumber] = @RequestNumber,
    [TahvilDate] = @TahvilDate,
    [GOrderStockID] = @GOrderStockID,
    [LastUpdatedTime] = @LastUpdatedTime,
    [GDistributorID] = @GDistributorID,
    [GInvId] = @GInvId,
    [GContractId] = @GContractId,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [EstelamNo] = @EstelamNo,
	[EstelamDate] = @EstelamDate,
	[GCurrencyTypeID] = @GCurrencyTypeID,
	[CurrencyRate] = @CurrencyRate,
	[RequestMan] = @RequestMan,
    [FaniExpireDate] = @FaniExpireDate,
	[MaliExpireDate] = @MaliExpireDate,
	[MohlatTahvilDate] = @MohlatTahvilDate,
	[MainTahvilDate] = @MainTahvilDate,
	[PenaltyPercent] = @PenaltyPercent,
	[PenaltyPrice] = @PenaltyPrice
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(str);

            // A placeholder so the ALTER below can redefine the procedure.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelectAll]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // Reads from the view, so masters the view drops are never listed. Status 1 rows are
            // returned from any year, and other rows only from @AccYear. The creator must be a
            // child of @ParentGuCode with CanView = 1. SaleInQueryNo is text, so the sort is by
            // characters. Padded numbers sort correctly, with '000010' above '000009', but
            // unpadded '10' sorts below '9'.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelectAll]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  *
FROM    dbo.View_SaleInQueryMaster
WHERE (AccYear = @AccYear OR SaleInQueryStatusCode = 1) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)
ORDER By SaleInQueryNo DESC";
            ExecuteCommand(str);

            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelect]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // Returns an empty result when the id exists in the table but the view's INNER JOINs
            // leave it out.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelect]
(
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.View_SaleInQueryMaster
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(str);

            // Creates the procedure with a full body, which the ALTER that follows replaces.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelectByStatus]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier,
    @StatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT  *
FROM    dbo.View_SaleInQueryMaster
WHERE (AccYear = @AccYear OR SaleInQueryStatusCode = 1) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND
        SaleInQueryStatusCode = @StatusCode
ORDER By SaleInQueryNo DESC";
            ExecuteCommand(str);

            // Final rule: status 8 rows come back for any @StatusCode and from any year. Asking
            // for @StatusCode = 1 returns status 1 from any year, status 3 from @AccYear only, and
            // status 8. Asking for 5 returns status 5 from @AccYear plus all status 8 rows.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelectByStatus]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier,
    @StatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT  *
FROM    dbo.View_SaleInQueryMaster
WHERE (AccYear = @AccYear OR SaleInQueryStatusCode = 1 OR SaleInQueryStatusCode = 8) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND
        (SaleInQueryStatusCode = @StatusCode OR SaleInQueryStatusCode = 8 OR (@StatusCode = 1 AND SaleInQueryStatusCode = 3))
ORDER By SaleInQueryNo DESC";
            ExecuteCommand(str);

            // A placeholder so the ALTER below can redefine the import procedure.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryExcel]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(str);

            // The steps depend on their order. New masters are inserted first, then their
            // generated ids are written back into SaleReqExcel. The child deletes and inserts
            // below join on those ids, and the detail-element insert joins on detail rows inserted
            // just before it. Header values in SaleReqExcel, apart from the date, only replace
            // stored values when they are non-null, through ISNULL. Child rows for every master
            // referenced by the staging table are deleted and rebuilt from the staging tables.
            str = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryExcel]
(
    @FinancialYear int,
    @GuCode uniqueidentifier,
	@KalaYab int
)
AS
BEGIN
	INSERT INTO [SaleInQueryMaster] ([SaleInQueryNo], [SaleInQueryDate], [ReceiptTypeCode], [SaleInQueryStatusCode], [TypeSaleCode], [TransferLocationCode],
		[AccYear], [Descriptions], [CreditDuration], [AtfNo], [IsPersonal], [GBranchID], [GCustomerID], [GCreatedBy], [GSubDetailID4], [GSubDetailID5],
		[CreatedDate], [SaleInQueryDescript1], [SaleInQueryDescript2], [SaleInQueryDescript3], [SaleInQueryDescript4], [SaleInQueryDescript5], TahvilDate)
	SELECT DISTINCT [شماره فاکتور], [تاریخ], 1, 1, 1, 3, AccYear, [شرح فاکتور], 12, [عطف], CAST(0 AS BIT), Branches.GBranchID, tblCustomer.GCustomerID, @GuCode,
		tblCustomer.GSubDetailID, Sdtl.GSubDetailID, [تاریخ], [شرح فاکتور 1], [شرح فاکتور 2], [شرح فاکتور 3], [شرح فاکتور 4], [شرح فاکتور 5], [موعد تحویل]
	FROM dbo.SaleReqExcel AS Sre INNER JOIN
		dbo.Branches ON Sre.[کد مرکز فروش] = dbo.Branches.BranchCode INNER JOIN
		dbo.tblCustomer ON Sre.[کد مشتری] = dbo.tblCustomer.CustNo LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS Sdtl ON Sre.[کد سطح 5] = Sdtl.SubDetailCode
	WHERE ISNULL(GSaleInQueryMasterID, '00000000-0000-0000-0000-000000000000') NOT IN (SELECT GSaleInQueryMasterID FROM SaleInQueryMaster)
	UPDATE dbo.SaleReqExcel SET GSaleInQueryMasterID = dbo.SaleInQueryMaster.GSaleInQueryMasterID
	FROM   dbo.SaleReqExcel INNER JOIN
			dbo.SaleInQueryMaster ON dbo.SaleReqExcel.[شماره فاکتور] = dbo.SaleInQueryMaster.SaleInQueryNo AND
			dbo.SaleReqExcel.تاریخ = dbo.SaleInQueryMaster.SaleInQueryDate AND dbo.SaleReqExcel.AccYear = dbo.SaleInQueryMaster.AccYear
	WHERE  dbo.SaleInQueryMaster.GCreatedBy = @GuCode
	UPDATE  SaleInQueryMaster SET
		SaleInQueryDate = ISNULL(SE.تاریخ, SaleInQueryMaster.SaleInQueryDate),
		TypeSaleCode = SaleInQueryMaster.TypeSaleCode,
		[Descriptions] = ISNULL(SE.[شرح فاکتور], SaleInQueryMaster.[Descriptions]),
		CreditDuration = SaleInQueryMaster.CreditDuration,
		AtfNo = ISNULL(SE.عطف, SaleInQueryMaster.AtfNo),
		GBranchID = ISNULL(SE.GBranchId, SaleInQueryMaster.GBranchID),
		GCustomerID = ISNULL(SE.GCustomerID, SaleInQueryMaster.GCustomerID),
		GLastUpdatedBy = @GuCode,
		LastUpdatedDate = ISNULL(SE.تاریخ, SaleInQueryMaster.LastUpdatedDate),
		GSubDetailID4 = ISNULL(SE.GSubDetailID4, SaleInQueryMaster.GSubDetailID4),
		GSubDetailID5 = ISNULL(SE.GSubDetailID5, SaleInQueryMaster.GSubDetailID5),
		SaleInQueryDescript1 = ISNULL(SE.[شرح فاکتور 1], SaleInQueryMaster.SaleInQueryDescript1),
		SaleInQueryDescript2 = ISNULL(SE.[شرح فاکتور 2], SaleInQueryMaster.SaleInQueryDescript2),
		SaleInQueryDescript3 = ISNULL(SE.[شرح فاکتور 3], SaleInQueryMaster.SaleInQueryDescript3),
		SaleInQueryDescript4 = ISNULL(SE.[شرح فاکتور 4], SaleInQueryMaster.SaleInQueryDescript4),
		SaleInQueryDescript5 = ISNULL(SE.[شرح فاکتور 5], SaleInQueryMaster.SaleInQueryDescript5),
		TahvilDate = ISNULL(SE.[موعد تحویل], SaleInQueryMaster.TahvilDate)
	FROM  SaleInQueryMaster INNER JOIN
		(SELECT DISTINCT Sre.GSaleInQueryMasterID, Sre.عطف, Sre.تاریخ, Sre.[شرح فاکتور], Br.GBranchId, Cst.GCustomerID,
				Cst.GSubDetailID AS GSubDetailID4, Sdtl.GSubDetailID AS GSubDetailID5, Sre.[شرح فاکتور 1],
				Sre.[شرح فاکتور 2], Sre.[شرح فاکتور 3], Sre.[شرح فاکتور 4], Sre.[شرح فاکتور 5], Sre.[موعد تحویل]
		 FROM    dbo.SaleReqExcel AS Sre INNER JOIN
				dbo.Branches AS Br ON Sre.[کد مرکز فروش] = Br.BranchCode INNER JOIN
				dbo.tblCustomer AS Cst ON Sre.[کد مشتری] = Cst.CustNo LEFT OUTER JOIN
				dbo.tblSubDetailGroup AS Sdtl ON Sre.[کد سطح 5] = Sdtl.SubDetailCode) AS SE ON SaleInQueryMaster.GSaleInQueryMasterID = SE.GSaleInQueryMasterID
	DELETE FROM SaleInQueryDetail WHERE GSaleInQueryMasterID IN (SELECT GSaleInQueryMasterID FROM dbo.SaleReqExcel)
	DELETE FROM SaleInQueryDetailElement WHERE GSaleInQueryID IN (SELECT GSaleInQueryMasterID FROM dbo.SaleReqExcel)
	DELETE FROM SaleInQueryElement WHERE GSaleInQueryMasterID IN (SELECT GSaleInQueryMasterID FROM dbo.SaleReqExcel)
	DELETE FROM SaleInQueryToVisitor WHERE GSaleInQueryId IN (SELECT GSaleInQueryMasterID FROM dbo.SaleReqExcel)
	IF @KalaYab = 1
	BEGIN
		UPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo
		FROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[بارکد کالا] = dbo.View_KalaService.barCode
	END
	IF @KalaYab = 2
	BEGIN
		UPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo
		FROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[ایران کد] = dbo.View_KalaService.IranCode
	END
	IF @KalaYab = 3
	BEGIN
		UPDATE dbo.SaleReqExcel SET [کد کالا] = dbo.View_KalaService.KalaNo
		FROM   dbo.SaleReqExcel INNER JOIN dbo.View_KalaService ON dbo.SaleReqExcel.[شماره فنی] = dbo.View_KalaService.FaniNo
	END
	INSERT INTO [SaleInQueryDetail] ([GSaleInQueryMasterID], [Quantity], [UnitPrice], [SecUnitQuantity], [SecUnitPrice], [OtherCost], [Discount],
		[SefareshNo], [RadyabiNo], [GKalaID], [Descript], [GAwardKalaID], [AwardAmount])
	SELECT [GSaleInQueryMasterID], [مقدار فروش], [مبلغ واحد], [مقدار واحد2], 0, 0, 0, [شماره سفارش], [شماره ردیابی], Kala.[GKalaID],
		[شرح], Award.[GKalaID] , [مقدار جایزه]
	FROM dbo.SaleReqExcel LEFT OUTER JOIN
		dbo.View_KalaService AS Kala ON dbo.SaleReqExcel.[کد کالا] = Kala.KalaNo LEFT OUTER JOIN
		dbo.View_KalaService AS Award ON dbo.SaleReqExcel.[کد جایزه] = Award.KalaNo
	INSERT INTO [SaleInQueryElement] ([ElementPrice],[ElementPercent],[GSaleInQueryMasterID],[GSaleElementID])
	SELECT DISTINCT [مبلغ],[درصد],SaleReqExcel.GSaleInQueryMasterID, SaleElement.GSaleElementsID
	FROM dbo.SaleReqExcelElement INNER JOIN
        		dbo.SaleElement ON dbo.SaleReqExcelElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN
        		dbo.SaleReqExcel ON dbo.SaleReqExcelElement.[شماره فاکتور] = dbo.SaleReqExcel.[شماره فاکتور]
	INSERT INTO [SaleInQueryDetailElement] ([CalcKindCode],[ElementPercent],[ElementPrice],[GSaleInQueryDetailID],[GSaleInQueryID],[GElementID])
	SELECT [CalcKindCode],[درصد],[مبلغ],SaleFact.GSaleInQueryDetailID, SaleFact.GSaleInQueryMasterID,SaleElement.GSaleElementsID
	FROM dbo.SaleReqExcelDetailElement INNER JOIN
		dbo.SaleElement ON dbo.SaleReqExcelDetailElement.[کد عامل] = dbo.SaleElement.ElementCode INNER JOIN
			(SELECT DISTINCT dbo.SaleReqExcel.GSaleInQueryMasterID, dbo.SaleReqExcel.[شماره فاکتور], dbo.View_KalaService.KalaNo,
					dbo.SaleInQueryDetail.GSaleInQueryDetailID, dbo.SaleReqExcel.[مقدار فروش], dbo.SaleReqExcel.[مبلغ واحد]
			FROM    dbo.SaleReqExcel INNER JOIN
					dbo.SaleInQueryDetail ON dbo.SaleReqExcel.GSaleInQueryMasterID = dbo.SaleInQueryDetail.GSaleInQueryMasterID INNER JOIN
					dbo.View_KalaService ON dbo.SaleInQueryDetail.GKalaID = dbo.View_KalaService.GKalaID) AS SaleFact ON
		dbo.SaleReqExcelDetailElement.[شماره فاکتور] = SaleFact.[شماره فاکتور] AND dbo.SaleReqExcelDetailElement.[کد کالا] = SaleFact.KalaNo AND
		dbo.SaleReqExcelDetailElement.مقدار = SaleFact.[مقدار فروش] AND dbo.SaleReqExcelDetailElement.[مبلغ واحد] = SaleFact.[مبلغ واحد]
	INSERT INTO [SaleInQueryToVisitor] ([Porsant],[IsTafzil5],[GVisitorID],[GSaleInQueryId])
	SELECT DISTINCT [درصد پورسانت],CAST(CASE WHEN [کد سطح 5] IS NULL THEN 0 ELSE 1 END AS BIT), View_AllVisitors.GVisitorID, SaleReqExcel.GSaleInQueryMasterID
	FROM dbo.SaleReqExcelVisitor INNER JOIN
		dbo.SaleReqExcel ON dbo.SaleReqExcelVisitor.[شماره فاکتور] = dbo.SaleReqExcel.[شماره فاکتور] INNER JOIN
		dbo.View_AllVisitors ON dbo.SaleReqExcelVisitor.[کد ویزیتور] = dbo.View_AllVisitors.VizitorCode
END";
            ExecuteCommand(str);

            // Created directly, without a placeholder and ALTER step. Only the master row is
            // deleted. SaleInQueryDetail, SaleInQueryElement, SaleInQueryDetailElement and
            // SaleInQueryToVisitor rows keyed by the same GUID are left untouched by this
            // procedure. An id that matches no row deletes nothing.
            str = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterDelete]
(
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM dbo.SaleInQueryMaster
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(str);
        }
    }
}
