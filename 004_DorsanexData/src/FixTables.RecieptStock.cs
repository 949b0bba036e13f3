/*
 * Brings the goods-receipt table tblReceiptStock up to the shape the rest of the data layer
 * expects by sending a fixed sequence of SQL statements through ExecuteCommand. It first adds and
 * widens columns and fills values for existing rows. It then renumbers duplicate receipt numbers
 * so that a unique index can be built. Last, it redefines the two insert procedures, the update
 * procedure and View_ReceiptStock. Order matters: the procedures and the view name the new
 * columns, so they come after the ALTER TABLE steps, and the index comes after the renumbering.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {


        /// <summary>
        /// Runs every schema step for tblReceiptStock in one pass, each as its own ExecuteCommand
        /// call, so each statement sees the changes made by the earlier ones. The only state it
        /// keeps is the single command string it reuses.
        /// </summary>
        private void RecieptStock()
        {
            // Adds the prepayment amount and its account and tafzil links. PishPardakhtPrice is
            // NOT NULL with a default, so SQL Server fills every existing row with 0. The four
            // link columns are nullable and start as NULL.
            string _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD
	PishPardakhtPrice decimal(18, 0) NOT NULL CONSTRAINT DF_tblReceiptStock_PishDaryaftPrice DEFAULT ((0)),
	GPishPardakhtAccId uniqueidentifier NULL,
	GPishPardakhtTafzilId uniqueidentifier NULL,
	GPishPardakhtTafzilId5 uniqueidentifier NULL,
	GPishPardakhtTafzilId6 uniqueidentifier NULL";
            ExecuteCommand(_SqlCmd);

            // Stores the discount as a percentage with two decimals, so 12.5 is stored as 12.50,
            // and existing rows get 0 from the default. It sits beside the whole-number Discount
            // amount, which the procedures below still write separately.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD DiscountPercent decimal(18, 2) NOT NULL CONSTRAINT DF_tblReceiptStock_DiscountPercent DEFAULT 0";
            ExecuteCommand(_SqlCmd);

            // Adds nullable links to a sale request, two project centers and a consumption unit.
            // Existing rows get NULL, and the view's LEFT joins turn that into NULL codes and
            // names rather than dropping the row.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(_SqlCmd);

            // Adds a nullable buy-request link, which the view joins to BuyRequest to expose
            // RequestNumber.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD GBuyRequestId uniqueidentifier NULL";
            ExecuteCommand(_SqlCmd);

            // The branch link must exist before the CreateBySaleRetFactor backfill below, which
            // tests it for NULL or the zero GUID.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD GBranchId uniqueidentifier NULL";
            ExecuteCommand(_SqlCmd);

            // If any financial year holds a receipt number more than once, every receipt in every
            // year is renumbered, not only the duplicated ones. ROW_NUMBER restarts at 1 for each
            // FinancialYear and orders by ReceiptStockDate, then the old number, then
            // ReceiptStockID, so receipts with equal dates keep their previous relative order.
            // Numbers are left-padded to six digits: a year with three receipts gets '000001',
            // '000002' and '000003', and row 12 becomes RIGHT('00000012', 6) = '000012'. If no
            // duplicate exists, the block changes nothing.
            _SqlCmd = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblReceiptStock] GROUP BY FinancialYear, ReceiptStockNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblReceiptStock SET [ReceiptStockNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblReceiptStock INNER JOIN (
		SELECT GReceiptStockID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY ReceiptStockDate, ReceiptStockNo, ReceiptStockID) AS NID
		FROM tblReceiptStock) AS PPT ON tblReceiptStock.GReceiptStockID = PPT.GReceiptStockID
END";
            ExecuteCommand(_SqlCmd);

            // Enforces one ReceiptStockNo per FinancialYear from here on, and it can only be built
            // after the renumbering above has removed duplicate pairs. With IGNORE_DUP_KEY OFF, an
            // insert or update that repeats a number within a year fails with an error instead of
            // being silently skipped, so callers of the procedures below must supply an unused
            // number.
            _SqlCmd = @"CREATE UNIQUE NONCLUSTERED INDEX IX_ReceiptStockNo ON dbo.tblReceiptStock
	(
	ReceiptStockNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(_SqlCmd);

            // Widens the description to nvarchar(500), the same size the insert and update
            // procedures declare for @ReceiptStockDesc, so any value they accept fits the column.
            _SqlCmd = @"ALTER TABLE tblReceiptStock ALTER COLUMN ReceiptStockDesc nvarchar(500)";
            ExecuteCommand(_SqlCmd);


            // Adds the offline flag, and the NOT NULL default fills existing rows with 0. Both
            // insert procedures write it, but the update procedure leaves it out, so it keeps the
            // value set when the row was created.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD IsOffline bit NOT NULL CONSTRAINT DF_tblReceiptStock_IsOffline DEFAULT 0";
            ExecuteCommand(_SqlCmd);

            // The default first marks every existing row as 1. The two updates that follow change
            // this only for receive kind 6, so rows of all other kinds keep 1.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD CreateBySaleRetFactor bit NOT NULL CONSTRAINT DF_tblReceiptStock_CreateBySaleRetFactor DEFAULT CAST(1 AS BIT)";
            ExecuteCommand(_SqlCmd);

            // Clears the flag for kind-6 receipts that no SaleReturnFactorMaster row points to. If
            // the subquery returns any NULL GRecieptStockId, NOT IN matches no rows and nothing is
            // cleared here.
            _SqlCmd = @"UPDATE tblReceiptStock SET CreateBySaleRetFactor = CAST(0 AS BIT)
WHERE ReciveKindCode = 6
	AND (GReceiptStockID NOT IN (SELECT GRecieptStockId FROM SaleReturnFactorMaster))";
            ExecuteCommand(_SqlCmd);

            // Runs after the previous update and overrides it: a kind-6 receipt whose GBranchId is
            // NULL or the zero GUID ends at 1 even when no sale return factor refers to it. Worked
            // cases: kind 6 with a branch and no return factor ends at 0; kind 6 without a branch
            // ends at 1; kind 6 referenced by a return factor stays 1 either way.
            _SqlCmd = @"UPDATE tblReceiptStock SET CreateBySaleRetFactor = CAST(1 AS BIT)
WHERE ReciveKindCode = 6 AND ISNULL(GBranchId, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000'";
            ExecuteCommand(_SqlCmd);

            // Adds the tax ID text, when it was set and by which user. All three are nullable with
            // no default, so existing rows start as NULL. None of the procedures below write or
            // reset them, and the view only reads them, joining TaxIdUserId to TUA_User for the
            // user name.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD
	TaxId nvarchar(50),
	TaxIdDateTime datetime,
	TaxIdUserId uniqueidentifier";
            ExecuteCommand(_SqlCmd);

            // Adds a flag that all three procedures write, and existing rows get 0.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD SetHandiOtherCost bit NOT NULL CONSTRAINT DF_tblReceiptStock_SetHandiOtherCost DEFAULT 0";
            ExecuteCommand(_SqlCmd);

            // Defaults to 1, and the procedures' @AutoVAT parameter also defaults to 1, so
            // existing rows and callers that omit the argument agree.
            _SqlCmd = @"ALTER TABLE dbo.tblReceiptStock ADD AutoVAT bit NOT NULL CONSTRAINT DF_tblReceiptStock_AutoVAT DEFAULT 1";
            ExecuteCommand(_SqlCmd);

            // This placeholder body exists only so that usp_ReceiptStockInsertWithId exists and
            // the ALTER PROCEDURE that follows has an object to redefine. The ALTER replaces its
            // SELECT entirely.
            _SqlCmd = @"CREATE PROCEDURE [dbo].[usp_ReceiptStockInsertWithId]
AS
SELECT TOP 1 * FROM tblReceiptStock";
            ExecuteCommand(_SqlCmd);

            // Inserts a receipt with a caller-supplied GReceiptStockID and returns no result set,
            // and SET NOCOUNT ON also suppresses the row-count message. Unlike
            // usp_tblReceiptStockInsert, it takes no @GReciveKindCode, so that column gets its
            // table default or NULL. @RegDate may be omitted, in which case it is stored as ''.
            // SentStatusCode is always inserted as NULL. @CreateBySaleRetFactor defaults to 0 even
            // though the column default is 1, and because the procedure always supplies the value,
            // an omitted argument stores 0.
            _SqlCmd = @"ALTER PROCEDURE [dbo].[usp_ReceiptStockInsertWithId]
(
    @GReceiptStockID uniqueidentifier,
    @CreateBySaleRetFactor bit = 0,
    @ReceiptStockNo nvarchar(10),
    @ReceiptStockDate nvarchar(10),
    @ReceiptStockTime nvarchar(5),
    @ReceiptStockDesc nvarchar(500),
    @RegDate nvarchar(10) = '',
    @FinancialYear int,
    @FinalStatusCode tinyint,
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @OkDate nvarchar(10),
    @AtfNo nvarchar(10),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @Tax decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GCustID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GFinalStatusCode uniqueidentifier,
    @GTransferId uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccId uniqueidentifier,
    @GInvTafzilId uniqueidentifier,
    @GInvTafzilId5 uniqueidentifier,
    @GInvTafzilId6 uniqueidentifier,
    @GBillStockID uniqueidentifier,
    @ReciveKindCode tinyint,
    @GSanadID uniqueidentifier,
    @ReceiptStockDesc1 nvarchar(500) = '',
    @ReceiptStockDesc2 nvarchar(500) = '',
    @ReceiptStockDesc3 nvarchar(500) = '',
    @ReceiptStockDesc4 nvarchar(500) = '',
    @ReceiptStockDesc5 nvarchar(500) = '',
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @GOrderStockID uniqueidentifier = NULL,
    @IsLegal bit = 0,
    @IsOffline bit = 0,
    @MashmolKindCode int = 0,
    @PishPardakhtPrice decimal(18, 0) = 0,
	@GPishPardakhtAccId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId5 uniqueidentifier = NULL,
	@GPishPardakhtTafzilId6 uniqueidentifier = NULL,
    @DiscountPercent decimal(18, 2) = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GBuyRequestId uniqueidentifier = NULL,
    @GBranchId uniqueidentifier = NULL,
    @SetHandiOtherCost bit = 0,
    @AutoVAT bit = 1
)
AS
SET NOCOUNT ON
INSERT INTO [tblReceiptStock] (
    [GReceiptStockID],
    [CreateBySaleRetFactor],
    [ReceiptStockNo],
    [ReceiptStockDate],
    [ReceiptStockTime],
    [ReceiptStockDesc],
    [RegDate],
    [FinancialYear],
    [FinalStatusCode],
    [CreatedDate],
    [LastUpdatedDate],
    [OkDate],
    [AtfNo],
    [OtherCost],
    [Discount],
    [DiscountPercent],
    [Tax],
    [GCompanyID],
    [GInvID],
    [GCustID],
    [GCreatedBy],
    [GLastUpdatedBy],
    [GOkBy],
    [GFinalStatusCode],
    [GTransferId],
    [GMoinId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GAccId],
    [GInvTafzilId],
    [GInvTafzilId5],
    [GInvTafzilId6],
    [GBillStockID],
    [ReciveKindCode],
    [GSanadID],
    [ReceiptStockDesc1],
    [ReceiptStockDesc2],
    [ReceiptStockDesc3],
    [ReceiptStockDesc4],
    [ReceiptStockDesc5],
    [TahvilGirande],
    [TahvilDahande],
    [GCurrencyTypeID],
    [CurrencyRate],
    [GOrderStockID],
    [IsLegal],
    [MashmolKindCode],
    [SentStatusCode],
    [PishPardakhtPrice],
	[GPishPardakhtAccId],
	[GPishPardakhtTafzilId],
	[GPishPardakhtTafzilId5],
	[GPishPardakhtTafzilId6],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [GBuyRequestId],
    [GBranchId],
    [IsOffline],
    [SetHandiOtherCost],
    [AutoVAT]
) VALUES (
    @GReceiptStockID,
	@CreateBySaleRetFactor,
    @ReceiptStockNo,
    @ReceiptStockDate,
    @ReceiptStockTime,
    @ReceiptStockDesc,
    @RegDate,
    @FinancialYear,
    @FinalStatusCode,
    @CreatedDate,
    @LastUpdatedDate,
    @OkDate,
    @AtfNo,
    @OtherCost,
    @Discount,
    @DiscountPercent,
    @Tax,
    @GCompanyID,
    @GInvID,
    @GCustID,
    @GCreatedBy,
    @GLastUpdatedBy,
    @GOkBy,
    @GFinalStatusCode,
    @GTransferId,
    @GMoinId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GAccId,
    @GInvTafzilId,
    @GInvTafzilId5,
    @GInvTafzilId6,
    @GBillStockID,
    @ReciveKindCode,
    @GSanadID,
    @ReceiptStockDesc1,
    @ReceiptStockDesc2,
    @ReceiptStockDesc3,
    @ReceiptStockDesc4,
    @ReceiptStockDesc5,
    @TahvilGirande,
    @TahvilDahande,
    @GCurrencyTypeID,
    @CurrencyRate,
    @GOrderStockID,
    @IsLegal,
    @MashmolKindCode,
    NULL,
    @PishPardakhtPrice,
	@GPishPardakhtAccId,
	@GPishPardakhtTafzilId,
	@GPishPardakhtTafzilId5,
	@GPishPardakhtTafzilId6,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @GBuyRequestId,
    @GBranchId,
    @IsOffline,
    @SetHandiOtherCost,
    @AutoVAT
)";
            ExecuteCommand(_SqlCmd);

            // Performs the same insert as the WithId procedure but also writes @GReciveKindCode.
            // It ends by selecting @GReceiptStockID, so a caller reading the first result gets the
            // key back. The date parameters are char(10) here, so shorter values arrive padded
            // with spaces to ten characters. @RegDate has no default and must be passed.
            _SqlCmd = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockInsert]
(
    @GReceiptStockID uniqueidentifier,
    @CreateBySaleRetFactor bit = 0,
    @ReceiptStockNo nvarchar(10),
    @ReceiptStockDate nvarchar(10),
    @ReceiptStockTime nvarchar(5),
    @ReceiptStockDesc nvarchar(500),
    @RegDate nvarchar(10),
    @FinancialYear int,
    @FinalStatusCode tinyint,
    @CreatedDate char(10),
    @LastUpdatedDate char(10),
    @OkDate char(10),
    @AtfNo nvarchar(10),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @Tax decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GCustID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GFinalStatusCode uniqueidentifier,
    @GTransferId uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccId uniqueidentifier,
    @GInvTafzilId uniqueidentifier,
    @GInvTafzilId5 uniqueidentifier,
    @GInvTafzilId6 uniqueidentifier,
    @GBillStockID uniqueidentifier,
    @GReciveKindCode uniqueidentifier,
    @ReciveKindCode tinyint,
    @GSanadID uniqueidentifier,
    @ReceiptStockDesc1 nvarchar(500) = '',
    @ReceiptStockDesc2 nvarchar(500) = '',
    @ReceiptStockDesc3 nvarchar(500) = '',
    @ReceiptStockDesc4 nvarchar(500) = '',
    @ReceiptStockDesc5 nvarchar(500) = '',
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @GOrderStockID uniqueidentifier = NULL,
    @IsLegal bit = 0,
    @IsOffline bit = 0,
    @MashmolKindCode int = 0,
    @PishPardakhtPrice decimal(18, 0) = 0,
	@GPishPardakhtAccId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId5 uniqueidentifier = NULL,
	@GPishPardakhtTafzilId6 uniqueidentifier = NULL,
    @DiscountPercent decimal(18, 2) = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GBuyRequestId uniqueidentifier = NULL,
    @GBranchId uniqueidentifier = NULL,
    @SetHandiOtherCost bit = 0,
    @AutoVAT bit = 1
)
AS
SET NOCOUNT ON
INSERT INTO [tblReceiptStock] (
    [GReceiptStockID],
    [CreateBySaleRetFactor],
    [ReceiptStockNo],
    [ReceiptStockDate],
    [ReceiptStockTime],
    [ReceiptStockDesc],
    [RegDate],
    [FinancialYear],
    [FinalStatusCode],
    [CreatedDate],
    [LastUpdatedDate],
    [OkDate],
    [AtfNo],
    [OtherCost],
    [Discount],
    [DiscountPercent],
    [Tax],
    [GCompanyID],
    [GInvID],
    [GCustID],
    [GCreatedBy],
    [GLastUpdatedBy],
    [GOkBy],
    [GFinalStatusCode],
    [GTransferId],
    [GMoinId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GAccId],
    [GInvTafzilId],
    [GInvTafzilId5],
    [GInvTafzilId6],
    [GBillStockID],
    [GReciveKindCode],
    [ReciveKindCode],
    [GSanadID],
    [ReceiptStockDesc1],
    [ReceiptStockDesc2],
    [ReceiptStockDesc3],
    [ReceiptStockDesc4],
    [ReceiptStockDesc5],
    [TahvilGirande],
    [TahvilDahande],
    [GCurrencyTypeID],
    [CurrencyRate],
    [GOrderStockID],
    [IsLegal],
    [MashmolKindCode],
    [SentStatusCode],
    [PishPardakhtPrice],
	[GPishPardakhtAccId],
	[GPishPardakhtTafzilId],
	[GPishPardakhtTafzilId5],
	[GPishPardakhtTafzilId6],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [GBuyRequestId],
    [GBranchId],
    [IsOffline],
    [SetHandiOtherCost],
    [AutoVAT]
) VALUES (
    @GReceiptStockID,
    @CreateBySaleRetFactor,
    @ReceiptStockNo,
    @ReceiptStockDate,
    @ReceiptStockTime,
    @ReceiptStockDesc,
    @RegDate,
    @FinancialYear,
    @FinalStatusCode,
    @CreatedDate,
    @LastUpdatedDate,
    @OkDate,
    @AtfNo,
    @OtherCost,
    @Discount,
    @DiscountPercent,
    @Tax,
    @GCompanyID,
    @GInvID,
    @GCustID,
    @GCreatedBy,
    @GLastUpdatedBy,
    @GOkBy,
    @GFinalStatusCode,
    @GTransferId,
    @GMoinId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GAccId,
    @GInvTafzilId,
    @GInvTafzilId5,
    @GInvTafzilId6,
    @GBillStockID,
    @GReciveKindCode,
    @ReciveKindCode,
    @GSanadID,
    @ReceiptStockDesc1,
    @ReceiptStockDesc2,
    @ReceiptStockDesc3,
    @ReceiptStockDesc4,
    @ReceiptStockDesc5,
    @TahvilGirande,
    @TahvilDahande,
    @GCurrencyTypeID,
    @CurrencyRate,
    @GOrderStockID,
    @IsLegal,
    @MashmolKindCode,
    NULL,
    @PishPardakhtPrice,
	@GPishPardakhtAccId,
	@GPishPardakhtTafzilId,
	@GPishPardakhtTafzilId5,
	@GPishPardakhtTafzilId6,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @GBuyRequestId,
    @GBranchId,
    @IsOffline,
    @SetHandiOtherCost,
    @AutoVAT
)
SELECT @GReceiptStockID AS GReceiptStockID";
            ExecuteCommand(_SqlCmd);

            // Overwrites every listed column of the row whose GReceiptStockID matches. An unknown
            // id updates nothing and raises no error. CreateBySaleRetFactor, IsOffline and the
            // TaxId columns are not in the SET list and keep their stored values, while
            // SentStatusCode is reset to NULL on every update. Optional parameters fall back to
            // their defaults, so omitting one such as @DiscountPercent writes 0 over the stored
            // value instead of keeping it. The unique index still applies when the number or year
            // changes.
            _SqlCmd = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockUpdate]
(
    @GReceiptStockID uniqueidentifier,
    @ReceiptStockNo nchar(10),
    @ReceiptStockDate nchar(10),
    @ReceiptStockTime nvarchar(5),
    @ReceiptStockDesc nvarchar(500),
    @RegDate nchar(10),
    @FinancialYear int,
    @FinalStatusCode tinyint,
    @CreatedDate char(10),
    @LastUpdatedDate char(10),
    @OkDate char(10),
    @AtfNo nvarchar(10),
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @Tax decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GCustID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GFinalStatusCode uniqueidentifier,
    @GTransferId uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GAccId uniqueidentifier,
    @GInvTafzilId uniqueidentifier,
    @GInvTafzilId5 uniqueidentifier,
    @GInvTafzilId6 uniqueidentifier,
    @GBillStockID uniqueidentifier,
    @GReciveKindCode uniqueidentifier,
    @ReciveKindCode tinyint,
    @GSanadID uniqueidentifier,
    @ReceiptStockDesc1 nvarchar(500) = '',
    @ReceiptStockDesc2 nvarchar(500) = '',
    @ReceiptStockDesc3 nvarchar(500) = '',
    @ReceiptStockDesc4 nvarchar(500) = '',
    @ReceiptStockDesc5 nvarchar(500) = '',
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GCurrencyTypeID uniqueidentifier = NULL,
    @CurrencyRate money = 0,
    @GOrderStockID uniqueidentifier = NULL,
    @IsLegal bit = 0,
    @MashmolKindCode int = 0,
    @PishPardakhtPrice decimal(18, 0) = 0,
	@GPishPardakhtAccId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId uniqueidentifier = NULL,
	@GPishPardakhtTafzilId5 uniqueidentifier = NULL,
	@GPishPardakhtTafzilId6 uniqueidentifier = NULL,
    @DiscountPercent decimal(18, 2) = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GBuyRequestId uniqueidentifier = NULL,
    @GBranchId uniqueidentifier = NULL,
    @SetHandiOtherCost bit = 0,
    @AutoVAT bit = 1
)
AS
SET NOCOUNT ON
UPDATE
    [tblReceiptStock]
SET
    [ReceiptStockNo] = @ReceiptStockNo,
    [ReceiptStockDate] = @ReceiptStockDate,
    [ReceiptStockTime] = @ReceiptStockTime,
    [ReceiptStockDesc] = @ReceiptStockDesc,
    [RegDate] = @RegDate,
    [FinancialYear] = @FinancialYear,
    [FinalStatusCode] = @FinalStatusCode,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedDate] = @LastUpdatedDate,
    [OkDate] = @OkDate,
    [AtfNo] = @AtfNo,
    [OtherCost] = @OtherCost,
    [Discount] = @Discount,
    [DiscountPercent] = @DiscountPercent,
    [Tax] = @Tax,
    [GCompanyID] = @GCompanyID,
    [GInvID] = @GInvID,
    [GCustID] = @GCustID,
    [GCreatedBy] = @GCreatedBy,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [GOkBy] = @GOkBy,
    [GFinalStatusCode] = @GFinalStatusCode,
    [GTransferId] = @GTransferId,
    [GMoinId] = @GMoinId,
    [GTafzil5Id] = @GTafzil5Id,
    [GTafzil6Id] = @GTafzil6Id,
    [GAccId] = @GAccId,
    [GInvTafzilId] = @GInvTafzilId,
    [GInvTafzilId5] = @GInvTafzilId5,
    [GInvTafzilId6] = @GInvTafzilId6,
    [GBillStockID] = @GBillStockID,
    [GReciveKindCode] = @GReciveKindCode,
    [ReciveKindCode] = @ReciveKindCode,
    [GSanadID] = @GSanadID,
    [ReceiptStockDesc1] = @ReceiptStockDesc1,
    [ReceiptStockDesc2] = @ReceiptStockDesc2,
    [ReceiptStockDesc3] = @ReceiptStockDesc3,
    [ReceiptStockDesc4] = @ReceiptStockDesc4,
    [ReceiptStockDesc5] = @ReceiptStockDesc5,
    [TahvilGirande] = @TahvilGirande,
    [TahvilDahande] = @TahvilDahande,
    [GCurrencyTypeID] = @GCurrencyTypeID,
    [CurrencyRate] = @CurrencyRate,
    [GOrderStockID] = @GOrderStockID,
    [IsLegal] = @IsLegal,
    [MashmolKindCode] = @MashmolKindCode,
    [SentStatusCode] = NULL,
    [PishPardakhtPrice] = @PishPardakhtPrice,
	[GPishPardakhtAccId] = @GPishPardakhtAccId,
	[GPishPardakhtTafzilId] = @GPishPardakhtTafzilId,
	[GPishPardakhtTafzilId5] = @GPishPardakhtTafzilId5,
	[GPishPardakhtTafzilId6] = @GPishPardakhtTafzilId6,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [GBuyRequestId] = @GBuyRequestId,
    [GBranchId] = @GBranchId,
    [SetHandiOtherCost] = @SetHandiOtherCost,
    [AutoVAT] = @AutoVAT
WHERE
    [GReceiptStockID] = @GReceiptStockID";
            ExecuteCommand(_SqlCmd);

            // Redefines the reporting view so it also returns the added columns. Every join is
            // LEFT OUTER, so each receipt appears even when a user, account, tafzil, request,
            // project or branch it names is absent, with NULL codes and names. tblSubDetailGroup,
            // tblCoding and TUA_User are joined once per reference column under separate aliases.
            // GOrderStockID is looked up in tblOrderStock, MuOrder and FOKalaOrder, and COALESCE
            // shows the first number found in that order. An APPLY that matches several rows
            // repeats the receipt once per match.
            _SqlCmd = @"ALTER VIEW [dbo].[View_ReceiptStock]
AS
SELECT rci.ReceiptStockID, rci.ReceiptStockNo, rci.ReceiptStockDate, rci.ReceiptStockDesc, rci.RegDate, rci.FinancialYear, rci.CreatedDate, rci.LastUpdatedDate, rci.OkDate,
    rci.FinalStatusCode, rci.AtfNo, rci.OtherCost, rci.Discount, rci.ReciveKindCode, rci.Tax, rci.GReceiptStockID, rci.GCompanyID, rci.GInvID, rci.GCustID, rci.GCreatedBy,
    rci.GLastUpdatedBy, rci.GOkBy, rci.GFinalStatusCode, rci.GTransferId, rci.GMoinId, rci.GTafzil5Id, rci.GTafzil6Id, rci.GAccId, rci.GInvTafzilId, rci.GInvTafzilId5,
    rci.GInvTafzilId6, rci.GBillStockID, rci.GReciveKindCode, rci.GSanadID, rci.ReceiptStockDesc1, rci.ReceiptStockDesc2, rci.ReceiptStockDesc3, rci.ReceiptStockDesc4,
    rci.ReceiptStockDesc5, rci.CurrencyRate, rci.GCurrencyTypeID, rci.GOrderStockID, rci.GPardakhtID, rci.IsLegal, rci.MashmolKindCode, rci.ReceiptStockTime,
    rci.SentStatusCode, rci.TahvilDahande, rci.TahvilGirande, rci.PishPardakhtPrice, rci.GPishPardakhtAccId, rci.GPishPardakhtTafzilId, rci.GPishPardakhtTafzilId5,
    rci.GPishPardakhtTafzilId6, rci.DiscountPercent, rci.DeletedBy, rci.DeletedDate, rci.GSaleRequestID, rci.CenterProjectId1, rci.CenterProjectId2, rci.MasrafUnitId,
    OkBy.uName AS OkByName, dbo.tblCoding.AccCode AS MoinCode, dbo.tblCoding.AccName AS MoinName, tblCoding_1.AccCode, tblCoding_1.AccName, rci.GBuyRequestId,
    dbo.View_Inv.InvCode, dbo.View_Inv.InvName, lastu.uName AS LastUpdatedByName, dbo.View_Inv.GAccID AS InvGAccID, dbo.View_Inv.GTafzilID AS InvGTafzilID,
    dbo.View_Inv.GTafzilID5 AS InvGTafzilID5, dbo.View_Inv.GTafzilID6 AS InvGTafzilID6, dbo.View_Inv.GKasrAccID AS InvGKasrAccID, Br.RequestNumber,
    dbo.View_Inv.GKasrTafzilID AS InvGKasrTafzilID, dbo.View_Inv.GKasrTafzilID5 AS InvGKasrTafzilID5, dbo.View_Inv.GKasrTafzilID6 AS InvGKasrTafzilID6,
    Sdtl4.SubDetailCode AS CustomerNo, Sdtl4.SubDetailName AS CustName, dbo.tblSanad.SanadNo, dbo.tblSanad.SanadDate, dbo.tblSanad.SanadDesc,
    dbo.FinalStatus.Title AS FinalStatusName, CrBy.uName, dbo.tblSanad.SanadID, dbo.StockReciveKind.ReciveKindName, Sdtl5.SubDetailCode AS Tafzil5Code,
    Sdtl5.SubDetailName AS Tafzil5Name, Sdtl6.SubDetailCode AS Tafzil6Code, Sdtl6.SubDetailName AS Tafzil6Name, cyt.CurrencyTypeName, cyt.CurrencyTypeEName,
    PishAcc.AccCode AS PishPardakhtAccCode, PishAcc.AccName AS PishPardakhtAccName, PishTafzil.SubDetailCode AS PishPardakhtTafzilCode,
    PishTafzil.SubDetailName AS PishPardakhtTafzilName, PishTafzil5.SubDetailCode AS PishPardakhtTafzilCode5,
    PishTafzil5.SubDetailName AS PishPardakhtTafzilName5, PishTafzil6.SubDetailCode AS PishPardakhtTafzilCode6,
    PishTafzil6.SubDetailName AS PishPardakhtTafzilName6, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
    rci.GBranchId, Bc.BranchCode, Bc.BranchName, Bc.GSubDetailID AS GBranchSubDetailId, rci.IsOffline, rci.CreateBySaleRetFactor, rci.TaxId, rci.TaxIdDateTime, rci.TaxIdUserId,
	Txb.uName AS TaxIdUserName, COALESCE(Ordr.OrderStockNo, MuOrdr.OrderNo, FoOrdr.OrderNo) AS OrderStockNo, rci.SetHandiOtherCost, rci.AutoVAT
FROM dbo.tblReceiptStock AS rci LEFT OUTER JOIN
    dbo.TUA_User AS OkBy ON rci.GOkBy = OkBy.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS lastu ON rci.GLastUpdatedBy = lastu.GuCode LEFT OUTER JOIN
    dbo.CurrencyType AS cyt ON rci.GCurrencyTypeID = cyt.GCurrencyTypeID LEFT OUTER JOIN
    dbo.FinalStatus ON rci.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON rci.GTafzil6Id = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON rci.GTafzil5Id = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS CrBy ON rci.GCreatedBy = CrBy.GuCode LEFT OUTER JOIN
    dbo.View_Inv ON rci.GInvID = dbo.View_Inv.GInvID LEFT OUTER JOIN
    dbo.tblCoding ON rci.GMoinId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON rci.GCustID = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS tblCoding_1 ON rci.GAccId = tblCoding_1.GAccID LEFT OUTER JOIN
    dbo.StockReciveKind ON rci.ReciveKindCode = dbo.StockReciveKind.ReciveKindCode LEFT OUTER JOIN
    dbo.tblSanad ON rci.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN
    dbo.tblCoding AS PishAcc ON rci.GPishPardakhtAccId = PishAcc.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil ON rci.GPishPardakhtTafzilId = PishTafzil.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil5 ON rci.GPishPardakhtTafzilId5 = PishTafzil5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS PishTafzil6 ON rci.GPishPardakhtTafzilId6 = PishTafzil6.GSubDetailID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON rci.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON rci.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON rci.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON rci.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.BuyRequest AS Br ON Br.GBuyRequestId = rci.GBuyRequestId LEFT OUTER JOIN
    dbo.Branches AS Bc ON Bc.GBranchId = rci.GBranchId LEFT OUTER JOIN
    dbo.TUA_User AS Txb ON rci.TaxIdUserId = Txb.GuCode OUTER APPLY
	(SELECT OrderStockNo FROM tblOrderStock WHERE GOrderStockID = rci.GOrderStockID) AS Ordr OUTER APPLY
	(SELECT OrderNo FROM MuOrder WHERE GMuOrderID = rci.GOrderStockID) AS MuOrdr OUTER APPLY
	(SELECT OrderNo FROM FOKalaOrder WHERE GKalaOrderID = rci.GOrderStockID) AS FoOrdr";
            // This must be the last step, because the view selects DiscountPercent, GBranchId, the
            // TaxId columns, SetHandiOtherCost, AutoVAT and the other added columns, and it could
            // not be altered before they exist.
            ExecuteCommand(_SqlCmd);
        }

    }
}
