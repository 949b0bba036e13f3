/*
 * Brings the sale request master table, its status lookup, its view and its stored procedures into
 * one expected shape by sending a fixed sequence of SQL statements through ExecuteCommand.
 * Structural changes come first. Duplicate request numbers are then renumbered so that a unique
 * index can be built, status rows are seeded, and finally the view and procedures are redefined to
 * expose the new columns. Order matters: the view reads columns added earlier, and the procedures
 * either select from that view or write those columns. Apart from one status insert, no step
 * depends on the outcome of an earlier one.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every statement in turn on each call. Statements describing something already
        /// present, such as a column or constraint added on an earlier run, are rejected by SQL
        /// Server. The method reads the result of ExecuteCommand only for the status 9 insert, so
        /// all other steps are attempted regardless.
        /// </summary>
        private void SaleRequest()
        {
            // The primary key is dropped before being recreated because SQL Server does not allow
            // two constraints with the same name on one table. Without the drop, the add below
            // fails.
            string sqlCommand = "ALTER TABLE dbo.SaleRequestMaster DROP CONSTRAINT PK_SaleRequestMaster";
            ExecuteCommand(sqlCommand);

            // Rebuilds the key as clustered on the GUID column GSaleRequestMasterID. The view, the
            // update procedure and the renumbering join all use that column to identify a row.
            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD CONSTRAINT
	PK_SaleRequestMaster PRIMARY KEY CLUSTERED
	(
	GSaleRequestMasterID
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sqlCommand);

            // New nullable columns need no default, so existing rows get NULL. Adding a column
            // that already exists is rejected, so this only takes effect once.
            sqlCommand = "ALTER TABLE dbo.SaleRequestMaster ADD GInvId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // Each group of columns is added in its own statement. SQL Server rejects a whole ADD
            // if any one of its columns exists, so grouping limits a rejection to that group while
            // the other groups still run.
            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD
	GContractId uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // CurrencyRate is NOT NULL, which SQL Server permits on a populated table only when a
            // default is supplied. The named default writes 0 into every existing row, and the
            // procedures below also default @CurrencyRate to 0.
            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD
	EstelamNo nvarchar(20) NULL,
	EstelamDate nvarchar(10) NULL,
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyRate money NOT NULL CONSTRAINT DF_SaleRequestMaster_CurrencyRate DEFAULT 0";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD RequestMan nvarchar(100) NULL";
            ExecuteCommand(sqlCommand);

            // The date-like columns are ten-character strings, like the other date columns of the
            // table. PenaltyPercent keeps eight decimal places, while PenaltyPrice, as decimal(18,
            // 0), holds whole numbers only; the procedure parameters use the same types.
            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD
	FaniExpireDate nvarchar(10) NULL,
	MaliExpireDate nvarchar(10) NULL,
	MohlatTahvilDate nvarchar(10) NULL,
	MainTahvilDate nvarchar(10) NULL,
	PenaltyPercent decimal(18, 8) NULL,
	PenaltyPrice decimal(18, 0) NULL";
            ExecuteCommand(sqlCommand);

            // Runs only if some AccYear already holds the same SaleRequestNo twice, and then
            // renumbers every request in every year, not only the duplicates. Within each AccYear,
            // rows are ordered by SaleRequestDate, then old SaleRequestNo, then
            // SaleRequestMasterID, and the row number is zero-padded to six characters. Example:
            // three requests of one year dated in order get NID 1, 2 and 3, so the third becomes
            // RIGHT('0000003', 6) = '000003', and a twelfth becomes '000012'.
            sqlCommand = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[SaleRequestMaster] GROUP BY [AccYear], [SaleRequestNo] HAVING COUNT(*) > 1)
BEGIN
	UPDATE SaleRequestMaster SET [SaleRequestNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM SaleRequestMaster INNER JOIN (
		SELECT GSaleRequestMasterID, ROW_NUMBER() OVER (PARTITION BY AccYear ORDER BY SaleRequestDate, SaleRequestNo, SaleRequestMasterID) AS NID
		FROM SaleRequestMaster) AS PPT ON SaleRequestMaster.GSaleRequestMasterID = PPT.GSaleRequestMasterID
END";
            // This must run before the unique index below, because SQL Server refuses to build a
            // unique index while duplicate key pairs exist.
            ExecuteCommand(sqlCommand);

            // From here on, the database itself rejects a second request with the same
            // SaleRequestNo in the same AccYear. This applies equally to the insert procedure and
            // to an update that changes either column.
            sqlCommand = @"CREATE UNIQUE NONCLUSTERED INDEX IX_SaleRequestMaster_No ON dbo.SaleRequestMaster
(
	SaleRequestNo,
	AccYear
) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            // IGNORE_DUP_KEY = OFF makes a duplicate insert or update fail with an error rather
            // than being skipped with a warning.
            ExecuteCommand(sqlCommand);

            // Seeds status codes 1 to 6 in one batch. The names are stored as given, and the
            // listing procedures below refer to these rows only by their codes.
            sqlCommand = @"INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (1, N'ثبت شده')
                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (2, N'ارسال به تولید')
                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (3, N'تائید شده')
                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (4, N'تبدیل به فاکتور')
                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (5, N'تبدیل به پیش فاکتور')
                    INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (6, N'تبدیل به حواله انبار')";
            ExecuteCommand(sqlCommand);

            // Codes 8, 9 and 11 are inserted through separate ExecuteCommand calls, so each can
            // succeed or be rejected on its own.
            sqlCommand = @"INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (8, N'پیگیری')";
            ExecuteCommand(sqlCommand);

            // The result of this insert decides whether the following block runs. The two updates
            // therefore happen only when ExecuteCommand reports success for adding code 9.
            sqlCommand = @"INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (9, N'ابطال شده')";
            if (ExecuteCommand(sqlCommand))
            {
                // Resets the name of code 3, then moves every request currently at code 3 to code
                // 9. Because of this order, code 3 is left with no requests once the block
                // finishes.
                sqlCommand = @"UPDATE SaleRequestStatus SET SaleRequestStatusName = N'تائید شده' WHERE SaleRequestStatusCode = 3";
                ExecuteCommand(sqlCommand);

                sqlCommand = @"UPDATE SaleRequestMaster SET SaleRequestStatusCode = 9 WHERE SaleRequestStatusCode = 3";
                ExecuteCommand(sqlCommand);
            }

            // Code 11 is added last and is not named by either listing procedure below, so it
            // appears there only when passed directly as @StatusCode.
            sqlCommand = @"INSERT INTO SaleRequestStatus (SaleRequestStatusCode, SaleRequestStatusName) VALUES (11, N'لغو شده')";
            ExecuteCommand(sqlCommand);

            // Like CurrencyRate, ForceVAT is NOT NULL with a named default, so existing rows get
            // 0. The insert and update procedures also default @ForceVAT to 0.
            sqlCommand = "ALTER TABLE dbo.SaleRequestMaster ADD ForceVAT BIT NOT NULL CONSTRAINT DF_SaleRequestMaster_ForceVAT DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(sqlCommand);

            // CancelBy is joined to TUA_User in the view to produce CancelByName. Neither the
            // insert nor the update procedure below writes CancelBy or CancelDate.
            sqlCommand = @"ALTER TABLE dbo.SaleRequestMaster ADD
    CancelBy uniqueidentifier NULL,
    CancelDate nvarchar(10) NULL";
            ExecuteCommand(sqlCommand);

            // The view is a UNION ALL of two branches split on IsPersonal. Rows with IsPersonal =
            // 1 take their customer from tblEmploy; all other rows take it from tblCustomer.
            // Because UNION ALL matches columns by position, the employee branch supplies
            // constants such as '' AS Mobile and 0 AS Credit for customer-only columns. Any column
            // added to one branch must be added at the same position in the other.
            sqlCommand = @"ALTER VIEW [dbo].[View_SaleRequestMaster]
AS
SELECT  SRM.SaleRequestMasterID, SRM.GSaleRequestMasterID, SRM.SaleRequestNo, TahvilDate, SRM.SaleRequestDate, SRM.GBranchID, SRM.ForceVAT,
    SRM.ReceiptTypeCode, SRM.GInvId, InvCode, InvName, SRM.SaleRequestStatusCode, SRM.TypeSaleCode, Branches.BranchName,
    SRM.TransferLocationCode, SRM.AccYear, SRM.Descriptions, SRM.CreditDuration, '' AS NationalID, SRM.AtfNo, SRM.GSubDetailID5,
    SRM.IsPersonal, SRM.GSubDetailID4, SRM.GCustomerID, EMP.empCode AS CustNo, EMP.empName + ' ' + EMP.empFamily AS CustName,
    EMP.empAddress AS [Address], EMP.empTel AS Phone, '' AS Mobile, '' AS FaxNo, NULL AS SubDetailID, 0 AS Status, 0 AS SaleStatus,
    '' AS EshterakNo, 0 AS Credit, 0 AS CreditChkd, '' AS CompanyName, '' AS EconomNo, '' AS RegistNo, '' AS PostCode, NULL AS GProvinceID,
    NULL AS GCityID, '' AS Email, '' AS WebSite, '' AS CustDesc, '' AS CityTelCode, '' AS Semat, 0 AS UserCount, 2 AS CustTypeCode,
    0 AS CallStatus, '' AS CallWithEmailSend, '' AS CallWithFax, '' AS CallWithLetter, '' AS CallWithTel, NULL AS GCrmIndustryID,
    '' AS Ranking, '' AS CityNameFarsi, '' AS ProvinceName, '' AS CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate,
    SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy, SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName,
    TUA_User_2.uName AS OkByName, T1.VizitorName, SRM.UserId, SRM.GCompanyID,[SaleRequestDescript1], [SaleRequestDescript2],[SaleRequestDescript3]
    ,[SaleRequestDescript4],[SaleRequestDescript5], SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber,
    Cust.CustName AS CustVendorName, SaleRequestStatusName, SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID,
	Distributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo, Sr.SubDetailName AS ContractName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
	SRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID, Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate,
    SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate, SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice,
	SRM.CancelBy, SRM.CancelDate, Cb.uName AS CancelByName
FROM dbo.SaleRequestMaster AS SRM INNER JOIN dbo.tblEmploy AS EMP ON SRM.GCustomerID = EMP.GempID LEFT OUTER JOIN
    dbo.TUA_User ON SRM.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON SRM.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON SRM.GLastUpdatedBy = TUA_User_1.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Distributor ON SRM.GDistributorID = Distributor.GuCode LEFT OUTER JOIN
    dbo.Branches ON SRM.GBranchID = Branches.GBranchID LEFT OUTER JOIN
    dbo.CustVendor  ON SRM.GCustVendorID = CustVendor.GCustVendorID LEFT OUTER JOIN
    dbo.tblCustomer AS Cust ON Cust.GCustomerID = dbo.CustVendor.GCustomerID LEFT OUTER JOIN
    dbo.tblInv ON SRM.GInvId = dbo.tblInv.GCustomerID OUTER APPLY
    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV1.GSaleRequestId
        FROM  dbo.SaleRequestToVisitor PTV1 INNER JOIN View_AllVisitors ON PTV1.GVisitorID = View_AllVisitors.GVisitorID
        WHERE PTV1.GSaleRequestId = SRM.GSaleRequestMasterID) T1 LEFT OUTER JOIN
    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode LEFT OUTER JOIN
    SaleRequestStatus ON SRM.SaleRequestStatusCode = SaleRequestStatus.SaleRequestStatusCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID LEFT OUTER JOIN
    dbo.TUA_User AS Cb ON SRM.CancelBy = Cb.GuCode
WHERE  SRM.IsPersonal = 1
UNION ALL
SELECT SRM.SaleRequestMasterID, SRM.GSaleRequestMasterID, SRM.SaleRequestNo, TahvilDate, SRM.SaleRequestDate, SRM.GBranchID, SRM.ForceVAT, SRM.ReceiptTypeCode,
	SRM.GInvId, InvCode, InvName, SRM.SaleRequestStatusCode, SRM.TypeSaleCode, Branches.BranchName, SRM.TransferLocationCode, SRM.AccYear,
    SRM.Descriptions, SRM.CreditDuration, Cust.NationalID, SRM.AtfNo, SRM.GSubDetailID5, SRM.IsPersonal, SRM.GSubDetailID4, Cust.GCustomerID,
    Cust.CustNo, Cust.CustName, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.GSubDetailID, Cust.Status, Cust.SaleStatus, Cust.EshterakNo,
    Cust.Credit, Cust.CreditChkd, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.GProvinceID, Cust.GCityID, Cust.Email,
    Cust.WebSite, Cust.CustDesc, Cust.CityTelCode, Cust.Semat, Cust.UserCount, Cust.CustTypeCode, Cust.CallStatus, Cust.CallWithEmailSend,
    Cust.CallWithFax, Cust.CallWithLetter, Cust.CallWithTel, Cust.GCrmIndustryID, Cust.Ranking, dbo.Cities.CityNameFarsi, dbo.Province.ProvinceName,
    dbo.CrmIndustry.CrmIndustryTitle, SRM.TotalSumEfect, SRM.GCreatedBy, SRM.CreatedDate, SRM.GLastUpdatedBy, SRM.LastUpdatedDate, SRM.GOkBy,
    SRM.OkDate, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, TUA_User_2.uName AS OkByName, T2.VizitorName,
    SRM.UserId, SRM.GCompanyID,[SaleRequestDescript1], [SaleRequestDescript2],[SaleRequestDescript3], [SaleRequestDescript4],[SaleRequestDescript5],
    SRM.SaleRequestTypeCode, SaleRequestTypeName, SRM.GCustVendorID, SRM.RequestNumber, TbCust.CustName AS CustVendorName, SaleRequestStatusName,
    SRM.GOrderStockID, SRM.CreatedTime, SRM.LastUpdatedTime, SRM.OkTime, GDistributorID, Distributor.[uID] AS DistributorName, Sr.SubDetailCode AS ContractNo,
	Sr.SubDetailName AS ContractName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, SRM.GContractId, SRM.CenterProjectId1, SRM.CenterProjectId2, SRM.MasrafUnitId, SRM.GCurrencyTypeID,
    Cu.CurrencyTypeName, SRM.CurrencyRate, SRM.EstelamDate, SRM.EstelamNo, SRM.RequestMan, SRM.FaniExpireDate, SRM.MaliExpireDate, SRM.MohlatTahvilDate,
    SRM.MainTahvilDate, SRM.PenaltyPercent, SRM.PenaltyPrice, SRM.CancelBy, SRM.CancelDate, Cb.uName AS CancelByName
FROM  dbo.SaleRequestMaster AS SRM INNER JOIN
    dbo.tblCustomer AS Cust ON SRM.GCustomerID = Cust.GCustomerID INNER JOIN
    SaleRequestType ON SaleRequestType.SaleRequestTypeCode = SRM.SaleRequestTypeCode INNER JOIN
    SaleRequestStatus ON SRM.SaleRequestStatusCode = SaleRequestStatus.SaleRequestStatusCode LEFT OUTER JOIN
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
    (SELECT TOP 1 View_AllVisitors.VizitorName, PTV.GSaleRequestId
        FROM  dbo.SaleRequestToVisitor PTV INNER JOIN View_AllVisitors ON PTV.GVisitorID = View_AllVisitors.GVisitorID
        WHERE PTV.GSaleRequestId = SRM.GSaleRequestMasterID) T2 LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sr ON SRM.GContractId = Sr.GSubDetailID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON SRM.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON SRM.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON SRM.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.CurrencyType AS Cu ON SRM.GCurrencyTypeID = Cu.GCurrencyTypeID LEFT OUTER JOIN
    dbo.TUA_User AS Cb ON SRM.CancelBy = Cb.GuCode
WHERE  ISNULL(SRM.IsPersonal, 0) = 0";
            // Rows whose IsPersonal is NULL fall into the second branch through ISNULL, so each
            // request appears in at most one branch. The first branch inner-joins only tblEmploy
            // and left-joins type and status. The second inner-joins tblCustomer, SaleRequestType
            // and SaleRequestStatus, so a non-personal request lacking a matching type or status
            // row is absent from the view. OUTER APPLY with TOP 1 adds at most one visitor name
            // per request without multiplying rows.
            ExecuteCommand(sqlCommand);

            // The insert procedure creates the GUID key itself with NEWID and returns it as a
            // one-row result set named GSaleRequestMasterID, so callers must read that result to
            // learn the new key. Parameters for the newer columns all have defaults, so callers
            // that omit them still run and store NULL, '' or 0. SET NOCOUNT ON keeps row-count
            // messages out of the results.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleRequestMasterInsert]
(
    @SaleRequestNo nvarchar(50),
    @SaleRequestDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleRequestStatusCode tinyint,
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
    @SaleRequestDescript1 nvarchar(500),
    @SaleRequestDescript2 nvarchar(500),
    @SaleRequestDescript3 nvarchar(500),
    @SaleRequestDescript4 nvarchar(500),
    @SaleRequestDescript5 nvarchar(500),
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
	@PenaltyPrice decimal(18, 0) = 0,
    @ForceVAT bit = 0
)
AS
SET NOCOUNT ON
DECLARE @GSaleRequestMasterID uniqueidentifier
SET @GSaleRequestMasterID = NEWID()
INSERT INTO [SaleRequestMaster] (
    [GSaleRequestMasterID],
    [SaleRequestNo],
    [SaleRequestDate],
    [GBranchID],
    [GCustomerID],
    [ReceiptTypeCode],
    [SaleRequestStatusCode],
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
    [SaleRequestDescript1],
    [SaleRequestDescript2],
    [SaleRequestDescript3],
    [SaleRequestDescript4],
    [SaleRequestDescript5],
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
	[PenaltyPrice],
    [ForceVAT]
) VALUES (
    @GSaleRequestMasterID,
    @SaleRequestNo,
    @SaleRequestDate,
    @GBranchID,
    @GCustomerID,
    @ReceiptTypeCode,
    @SaleRequestStatusCode,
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
    @SaleRequestDescript1,
    @SaleRequestDescript2,
    @SaleRequestDescript3,
    @SaleRequestDescript4,
    @SaleRequestDescript5,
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
	@PenaltyPrice,
    @ForceVAT
)
SELECT @GSaleRequestMasterID AS GSaleRequestMasterID";
            // If the SaleRequestNo and AccYear pair already exists, the unique index created above
            // makes the INSERT fail and no key is returned.
            ExecuteCommand(sqlCommand);

            // The update matches on GSaleRequestMasterID and overwrites every column in its SET
            // list, including the newer ones. An omitted optional parameter therefore resets its
            // column to the default instead of leaving it unchanged. GCreatedBy, CreatedDate,
            // GOkBy, OkDate, CreatedTime and GCompanyID are not in the SET list, so they keep
            // their values from insert.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleRequestMasterUpdate]
(
    @GSaleRequestMasterID uniqueidentifier,
    @SaleRequestNo nvarchar(50),
    @SaleRequestDate char(10),
    @GBranchID uniqueidentifier,
    @GCustomerID uniqueidentifier,
    @ReceiptTypeCode tinyint,
    @SaleRequestStatusCode tinyint,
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
    @SaleRequestDescript1 nvarchar(500),
    @SaleRequestDescript2 nvarchar(500),
    @SaleRequestDescript3 nvarchar(500),
    @SaleRequestDescript4 nvarchar(500),
    @SaleRequestDescript5 nvarchar(500),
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
	@PenaltyPrice decimal(18, 0) = 0,
    @ForceVAT bit = 0
)
AS
SET NOCOUNT ON
UPDATE
    [SaleRequestMaster]
SET
    [SaleRequestNo] = @SaleRequestNo,
    [SaleRequestDate] = @SaleRequestDate,
    [GBranchID] = @GBranchID,
    [GCustomerID] = @GCustomerID,
    [ReceiptTypeCode] = @ReceiptTypeCode,
    [SaleRequestStatusCode] = @SaleRequestStatusCode,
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
    [SaleRequestDescript1] = @SaleRequestDescript1,
    [SaleRequestDescript2] = @SaleRequestDescript2,
    [SaleRequestDescript3] = @SaleRequestDescript3,
    [SaleRequestDescript4] = @SaleRequestDescript4,
    [SaleRequestDescript5] = @SaleRequestDescript5,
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
	[PenaltyPrice] = @PenaltyPrice,
	[ForceVAT] = @ForceVAT
WHERE [GSaleRequestMasterID] = @GSaleRequestMasterID";
            // An unknown GSaleRequestMasterID matches no row, so the update changes nothing and
            // raises no error.
            ExecuteCommand(sqlCommand);

            // Lists requests of @AccYear plus status 1 requests from any year. Results are limited
            // to rows whose GCreatedBy is listed under @ParentGuCode in TUA_ChildUser with CanView
            // = 1. The left join adds the Visitors column and keeps requests that have none.
            // Six-digit zero-padded numbers, as produced by the renumbering, sort highest first
            // under this string ordering.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleRequestMasterSelectAll]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Srm.*, Visitors
FROM  dbo.View_SaleRequestMaster AS Srm LEFT OUTER JOIN View_SaleRequestToVisitor AS Srtv ON Srm.GSaleRequestMasterID = Srtv.GSaleRequestId
WHERE (AccYear = @AccYear OR SaleRequestStatusCode = 1) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)
ORDER By SaleRequestNo DESC";
            ExecuteCommand(sqlCommand);

            // Creating the procedure first ensures it exists, because SQL Server rejects ALTER
            // PROCEDURE for a missing procedure. Where it already exists, this CREATE is rejected
            // instead, and the ALTER below still sets the final body.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_SaleRequestMasterSelectByStatus]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier,
    @StatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT  *
FROM    dbo.View_SaleRequestMaster
WHERE (AccYear = @AccYear OR SaleRequestStatusCode = 1) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND
        SaleRequestStatusCode = @StatusCode
ORDER By SaleRequestNo DESC";
            ExecuteCommand(sqlCommand);

            // In the final body, code 8 is always included, and @StatusCode = 1 widens the match
            // to codes 1, 3, 6 and 8. Codes 1, 3 and 8 also bypass the year filter. Example:
            // @StatusCode = 4 returns code 4 rows of @AccYear plus code 8 rows of any year.
            // @StatusCode = 1 returns codes 1, 3 and 8 from any year, and code 6 only from
            // @AccYear.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleRequestMasterSelectByStatus]
(
    @AccYear int,
    @ParentGuCode uniqueidentifier,
    @StatusCode tinyint
)
AS
SET NOCOUNT ON
SELECT Srm.*, Visitors
FROM  dbo.View_SaleRequestMaster AS Srm LEFT OUTER JOIN View_SaleRequestToVisitor AS Srtv ON Srm.GSaleRequestMasterID = Srtv.GSaleRequestId
WHERE (AccYear = @AccYear OR SaleRequestStatusCode IN (1, 3, 8)) AND
        GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1) AND
        (SaleRequestStatusCode = @StatusCode OR SaleRequestStatusCode = 8 OR (@StatusCode = 1 AND SaleRequestStatusCode IN (1, 3, 6, 8)))
ORDER By SaleRequestNo DESC";
            // As in the SelectAll procedure, a request whose GCreatedBy is NULL or not listed as
            // visible for the parent user is never returned, whatever its status.
            ExecuteCommand(sqlCommand);
        }
    }
}
