/*
 * Brings the sales-inquiry schema to the shape the sales code reads and writes: the master table
 * and its later columns, a status lookup, a reporting view and the stored procedures built on it.
 * Every statement goes through ExecuteCommand in a fixed order, one batch per call. All but one
 * return value are ignored, so the sequence carries on whatever a single statement reports, for
 * example when a table or column already exists. Order matters: duplicate numbers are renumbered
 * before the unique index is built, and the status rows and view exist before the procedures that
 * query them. Most procedures and the view are created with a stub body and then altered to their
 * real text.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the whole upgrade. It takes no input, and its only state is the command string x,
        /// which each step overwrites before sending it.
        /// </summary>
        private void SaleInQuery()
        {
            // The clustered primary key is the GUID GSaleInQueryMasterID, not the identity
            // SaleInQueryMasterID, so every procedure below finds rows by the GUID. In this step
            // the identity serves only as a renumbering tie-breaker and as a view column. Dates
            // are fixed 10-character text and times 8-character text, not date types, so they
            // compare and sort as strings.
            string x = @"CREATE TABLE [dbo].[SaleInQueryMaster](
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
            ExecuteCommand(x);
            // These defaults let inserts that omit the columns still succeed, giving a fresh GUID
            // key, IsPersonal 0 and SaleRequestTypeCode 1. The bulk import below depends on two of
            // them, because its INSERT lists neither the key nor SaleRequestTypeCode.
            x = @"ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_GSaleInQueryMasterID]  DEFAULT (newid()) FOR [GSaleInQueryMasterID]
ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_IsPersonal]  DEFAULT ((0)) FOR [IsPersonal]
ALTER TABLE [dbo].[SaleInQueryMaster] ADD  CONSTRAINT [DF_SaleInQueryMaster_SaleRequestTypeCode]  DEFAULT ((1)) FOR [SaleRequestTypeCode]";
            ExecuteCommand(x);
            // SQL Server accepts a NOT NULL column on a table that already has rows only with a
            // default. Here DEFAULT 0 fills CurrencyRate for existing rows in the same statement.
            x = @"ALTER TABLE dbo.SaleInQueryMaster ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleInQueryMaster_CurrencyRate DEFAULT 0";
            ExecuteCommand(x);
            // Each group of columns is added in its own call. An ALTER TABLE ADD fails as a whole
            // if any of its columns already exists, so keeping the groups apart confines such a
            // failure to one group.
            x = "ALTER TABLE dbo.SaleInQueryMaster ADD RequestMan nvarchar(100) NULL";
            ExecuteCommand(x);
            // PenaltyPercent keeps eight decimal places, while PenaltyPrice holds whole amounts
            // only. The insert and update procedures default both to 0 and these text dates to an
            // empty string.
            x = @"ALTER TABLE dbo.SaleInQueryMaster ADD
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(x);
            // This runs only when some AccYear holds the same SaleInQueryNo twice, and then it
            // renumbers every row of every year, not just the clashing ones. ROW_NUMBER restarts
            // per AccYear in order of date, old number and identity, and RIGHT('000000' + n, 6)
            // pads the result, so row 12 of a year becomes '000012'. Past 999999 only the last six
            // digits remain. It must come before the unique index, which cannot be built while
            // duplicates remain.
            x = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleInQueryMaster] GROUP BY [AccYear], [SaleInQueryNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE SaleInQueryMaster SET [SaleInQueryNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM SaleInQueryMaster INNER JOIN (
		SELECT GSaleInQueryMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleInQueryDate, SaleInQueryNo, SaleInQueryMasterID) AS NID
		FROM SaleInQueryMaster) AS PPT ON SaleInQueryMaster.GSaleInQueryMasterID = PPT.GSaleInQueryMasterID
END";
            ExecuteCommand(x);
            // Allows one SaleInQueryNo per AccYear, so a number may recur in another year. Inserts
            // from the procedures and the import then fail on a clash instead of adding a second
            // inquiry with that number.
            x = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleInqueryMaster_No ON dbo.SaleInqueryMaster
(
	SaleInqueryNo,
	AccYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(x);
            // Lookup table for SaleInQueryStatusCode. The non-personal half of the view
            // inner-joins it, so an inquiry whose code is missing here drops out of that half.
            x = @"CREATE TABLE [dbo].[SaleInQueryStatus]
(
	[SaleInQueryStatusCode] [tinyint] NOT NULL,
	[SaleInQueryStatusName] [nvarchar](50) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryStatus] PRIMARY KEY CLUSTERED
(
	[SaleInQueryStatusCode] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(x);
            // Seeds codes 1 to 6 in one batch. Under SQL Server's default settings, a primary-key
            // clash on a code that already exists ends only that INSERT, so the other codes in the
            // batch are still added.
            x = @"INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (1, N'ثبت شده')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (2, N'ارسال به تولید')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (3, N'تائید شده')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (4, N'تبدیل به فاکتور')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (5, N'تبدیل به پیش فاکتور')
                    INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (6, N'تبدیل به حواله انبار')";
            ExecuteCommand(x);
            // Sets the name for code 3 even when the row already existed and the insert above was
            // rejected.
            x = "UPDATE SaleInQueryStatus SET SaleInQueryStatusName = N'تائید شده' WHERE SaleInQueryStatusCode = 3";
            ExecuteCommand(x);
            // Codes 8 and 9 are added one per call, and code 7 is never seeded here.
            // usp_SaleInQueryMasterSelectByStatus gives code 8 special handling.
            x = "INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (8, N'پیگیری')";
            ExecuteCommand(x);
            x = "INSERT INTO SaleInQueryStatus (SaleInQueryStatusCode, SaleInQueryStatusName) VALUES (9, N'ابطال شده')";
            // The stub view is created whether or not this insert succeeds.
            ExecuteCommand(x);
            // The stub only makes the view name exist, so that the ALTER VIEW that follows can
            // install the real text. ALTER VIEW fails wherever the view does not exist yet.
            x = @"CREATE VIEW [dbo].[View_SaleInQueryMaster]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(x);
            // Two SELECTs joined by UNION ALL split the rows on IsPersonal. Rows with IsPersonal =
            // 1 take the customer from tblEmploy (code, full name, address, phone) and fill every
            // tblCustomer-only column with a blank, 0 or NULL literal, with CustTypeCode fixed at
            // 2. Rows with IsPersonal 0 or NULL take these columns from tblCustomer. Every row
            // falls into exactly one half. Both halves must keep the same column count, order and
            // compatible types, so a column added to one must be added to the other.
            x = @"ALTER VIEW [dbo].[View_SaleInQueryMaster]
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
        FROM    dbo.SaleInQueryToVisitor PTV1 INNER JOIN View_AllVisitors ON PTV1.GVisitorID = View_AllVisitors.GVisitorID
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
        FROM    dbo.SaleInQueryToVisitor PTV INNER JOIN View_AllVisitors ON PTV.GVisitorID = View_AllVisitors.GVisitorID
        WHERE PTV.GSaleInQueryId = SRM.GSaleInQueryMasterID) T2 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID
WHERE  ISNULL(SRM.IsPersonal, 0) = 0";
            // The joins decide which inquiries appear. The first half inner-joins only tblEmploy.
            // The second half inner-joins tblCustomer, SaleRequestType and SaleInQueryStatus, so
            // an ordinary inquiry with an unknown customer, request type or status is absent from
            // the view and from every procedure that reads it. OUTER APPLY with TOP 1 yields at
            // most one visitor name, which keeps one row per inquiry when several visitors are
            // linked and gives NULL when none is.
            ExecuteCommand(x);
            // The same stub-then-alter pattern as the view: the CREATE reserves the name with a
            // placeholder body, and the ALTER replaces it with the real parameters and body.
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterInsert]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(x);
            // The key is made here with NEWID() instead of the column default, so the procedure
            // can return it as a one-row result named GSaleInQueryMasterID. SET NOCOUNT ON keeps
            // the insert's row-count message out of the results. The identity column fills
            // SaleInQueryMasterID. Parameters from GOrderStockID on are optional; when omitted,
            // GUIDs become NULL, text becomes '' and amounts become 0. The unique index rejects a
            // number already used in the same AccYear.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterInsert]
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
            ExecuteCommand(x);
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterUpdate]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(x);
            // Overwrites every column in the SET list for the given key. An omitted optional
            // parameter resets its column to NULL, '' or 0 rather than keeping the stored value.
            // GCreatedBy, CreatedDate, CreatedTime, GOkBy, OkDate, OkTime and GCompanyID are not
            // in the SET list and keep their values. An unknown key updates no rows and raises no
            // error.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterUpdate]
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
            ExecuteCommand(x);
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelectAll]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(x);
            // A row qualifies when it belongs to @AccYear, or has status code 1 in any year. Its
            // creator must also appear in TUA_ChildUser under @ParentGuCode with CanView = 1. The
            // sort is on text, so it follows numeric order only while numbers share one width:
            // '000010' sorts above '000009', but '10' sorts below '9'.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelectAll]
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
            ExecuteCommand(x);
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelect]
AS
SELECT * FROM SaleInQueryMaster";
            ExecuteCommand(x);
            // Returns the view row for one key. The result is empty when the key is unknown or
            // when the view's inner joins exclude the inquiry. No year or user filter applies.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelect]
(
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM   dbo.View_SaleInQueryMaster
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(x);
            // This is created with a real body, which the ALTER below then widens. Where the
            // procedure already exists, this CREATE fails and only the ALTER takes effect.
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterSelectByStatus]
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
            ExecuteCommand(x);
            // Besides rows with @StatusCode, this always returns code 8 rows, and code 3 rows too
            // when @StatusCode is 1. Codes 1 and 8 pass the year test for any AccYear, while other
            // codes need @AccYear. For @StatusCode = 1 the result holds code 1 from any year, code
            // 3 from @AccYear and code 8 from any year. For @StatusCode = 4 it holds code 4 from
            // @AccYear plus code 8 from any year. The CanView creator filter still applies.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryMasterSelectByStatus]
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
            ExecuteCommand(x);
            // Bulk import from SaleReqExcel and its element, detail-element and visitor staging
            // tables. Each SaleReqExcel row is one item line, and its header columns repeat on
            // every line of the same inquiry. The steps run in a fixed order because each reads
            // what the previous one wrote: create missing masters, write their keys back to
            // staging, refresh headers, clear child rows, resolve item codes, then rebuild
            // details, elements, detail elements and visitor links.
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryExcel]
AS
SELECT * FROM SaleInQueryMaster";
            // The first INSERT creates one master per distinct staged header whose stored key does
            // not already name a master. A new master gets status 1, fixed receipt, sale-type and
            // transfer-location codes, CreditDuration 12, IsPersonal 0, creator @GuCode, the
            // staged date as both inquiry and created date, and its key from the column default.
            // Branch and customer are inner joins, so a header with an unknown code gets no
            // master. An unknown level-5 code only leaves GSubDetailID5 NULL.
            ExecuteCommand(x);
            // Next, each master key is copied into the staging rows with the same number, date and
            // AccYear, limited to masters created by @GuCode; every later step finds its inquiry
            // through that column. The refresh UPDATE then overwrites header fields with staged
            // values that are not NULL; TypeSaleCode and CreditDuration are assigned to themselves
            // and stay the same. Its level-5 join is outer, so a header with an unknown level-5
            // code is still refreshed and keeps its stored GSubDetailID5. Finally the child rows
            // of every staged inquiry are deleted, so the inserts rebuild them instead of adding
            // copies.
            x = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryExcel]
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
            // @KalaYab chooses how the staged item code is refilled from View_KalaService: 1
            // matches barCode, 2 IranCode and 3 FaniNo, and any other value keeps the staged code.
            // Each staging row becomes one detail row. An unknown item or award code gives a NULL
            // GKalaID, and SecUnitPrice, OtherCost and Discount are 0. Element and visitor rows
            // match staging on the number alone, and DISTINCT removes the copies this join
            // produces. Detail elements find their detail row by number, item code, quantity and
            // unit price. IsTafzil5 is 1 when a level-5 code is present.
            ExecuteCommand(x);
            // This is created once with no ALTER, so wherever it already exists the CREATE fails
            // and the stored body stays as it was. It deletes only the master row with the given
            // key; an unknown key deletes nothing, and no detail, element or visitor table is
            // touched here.
            x = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryMasterDelete]
(
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM dbo.SaleInQueryMaster
WHERE [GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(x);
        }
    }
}
