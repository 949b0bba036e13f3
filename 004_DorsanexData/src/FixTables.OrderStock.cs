/*
 * Brings the order-stock table (tblOrderStock) and its database objects to a newer schema by
 * running a fixed sequence of SQL scripts through ExecuteCommand, one call per script. It first
 * adds columns and backfills one of them. It then renumbers rows so that OrderStockNo is unique
 * within each FinancialYear, and only then builds a unique index on that pair. It then redefines
 * the insert and update procedures, the View_OrderStock view and three report procedures so they
 * read or write the new columns. The order matters: every later script names columns that earlier
 * scripts add, and the index needs the renumbering to have run first.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reuses the single script1 variable for each step and sends it straight to
        /// ExecuteCommand, so each statement runs on its own rather than as part of a larger batch.
        /// </summary>
        private void OrderStock()
        {
            // Adding a NOT NULL column with a DEFAULT makes SQL Server fill every existing row
            // with that default, so after this step all existing rows have CreateBySaleFactor = 1
            // and GSaleFactorMasterId = NULL.
            var script1 = @"ALTER TABLE dbo.tblOrderStock ADD
	GSaleFactorMasterId uniqueidentifier NULL,
	CreateBySaleFactor bit NOT NULL CONSTRAINT DF_tblOrderStock_CreateBySaleFactor DEFAULT CAST(1 AS BIT)";

            // This runs apart from the UPDATE below because SQL Server compiles a whole batch
            // before running it. If both were in one batch, the UPDATE would fail with an invalid
            // column name for the columns that were not yet added.
            ExecuteCommand(script1);

            // Right after the add, every existing row has a NULL GSaleFactorMasterId, so this
            // flips all pre-existing rows to 0. Only rows inserted later keep the default of 1,
            // unless the caller passes a different value.
            script1 =
                @"UPDATE tblOrderStock SET CreateBySaleFactor = CAST(0 AS BIT) WHERE GSaleFactorMasterId IS NULL";

            ExecuteCommand(script1);

            // Both columns are nullable, so existing rows get NULL here. The insert procedure
            // below defaults IsLegal and MashmolKindCode to 0 for new rows.
            script1 = @"ALTER TABLE dbo.tblOrderStock ADD
	IsLegal bit NULL,
	MashmolKindCode int NULL";

            ExecuteCommand(script1);

            // Adds three nullable references. View_OrderStock later resolves them against
            // View_CenterProjects (twice) and MasrafUnit.
            script1 = @"ALTER TABLE dbo.tblOrderStock ADD
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(script1);

            // Renumbering runs only when some FinancialYear already holds a repeated OrderStockNo.
            // When it runs, it renumbers every row in the table, not just the repeated ones.
            // Within each year, rows are ranked by OrderStockDate, then the old OrderStockNo, then
            // OrderStockID, and the rank is left-padded to six characters. For example, rank 7
            // becomes '000007' and rank 123 becomes '000123'. RIGHT keeps only the last six
            // characters, so a rank of 1234567 would become '234567'.
            script1 = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblOrderStock] GROUP BY FinancialYear, OrderStockNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE tblOrderStock SET [OrderStockNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM tblOrderStock INNER JOIN (
		SELECT GOrderStockID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY OrderStockDate, OrderStockNo, OrderStockID) AS NID
		FROM tblOrderStock) AS PPT ON tblOrderStock.GOrderStockID = PPT.GOrderStockID
END";

            // Must finish before the index below is created, because a unique index cannot be
            // built while repeated (OrderStockNo, FinancialYear) pairs exist.
            ExecuteCommand(script1);

            // From here on, each OrderStockNo is unique within a FinancialYear. With
            // IGNORE_DUP_KEY = OFF, any insert or update that repeats an existing pair raises an
            // error and is not silently dropped. This applies to both stored procedures below.
            script1 = @"CREATE UNIQUE NONCLUSTERED INDEX IX_OrderStockNo ON dbo.tblOrderStock
	(
	OrderStockNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";

            ExecuteCommand(script1);

            // Widens the description to nvarchar(500), which matches the @OrderStockDesc parameter
            // size used by the insert and update procedures below.
            script1 = @"ALTER TABLE tblOrderStock ALTER COLUMN OrderStockDesc nvarchar(500)";

            ExecuteCommand(script1);

            // As with CreateBySaleFactor, the NOT NULL default fills every existing row with 0.
            // The insert procedure is the only statement here that writes this column.
            script1 = @"ALTER TABLE dbo.tblOrderStock ADD IsOffline bit NOT NULL CONSTRAINT DF_tblOrderStock_IsOffline DEFAULT 0";

            ExecuteCommand(script1);

            // ReasonDate and ReasonTime are strings with the same widths as OrderStockDate and
            // OrderStockTime. Neither procedure below writes these four columns, so they stay NULL
            // unless something else sets them. The view does expose them, together with the name
            // of the GReasonBy user.
            script1 = @"ALTER TABLE dbo.tblOrderStock ADD
	GReasonBy uniqueidentifier NULL,
	ReasonDate nvarchar(10) NULL,
	ReasonTime nvarchar(5) NULL,
	ReasonDesc nvarchar(200) NULL";

            ExecuteCommand(script1);

            // The caller supplies the primary key GOrderStockID, and the procedure echoes it back
            // as a one-row result set. SET NOCOUNT ON stops the row-count message from coming
            // before that result. Parameters with defaults may be omitted; for example, a call
            // without @IsOffline inserts 0. SentStatusCode is always inserted as NULL. The reason
            // columns are not listed, so they start as NULL.
            script1 = @"ALTER PROCEDURE [dbo].[usp_tblOrderStockInsert]
(
    @GOrderStockID uniqueidentifier,
    @OrderStockNo nvarchar(10),
    @AtfNo nvarchar(10) = '',
    @OrderStockDate nvarchar(10),
    @OrderStockTime nvarchar(5) = '',
    @OrderStockDesc nvarchar(500),
    @RegDate nvarchar(10),
    @FinancialYear int,
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @OkDate nvarchar(10),
    @GTafzilID5 uniqueidentifier,
    @GTafzilID6 uniqueidentifier,
    @GTafzilID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GBillStockId uniqueidentifier,
    @GInvAccId uniqueidentifier,
    @GInvTafzil4ID uniqueidentifier,
    @GInvTafzil5ID uniqueidentifier,
    @GInvTafzil6ID uniqueidentifier,
    @OrderKindCode int,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @FinalStatusCode tinyint,
    @OrderStockDesc1 nvarchar(500) = '',
    @OrderStockDesc2 nvarchar(500) = '',
    @OrderStockDesc3 nvarchar(500) = '',
    @OrderStockDesc4 nvarchar(500) = '',
    @OrderStockDesc5 nvarchar(500) = '',
    @GReturnBuyAccID uniqueidentifier = NULL,
    @SendSMSCheck bit = 0,
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GPreFactorID uniqueidentifier = null,
    @GSaleRequestID uniqueidentifier = null,
    @GSaleFactorMasterId uniqueidentifier = NULL,
	@CreateBySaleFactor bit = 1,
	@IsLegal bit = 0,
	@IsOffline bit = 0,
	@MashmolKindCode int = 0,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
INSERT INTO [tblOrderStock] (
    [GOrderStockID],
    [OrderStockNo],
    [AtfNo],
    [OrderStockDate],
    [OrderStockTime],
    [OrderStockDesc],
    [RegDate],
    [FinancialYear],
    [CreatedDate],
    [LastUpdatedDate],
    [OkDate],
    [GTafzilID5],
    [GTafzilID6],
    [GTafzilID],
    [GInvID],
    [GSanadID],
    [GBillStockId],
    [GInvAccId],
    [GInvTafzil4ID],
    [GInvTafzil5ID],
    [GInvTafzil6ID],
    [OrderKindCode],
    [GCreatedBy],
    [GLastUpdatedBy],
    [GOkBy],
    [FinalStatusCode],
    [OrderStockDesc1],
    [OrderStockDesc2],
    [OrderStockDesc3],
    [OrderStockDesc4],
    [OrderStockDesc5],
    [GReturnBuyAccID],
    [SendSMSCheck],
    [TahvilGirande],
    [TahvilDahande],
    [GPreFactorID],
    [GSaleRequestID],
    [SentStatusCode],
    [GSaleFactorMasterId],
	[CreateBySaleFactor],
	[IsLegal],
	[MashmolKindCode],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [IsOffline]
) VALUES (
    @GOrderStockID,
    @OrderStockNo,
    @AtfNo,
    @OrderStockDate,
    @OrderStockTime,
    @OrderStockDesc,
    @RegDate,
    @FinancialYear,
    @CreatedDate,
    @LastUpdatedDate,
    @OkDate,
    @GTafzilID5,
    @GTafzilID6,
    @GTafzilID,
    @GInvID,
    @GSanadID,
    @GBillStockId,
    @GInvAccId,
    @GInvTafzil4ID,
    @GInvTafzil5ID,
    @GInvTafzil6ID,
    @OrderKindCode,
    @GCreatedBy,
    @GLastUpdatedBy,
    @GOkBy,
    @FinalStatusCode,
    @OrderStockDesc1,
    @OrderStockDesc2,
    @OrderStockDesc3,
    @OrderStockDesc4,
    @OrderStockDesc5,
    @GReturnBuyAccID,
    @SendSMSCheck,
    @TahvilGirande,
    @TahvilDahande,
    @GPreFactorID,
    @GSaleRequestID,
    NULL,
    @GSaleFactorMasterId,
	@CreateBySaleFactor,
	@IsLegal,
	@MashmolKindCode,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @IsOffline
)
SELECT @GOrderStockID AS GOrderStockID";

            // Altering the procedure requires that every column it names already exists, which the
            // earlier ALTER TABLE steps provide.
            ExecuteCommand(script1);

            // Rewrites every listed column of the row whose GOrderStockID matches, including
            // CreatedDate and GCreatedBy. Callers must therefore pass the stored values back to
            // keep them. GSaleFactorMasterId, CreateBySaleFactor, IsOffline and the reason columns
            // are not in the SET list, so they keep whatever the insert or other code stored.
            // Every update resets SentStatusCode to NULL. An unknown GOrderStockID updates zero
            // rows without raising an error. Changing OrderStockNo or FinancialYear to a pair
            // already in use fails on the unique index.
            script1 = @"ALTER PROCEDURE [dbo].[usp_tblOrderStockUpdate]
(
    @OrderStockNo nvarchar(10),
    @AtfNo nvarchar(10) = '',
    @OrderStockDate nvarchar(10),
    @OrderStockTime nvarchar(5) = '',
    @OrderStockDesc nvarchar(500),
    @RegDate nvarchar(10),
    @FinancialYear int,
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @OkDate nvarchar(10),
    @GOrderStockID uniqueidentifier,
    @GTafzilID5 uniqueidentifier,
    @GTafzilID6 uniqueidentifier,
    @GTafzilID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GSanadID uniqueidentifier,
    @GBillStockId uniqueidentifier,
    @GInvAccId uniqueidentifier,
    @GInvTafzil4ID uniqueidentifier,
    @GInvTafzil5ID uniqueidentifier,
    @GInvTafzil6ID uniqueidentifier,
    @OrderKindCode int,
    @GCreatedBy uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @FinalStatusCode tinyint,
    @OrderStockDesc1 nvarchar(500) = '',
    @OrderStockDesc2 nvarchar(500) = '',
    @OrderStockDesc3 nvarchar(500) = '',
    @OrderStockDesc4 nvarchar(500) = '',
    @OrderStockDesc5 nvarchar(500) = '',
    @GReturnBuyAccID uniqueidentifier = NULL,
    @SendSMSCheck bit = 0,
    @TahvilGirande nvarchar(200) = '',
    @TahvilDahande nvarchar(200) = '',
    @GPreFactorID uniqueidentifier = null,
    @GSaleRequestID uniqueidentifier = null,
	@IsLegal bit = 0,
	@MashmolKindCode int = 0,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [tblOrderStock]
SET
    [OrderStockNo] = @OrderStockNo,
    [AtfNo] = @AtfNo,
    [OrderStockDate] = @OrderStockDate,
    [OrderStockTime] = @OrderStockTime,
    [OrderStockDesc] = @OrderStockDesc,
    [RegDate] = @RegDate,
    [FinancialYear] = @FinancialYear,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedDate] = @LastUpdatedDate,
    [OkDate] = @OkDate,
    [GTafzilID5] = @GTafzilID5,
    [GTafzilID6] = @GTafzilID6,
    [GTafzilID] = @GTafzilID,
    [GInvID] = @GInvID,
    [GSanadID] = @GSanadID,
    [GBillStockId] = @GBillStockId,
    [GInvAccId] = @GInvAccId,
    [GInvTafzil4ID] = @GInvTafzil4ID,
    [GInvTafzil5ID] = @GInvTafzil5ID,
    [GInvTafzil6ID] = @GInvTafzil6ID,
    [OrderKindCode] = @OrderKindCode,
    [GCreatedBy] = @GCreatedBy,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [GOkBy] = @GOkBy,
    [FinalStatusCode] = @FinalStatusCode,
    [OrderStockDesc1] = @OrderStockDesc1,
    [OrderStockDesc2] = @OrderStockDesc2,
    [OrderStockDesc3] = @OrderStockDesc3,
    [OrderStockDesc4] = @OrderStockDesc4,
    [OrderStockDesc5] = @OrderStockDesc5,
    [GReturnBuyAccID] = @GReturnBuyAccID,
    [SendSMSCheck] = @SendSMSCheck,
    [TahvilGirande] = @TahvilGirande,
    [TahvilDahande] = @TahvilDahande,
    [GPreFactorID] = @GPreFactorID,
    [GSaleRequestID] = @GSaleRequestID,
    [SentStatusCode] = NULL,
	[IsLegal] = @IsLegal,
	[MashmolKindCode] = @MashmolKindCode,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
    [GOrderStockID] = @GOrderStockID";

            ExecuteCommand(script1);

            // Every join is LEFT OUTER, so an order row stays in the view even when a referenced
            // user, account, sub-detail, status, sanad, inventory, project, cost unit or sale
            // request is missing; that lookup's columns are then NULL. TUA_User is joined four
            // times under different aliases to name the creator, last updater, approver and reason
            // user. tblSubDetailGroup is joined six times, once for each sub-detail reference. The
            // view reads IsOffline and the reason columns, so it can only be altered after the
            // steps that add them.
            script1 = @"ALTER VIEW [dbo].[View_OrderStock]
AS
SELECT Cr.uName, Inv.InvCode, Inv.InvName, dbo.FinalStatus.Title AS FinalStatusName, OdS.OrderStockID, OdS.SendSMSCheck, OdS.OrderStockNo,
	OdS.AtfNo, OdS.OrderStockDate, OdS.OrderStockDesc, OdS.RegDate, OdS.FinancialYear, OdS.CreatedDate, OdS.LastUpdatedDate, OdS.OkDate, OdS.GOrderStockID,
	OdS.OrderStockTime, OdS.GInvID, OdS.GTafzilID, OdS.GSanadID, OdS.GBillStockId, OdS.GInvAccId, OdS.SentStatusCode, OdS.GInvTafzil4ID, OdS.GInvTafzil5ID,
	OdS.GInvTafzil6ID, OdS.GCreatedBy,OdS.GLastUpdatedBy, OdS.GOkBy, OdS.GTafzilID5, OdS.GTafzilID6, Cdo.AccCode, Cdo.AccName, OdS.FinalStatusCode,
	Sdtl.SubDetailCode, Sdtl.SubDetailName, Sdt5.SubDetailCode AS InvTafzil4Code, Sdt5.SubDetailName AS InvTafzil4Name, Sdt2.SubDetailCode AS InvTafzil5Code,
	Sdt2.SubDetailName AS InvTafzil5Name, Sdt1.SubDetailCode AS InvTafzil6Code, Sdt1.SubDetailName AS InvTafzil6Name, Sdt4.SubDetailCode AS SubDetailCode5,
	Sdt4.SubDetailName AS SubDetailName5, Sdt3.SubDetailCode AS SubDetailCode6, Sdt3.SubDetailName AS SubDetailName6, dbo.StockOrderKind.OrderKindCode,
	Snd.SanadID, Snd.SanadNo, Snd.SanadDate, dbo.StockOrderKind.OrderKindName, OdS.OrderStockDesc1, OdS.OrderStockDesc2, OdS.OrderStockDesc3, OdS.OrderStockDesc4,
	OdS.OrderStockDesc5, OdS.GReturnBuyAccID, Cd.AccCode AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GPreFactorID, GSaleRequestID,
	Sr.SaleRequestNo, Sr.CustName AS SaleRequestCustName, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode, IsLegal, OdS.CenterProjectId1,
	Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,	OdS.CenterProjectId2, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2,
	OdS.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName, Lu.uName AS LastUpdatedByName, Ob.uName AS OkByName, OdS.IsOffline, Ods.GReasonBy, Rb.uName AS ReasonByName,
	OdS.ReasonDate,	OdS.ReasonTime, Ods.ReasonDesc
FROM dbo.tblOrderStock AS OdS LEFT OUTER JOIN
	 dbo.tblSubDetailGroup AS Sdt5 ON Sdt5.GSubDetailID = OdS.GInvTafzil4ID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdt2 ON Sdt2.GSubDetailID = OdS.GInvTafzil5ID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON OdS.GReturnBuyAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.StockOrderKind ON OdS.OrderKindCode = dbo.StockOrderKind.OrderKindCode LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON OdS.GSanadID = Snd.GSanadID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdt4 ON OdS.GTafzilID5 = Sdt4.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON OdS.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON OdS.GLastUpdatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Ob ON OdS.GOkBy = Ob.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Rb ON OdS.GReasonBy = Rb.GuCode LEFT OUTER JOIN
    dbo.FinalStatus ON OdS.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdt3 ON OdS.GTafzilID6 = Sdt3.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdt1 ON OdS.GInvTafzil6ID = Sdt1.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS Cdo ON OdS.GInvAccId = Cdo.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl ON OdS.GTafzilID = Sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.View_Inv AS Inv ON OdS.GInvID = Inv.GInvID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON OdS.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON OdS.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON OdS.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON OdS.GSaleRequestId = Sr.GSaleRequestMasterID";

            // Same dependency as the procedures: ALTER VIEW fails if any column it selects does
            // not yet exist on tblOrderStock.
            ExecuteCommand(script1);

            // Returns one row per order item, not per order. The INNER JOINs drop an order with no
            // items, or whose item, kala, group, inventory, status or GTafzilID sub-detail has no
            // match. Only sub-details 5 and 6 are optional. A NULL id, an empty SefareshNo or
            // RadyabiNo, or a FinalStatusCode of 0 turns that filter off. Kala are restricted to
            // those listed in TmpKala, so an empty TmpKala yields no rows. The dates are compared
            // as strings, so BETWEEN is inclusive and orders correctly only for fixed-width date
            // text. TotalPriceOfKala multiplies quantity by unit price; for example, 3 × 250 gives
            // 750.
            script1 = @"ALTER PROCEDURE [dbo].[usp_StockOrderReportSelectAll]
(
    @GCustID uniqueidentifier,
    @GInvID uniqueidentifier,
    @FinalStatusCode nvarchar(10),
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @FinancialYear nvarchar(4),
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier
)
AS
SELECT Ods.GOrderStockID, Ods.OrderStockNo, Ods.AtfNo, Ods.OrderStockDate, Ods.GInvID, Iv.InvName, Osd.GKalaID, KL.KalaNo, IsLegal,
    KL.KalaName, KL.vahed1, KL.GGroupID, KG.GroupName, KG.GroupCode, Osd.Quantityv1, Osd.UnitPrice, Ods.SendSMSCheck, Ods.IsOffline,
    Osd.Quantityv1 * Osd.UnitPrice AS TotalPriceOfKala, Ods.GTafzilID AS GCustID, SDtl4.SubDetailName, SDtl4.SubDetailCode,
    Ods.FinalStatusCode, FS.Title, Osd.RadyabiNo, Osd.SefareshNo, Ods.GTafzilID6, Ods.GTafzilID5, SDtl5.SubDetailCode AS SubDetailCode5,
    SDtl5.SubDetailName AS SubDetailName5, Ods.OrderStockTime, SDtl6.SubDetailCode AS SubDetailCode6, SDtl6.SubDetailName AS SubDetailName6,
    GPreFactorID, GSaleRequestID, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5, GReturnBuyAccID,
    '' AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode
FROM  dbo.tblOrderStock AS Ods INNER JOIN
    dbo.tblOrderStockItems AS Osd ON Ods.GOrderStockID = Osd.GOrderStockID INNER JOIN
    dbo.tblKala AS KL ON Osd.GKalaID = KL.GKalaID INNER JOIN
    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID INNER JOIN
    dbo.tblInv AS Iv ON Ods.GInvID = Iv.GInvID INNER JOIN
    dbo.FinalStatus AS FS ON Ods.FinalStatusCode = FS.Code INNER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON Ods.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON Ods.GTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON Ods.GTafzilID5 = SDtl5.GSubDetailID
WHERE
    (Ods.GInvID = @GInvID OR @GInvID IS NULL)
    AND
    (Osd.GKalaID IN (SELECT TmpKala.GKalaId FROM TmpKala))
    AND
    Ods.FinancialYear = @FinancialYear
    AND
    (Ods.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0)
    AND
    (Ods.GTafzilId = @GCustID OR @GCustID IS NULL)
    AND
    (Osd.SefareshNo = @SefareshNo OR @SefareshNo = '')
    AND
    (Osd.RadyabiNo = @RadyabiNo OR @RadyabiNo = '')
    AND
    (Ods.OrderStockDate BETWEEN @FromDate AND @ToDate)
    AND
    (Ods.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)
    AND
    (Ods.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)";

            // Runs after the ALTER TABLE steps because the SELECT list names IsLegal, IsOffline,
            // CreateBySaleFactor and MashmolKindCode.
            ExecuteCommand(script1);

            // Uses the same joins and columns as usp_StockOrderReportSelectAll, minus IsOffline.
            // Instead of reading TmpKala, it filters on a single @GKalaID, where NULL means every
            // kala. It has no inventory or customer filter. @FinalStatusCode is typed tinyint
            // here, and 0 still means any status.
            script1 = @"ALTER PROCEDURE [dbo].[usp_StockOrderReportSelectAllByKalaID] (
    @FinancialYear int,
    @GKalaID uniqueidentifier,
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @FinalStatusCode tinyint,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Ods.GOrderStockID, Ods.OrderStockNo, Ods.AtfNo, Ods.OrderStockDate, Ods.GInvID, Iv.InvName, Osd.GKalaID, KL.KalaNo, IsLegal,
    KL.KalaName, KL.vahed1, KL.GGroupID, KG.GroupName, KG.GroupCode, Osd.Quantityv1, Osd.UnitPrice, Ods.SendSMSCheck,
    Osd.Quantityv1 * Osd.UnitPrice AS TotalPriceOfKala, Ods.GTafzilID AS GCustID, SDtl4.SubDetailName, SDtl4.SubDetailCode,
    Ods.FinalStatusCode, FS.Title, Osd.RadyabiNo, Osd.SefareshNo, Ods.GTafzilID6, Ods.GTafzilID5, SDtl5.SubDetailCode AS SubDetailCode5,
    SDtl5.SubDetailName AS SubDetailName5, Ods.OrderStockTime, SDtl6.SubDetailCode AS SubDetailCode6, SDtl6.SubDetailName AS SubDetailName6,
    GPreFactorID, GSaleRequestID, OrderStockDesc1, OrderStockDesc2, OrderStockDesc3, OrderStockDesc4, OrderStockDesc5, GReturnBuyAccID,
    '' AS ReturnBuyAccCode, TahvilGirande, TahvilDahande, GOrderTransfersID, GSaleFactorMasterId, CreateBySaleFactor, MashmolKindCode
FROM  dbo.tblOrderStock AS Ods INNER JOIN
    dbo.tblOrderStockItems AS Osd ON Ods.GOrderStockID = Osd.GOrderStockID INNER JOIN
    dbo.tblKala AS KL ON Osd.GKalaID = KL.GKalaID INNER JOIN
    dbo.KalaGroup AS KG ON KL.GGroupID = KG.GGroupID INNER JOIN
    dbo.tblInv AS Iv ON Ods.GInvID = Iv.GInvID INNER JOIN
    dbo.FinalStatus AS FS ON Ods.FinalStatusCode = FS.Code INNER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON Ods.GTafzilID = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON Ods.GTafzilID6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON Ods.GTafzilID5 = SDtl5.GSubDetailID
WHERE (Osd.GKalaID = @GKalaID OR @GKalaID IS NULL) AND
    (Ods.FinancialYear = @FinancialYear) AND
    (Osd.SefareshNo = @SefareshNo OR @SefareshNo = '') AND
    (Osd.RadyabiNo = @RadyabiNo OR @RadyabiNo = '') AND
    (Ods.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0) AND
    (Ods.OrderStockDate BETWEEN @FromDate AND @ToDate) AND
    (Ods.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL) AND
    (Ods.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)";

            // This is the second-to-last script; only the grouped report below follows it.
            ExecuteCommand(script1);

            // Sums item quantities per inventory, kala, group, RadyabiNo and SefareshNo. For
            // example, two items of the same kala with the same inventory and numbers, with
            // quantities 2 and 5, become one row with Quantityv1 = 7. Order-level filters sit in
            // WHERE and are applied before grouping. The item-level inventory, number and TmpKala
            // filters sit in HAVING, which is allowed because those columns are in the GROUP BY.
            // The inventory comes from the item's GInvID, not the order's.
            script1 = @"ALTER PROCEDURE [dbo].[usp_StockOrderByKalaReportSelectAll] (
    @GCustID uniqueidentifier,
    @GInvID uniqueidentifier,
    @FinalStatusCode nvarchar(10),
    @FinancialYear nvarchar(4),
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @SefareshNo nvarchar(50),
    @RadyabiNo nvarchar(50),
    @GSubDetailID5 uniqueidentifier,
    @GSubDetailID6 uniqueidentifier
)
AS
SELECT     dbo.tblOrderStockItems.GInvID, dbo.tblInv.InvName, dbo.tblOrderStockItems.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
            dbo.tblKala.GGroupID, dbo.KalaGroup.GroupName, dbo.KalaGroup.GroupCode, SUM(dbo.tblOrderStockItems.Quantityv1) AS Quantityv1,
            dbo.tblOrderStockItems.RadyabiNo, dbo.tblOrderStockItems.SefareshNo
FROM         dbo.tblOrderStock INNER JOIN
            dbo.tblOrderStockItems ON dbo.tblOrderStock.GOrderStockID = dbo.tblOrderStockItems.GOrderStockID INNER JOIN
            dbo.tblKala ON dbo.tblOrderStockItems.GKalaID = dbo.tblKala.GKalaID INNER JOIN
            dbo.KalaGroup ON dbo.tblKala.GGroupID = dbo.KalaGroup.GGroupID INNER JOIN
            dbo.tblInv ON dbo.tblOrderStockItems.GInvID = dbo.tblInv.GInvID
WHERE		tblOrderStock.FinancialYear = @FinancialYear
        	AND
        	(tblOrderStock.FinalStatusCode = @FinalStatusCode OR @FinalStatusCode = 0)
        	AND
        	(tblOrderStock.GTafzilId = @GCustID OR @GCustID IS NULL)
        	AND
        	(tblOrderStock.OrderStockDate BETWEEN @FromDate AND @ToDate)
        	AND
        	(tblOrderStock.GTafzilId5 = @GSubDetailID5 OR @GSubDetailID5 IS NULL)
        	AND
        	(tblOrderStock.GTafzilId6 = @GSubDetailID6 OR @GSubDetailID6 IS NULL)
GROUP BY dbo.tblOrderStockItems.GInvID, dbo.tblInv.InvName, dbo.tblOrderStockItems.GKalaID, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
            dbo.tblKala.GGroupID, dbo.KalaGroup.GroupName, dbo.KalaGroup.GroupCode, dbo.tblOrderStockItems.RadyabiNo, dbo.tblOrderStockItems.SefareshNo
HAVING      (tblOrderStockItems.GInvID = @GInvID OR @GInvID IS NULL)
        	AND
        	(tblOrderStockItems.SefareshNo = @SefareshNo OR @SefareshNo = '')
        	AND
        	(tblOrderStockItems.RadyabiNo = @RadyabiNo OR @RadyabiNo = '')
        	AND
        	tblOrderStockItems.GKalaID IN (SELECT GKalaId FROM TmpKala)";

            // This is the final step. None of its columns are new, but it redefines the grouped
            // report together with the other procedures.
            ExecuteCommand(script1);
        }
    }
}
