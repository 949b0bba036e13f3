/*
 * Upgrades a SQL Server schema for the StoreWield tables and tblInv by sending one SQL batch at a
 * time through ExecuteCommand. Each method follows the same pattern: drop old integer links and
 * constraints, add uniqueidentifier columns, backfill them through joins, then replace the stored
 * procedures and views that read or write those columns. GStoreWieldID on StoreWieldDetailKala is
 * shared state: the backfills in StoreWieldCounting and StoreWieldSerial copy it across, so they
 * find values only after StoreWieldDetailKala has run. New procedures are first created with a
 * placeholder body and then given their real body by ALTER.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Moves StoreWieldDetailKala from integer links to Guid links, adds SefareshNo and
        /// RadyabiNo, enforces one row per item, detail-inventory and number pair, and rewrites the
        /// insert and select procedures to carry the new columns.
        /// </summary>
        private void StoreWieldDetailKala()
        {
            // SQL Server refuses to drop a column that a constraint still uses, so the foreign key
            // is removed before the columns are dropped on the next step.
            string sql = "ALTER TABLE dbo.StoreWieldDetailKala DROP CONSTRAINT FK_StoreWieldDetailKala_StoreWieldDetailInv";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldDetailKala DROP COLUMN KalaID, StoreWieldDetailInvID";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldDetailKala ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.StoreWieldDetailKala ADD
	SefareshNo nvarchar(20) NULL,
	RadyabiNo nvarchar(20) NULL";
            ExecuteCommand(sql);
            // Building this index needs existing rows to be unique on all four columns; since both
            // new columns are still NULL at this point, that means unique on GKalaID and
            // GStoreWieldDetailInvID. After it exists, IGNORE_DUP_KEY makes a duplicate insert
            // drop the row with a warning instead of raising an error.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_StoreWieldDetailKala ON dbo.StoreWieldDetailKala
	(
	GKalaID,
	GStoreWieldDetailInvID,
	RadyabiNo,
	SefareshNo
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = ON, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Rows are chosen by RadyabiNo alone, and both columns are set to an empty string. Any
            // equality join on these columns skips NULL, so a row left at NULL would never match.
            sql = "UPDATE dbo.StoreWieldDetailKala SET RadyabiNo = '', SefareshNo = '' WHERE RadyabiNo IS NULL";
            ExecuteCommand(sql);
            // Fills GStoreWieldID from the parent detail-inventory row. Rows that already have a
            // value are left alone, and rows with no matching parent stay NULL.
            sql = @"UPDATE dbo.StoreWieldDetailKala SET GStoreWieldID = dbo.StoreWieldDetailInv.GStoreWieldID
FROM   dbo.StoreWieldDetailKala INNER JOIN dbo.StoreWieldDetailInv ON dbo.StoreWieldDetailKala.GStoreWieldDetailInvID = dbo.StoreWieldDetailInv.GStoreWieldDetailInvID
WHERE StoreWieldDetailKala.GStoreWieldID IS NULL";
            ExecuteCommand(sql);
            // Both number parameters default to an empty string, so callers that omit them still
            // store values the equality joins can match. The procedure returns the Guid that the
            // caller supplied.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaInsert]
(
    @GStoreWieldDetailKalaID uniqueidentifier,
    @GCompanyID uniqueidentifier,
    @GStoreWieldID uniqueidentifier,
    @GStoreWieldDetailInvID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SefareshNo nvarchar(20) = '',
	@RadyabiNo nvarchar(20) = ''
)
AS
SET NOCOUNT ON
INSERT INTO [StoreWieldDetailKala]
(
    [GStoreWieldDetailKalaID],
    [GCompanyID],
    [GStoreWieldDetailInvID],
    [GStoreWieldID],
    [GKalaID],
    [GInvID],
    [GKalaSecUnitID],
    [SefareshNo],
	[RadyabiNo]
) VALUES (
    @GStoreWieldDetailKalaID,
    @GCompanyID,
    @GStoreWieldDetailInvID,
    @GStoreWieldID,
    @GKalaID,
    @GInvID,
    @GKalaSecUnitID,
    @SefareshNo,
	@RadyabiNo
)
SELECT @GStoreWieldDetailKalaID AS GStoreWieldDetailKalaID";
            ExecuteCommand(sql);
            // OUTER APPLY with TOP 1 returns at most one barcode per item, so an item with several
            // barcodes does not multiply the rows, and an item with none still appears with a NULL
            // Barcode. The LEFT join keeps rows whose secondary unit is missing.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldDetailInvID]
(
	@GStoreWieldDetailInvID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Swdk.StoreWieldDetailKalaID, Swdk.GStoreWieldDetailKalaID, Swdk.GKalaID, Swdk.GStoreWieldDetailInvID, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
    Swdi.GInvID, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaStatus, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Klb.Barcode,
    Swdk.GCompanyID, Swdk.GKalaSecUnitID, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Swdk.GStoreWieldID, Swdk.SefareshNo, Swdk.RadyabiNo
FROM  dbo.StoreWieldDetailKala AS Swdk INNER JOIN dbo.tblKala AS Kl ON Swdk.GKalaID = Kl.GKalaID INNER JOIN
      dbo.StoreWieldDetailInv AS Swdi ON Swdk.GStoreWieldDetailInvID = Swdi.GStoreWieldDetailInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS Su ON Swdk.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
	  (SELECT TOP 1 Barcode FROM dbo.KalaBarcode WHERE GKalaID = Kl.GKalaId) AS Klb
WHERE Swdi.[GStoreWieldDetailInvID] = @GStoreWieldDetailInvID";
            ExecuteCommand(sql);

            // Placeholder body that only gives the ALTER below an existing procedure to target;
            // the ALTER supplies the real body.
            sql = @"CREATE PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM  dbo.StoreWieldDetailKala";
            ExecuteCommand(sql);

            // Same columns as the detail-inventory variant, but this one filters on the parent
            // row's GStoreWieldID (Swdi), not the copy held in StoreWieldDetailKala.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldDetailKalaSelectByGStoreWieldID]
(
	@GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT Swdk.StoreWieldDetailKalaID, Swdk.GStoreWieldDetailKalaID, Swdk.GKalaID, Swdk.GStoreWieldDetailInvID, Kl.KalaNo, Kl.KalaName, Kl.vahed1,
    Swdi.GInvID, Kl.FaniNo, Kl.PeygiriNo, Kl.KalaStatus, Kl.SCALE, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, Klb.Barcode,
    Swdk.GCompanyID, Swdk.GKalaSecUnitID, Su.SecUnitName, Su.SecUnitAmt, Su.MainUnitAmt, Swdk.GStoreWieldID, Swdk.SefareshNo, Swdk.RadyabiNo
FROM  dbo.StoreWieldDetailKala AS Swdk INNER JOIN dbo.tblKala AS Kl ON Swdk.GKalaID = Kl.GKalaID INNER JOIN
      dbo.StoreWieldDetailInv AS Swdi ON Swdk.GStoreWieldDetailInvID = Swdi.GStoreWieldDetailInvID LEFT OUTER JOIN
      dbo.tblSecondaryUnits AS Su ON Swdk.GKalaSecUnitID = Su.GSecUnitID OUTER APPLY
	  (SELECT TOP 1 Barcode FROM dbo.KalaBarcode WHERE GKalaID = Kl.GKalaId) AS Klb
WHERE Swdi.[GStoreWieldID] = @GStoreWieldID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds the numbering columns to counting rows, widens the quantities, swaps the integer
        /// links for GStoreWieldID, and replaces the insert, spreadsheet-import and per-inventory
        /// select procedures.
        /// </summary>
        private void StoreWieldCounting()
        {
            string sql = @"ALTER TABLE dbo.StoreWieldCounting ADD
	SefareshNo nvarchar(20) NULL,
	RadyabiNo nvarchar(20) NULL";
            ExecuteCommand(sql);
            // decimal(20, 8) keeps 12 digits before the point and 8 after, so the largest value is
            // 999999999999.99999999.
            sql = @"ALTER TABLE StoreWieldCounting ALTER COLUMN Counting1 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN Counting2 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN Counting3 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN AmountDisparity decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity1 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity2 decimal(20, 8)
ALTER TABLE StoreWieldCounting ALTER COLUMN SecUnitQuantity3 decimal(20, 8)";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.StoreWieldCounting DROP COLUMN StoreWieldDetailKalaID, StockInventoryBalancingID";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldCounting ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(sql);
            // This backfill has no IS NULL filter and overwrites every matched row. It copies
            // StoreWieldDetailKala.GStoreWieldID, which is filled by StoreWieldDetailKala(), so
            // running it before that method would copy NULLs.
            sql = @"UPDATE dbo.StoreWieldCounting SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
FROM   dbo.StoreWieldCounting INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldCounting.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID";
            ExecuteCommand(sql);

            // The row key is generated here with NEWID and returned as the result set, so callers
            // get the new GStoreWieldCountingID from the SELECT, not from a parameter.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingInsert]
(
    @Counting1 decimal(20, 8),
    @Counting2 decimal(20, 8),
    @Counting3 decimal(20, 8),
    @AmountDisparity decimal(20, 8),
    @GCompanyID uniqueidentifier,
    @GStoreWieldDetailKalaID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @GInvID uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity1 decimal(20, 8),
    @SecUnitQuantity2 decimal(20, 8),
    @SecUnitQuantity3 decimal(20, 8),
    @SefareshNo nvarchar(20),
    @RadyabiNo nvarchar(20),
    @GStoreWieldID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GStoreWieldCountingID uniqueidentifier
SET @GStoreWieldCountingID = NEWID()
INSERT INTO [StoreWieldCounting] (
    [Counting1],
    [Counting2],
    [Counting3],
    [AmountDisparity],
    [GStoreWieldCountingID],
    [GCompanyID],
    [GStoreWieldDetailKalaID],
    [GKalaID],
    [GInvID],
    [GKalaSecUnitID],
    [SecUnitQuantity1],
    [SecUnitQuantity2],
    [SecUnitQuantity3],
    [SefareshNo],
    [RadyabiNo],
    [GStoreWieldID]
) VALUES (
    @Counting1,
    @Counting2,
    @Counting3,
    @AmountDisparity,
    @GStoreWieldCountingID,
    @GCompanyID,
    @GStoreWieldDetailKalaID,
    @GKalaID,
    @GInvID,
    @GKalaSecUnitID,
    @SecUnitQuantity1,
    @SecUnitQuantity2,
    @SecUnitQuantity3,
    @SefareshNo,
    @RadyabiNo,
    @GStoreWieldID
)
SELECT @GStoreWieldCountingID AS GStoreWieldCountingID";
            ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE dbo.usp_StoreWieldCountingExcel
AS
SELECT TOP 1 1 FROM StoreWieldCounting";
            ExecuteCommand(sql);
            // Rebuilds counting rows from the StoreWieldCountingExcel staging table. Existing rows
            // for every GStoreWieldDetailKalaID in staging are deleted first, then one summed row
            // is inserted for each detail-item, item and inventory group. For example, two staging
            // rows for the same detail-item whose three count columns hold 3, 0, 1 and 5, 2, 0
            // become one row with Counting1 8, Counting2 2 and Counting3 1. AmountDisparity and
            // the secondary quantities are set to 0, and SefareshNo and RadyabiNo are not written.
            // The closing UPDATE fills GStoreWieldID only for rows still missing it.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingExcel]
AS
BEGIN
	DELETE FROM StoreWieldCounting
	WHERE GStoreWieldDetailKalaID IN (SELECT GStoreWieldDetailKalaID FROM StoreWieldCountingExcel)
	INSERT INTO [dbo].[StoreWieldCounting]
		([Counting1]
		,[Counting2]
		,[Counting3]
		,[AmountDisparity]
		,[GStoreWieldDetailKalaID]
		,[GKalaID]
		,[GInvID]
		,[GKalaSecUnitID]
		,[SecUnitQuantity1]
		,[SecUnitQuantity2]
		,[SecUnitQuantity3])
	SELECT SUM([شمارش اول]) AS [Counting1]
		,SUM([شمارش دوم]) AS [Counting2]
		,SUM([شمارش سوم]) AS [Counting3]
		,0 AS [AmountDisparity]
		,[GStoreWieldDetailKalaID]
		,[GKalaID]
		,[GInvID]
		,NULL AS [GKalaSecUnitID]
		,0 [SecUnitQuantity1]
		,0 [SecUnitQuantity2]
		,0 [SecUnitQuantity3]
	FROM [StoreWieldCountingExcel]
	GROUP BY [GStoreWieldDetailKalaID], [GKalaID], [GInvID]
    UPDATE dbo.StoreWieldCounting SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
    FROM   dbo.StoreWieldCounting INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldCounting.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID
    WHERE StoreWieldCounting.GStoreWieldID IS NULL
END";
            ExecuteCommand(sql);

            // Placeholder body so the following ALTER has an existing procedure to change.
            sql = @"CREATE PROCEDURE dbo.usp_StoreWieldCountingSelectByGStoreWieldDetailInvID
AS
SELECT TOP 1 1 FROM StoreWieldCounting";
            ExecuteCommand(sql);

            // #SanadKala holds the stock balance for each inventory, item and number pair,
            // computed as Varede minus Sadere up to @OperDate in @FinancialYear. OperKind 139 rows
            // are counted only when they belong to another operation, so the operation given by
            // @GOperID does not count itself. For example, other postings of +10 and -4 plus this
            // operation's own 139 posting of +2 give Amount 6. OperDate is compared as nvarchar,
            // so the order follows string order. The main query lists each detail-item of
            // @GStoreWieldDetailInvID with its counting row, if any. TotalPrice comes from one
            // matching SanadKala row, or 0 if there is none. SumSefRad is always 0. Because the
            // joins test equality, a detail-item whose SefareshNo or RadyabiNo is NULL gets a NULL
            // Amount.
            sql = @"ALTER PROCEDURE [dbo].[usp_StoreWieldCountingSelectByGStoreWieldDetailInvID]
(
	@GStoreWieldDetailInvID uniqueidentifier,
	@GOperID uniqueidentifier,
	@GInvID uniqueidentifier,
	@OperDate nvarchar(10),
	@FinancialYear int
)
AS
BEGIN
	SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Amount) AS Amount INTO #SanadKala FROM
	(
		SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Varede) - SUM(Sadere) AS Amount
		FROM   dbo.View_SanadKala
		WHERE  GInvID = @GInvID AND OperKind <> 139 AND OperDate <= @OperDate AND FinancialYear = @FinancialYear
		GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
		UNION ALL
		SELECT GInvID, GKalaID, SefareshNo, RadyabiNo, SUM(Varede) - SUM(Sadere) AS Amount
		FROM   dbo.View_SanadKala
		WHERE  GInvID = @GInvID AND OperKind = 139 AND GOperID <> @GOperID AND OperDate <= @OperDate AND FinancialYear = @FinancialYear
		GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
	) AS Mojodi
	GROUP BY GInvID, GKalaID, SefareshNo, RadyabiNo
	SELECT * INTO #SWCounting FROM StoreWieldCounting
	SELECT Kl.KalaNo, Kl.KalaName, Kl.vahed1, InvKala.GKalaID, InvKala.GStoreWieldDetailInvID, InvKala.GStoreWieldDetailKalaID, InvKala.AmountDisparity,
		SumSefRad, InvKala.SefareshNo, InvKala.RadyabiNo, InvKala.Counting3, InvKala.Counting2, InvKala.Counting1, InvKala.GStoreWieldCountingID, InvKala.GInvID, TotalPrice,
		GStoreWieldID, InvKala.SecUnitName, InvKala.SecUnitQuantity1, InvKala.SecUnitQuantity2, InvKala.SecUnitQuantity3, InvKala.SecUnitAmt, InvKala.MainUnitAmt,
		InvKala.GKalaSecUnitID, Kl.barCode, #SanadKala.Amount, InvKala.InvCode, InvKala.InvName, Kl.GCompanyID, Kl.FaniNo, Kl.SerialForce
	FROM  dbo.tblKala AS Kl INNER JOIN
			(SELECT DISTINCT swi.GInvID, Sk.GKalaID, Sk.GStoreWieldDetailInvID, ISNULL(T1.TotalPrice, 0) AS TotalPrice, swc.GStoreWieldCountingID, swc.Counting1, swc.Counting2, swc.Counting3,
					0 AS SumSefRad, Sk.SefareshNo, Sk.RadyabiNo, swc.AmountDisparity, swc.SecUnitQuantity1, swc.SecUnitQuantity2, swc.SecUnitQuantity3, Sk.GKalaSecUnitID,
					Sk.GStoreWieldDetailKalaID, dbo.tblInv.InvCode, dbo.tblInv.InvName, su.SecUnitName, su.SecUnitAmt, su.MainUnitAmt, swi.GStoreWieldID
			FROM  dbo.StoreWieldDetailInv AS swi INNER JOIN
					dbo.StoreWieldDetailKala AS Sk ON swi.GStoreWieldDetailInvID = Sk.GStoreWieldDetailInvID INNER JOIN
					dbo.tblInv ON swi.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
					dbo.tblSecondaryUnits AS su ON Sk.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN
				    #SWCounting AS swc ON Sk.GStoreWieldDetailKalaID = swc.GStoreWieldDetailKalaID OUTER APPLY
					(SELECT TOP 1 TotalPrice FROM SanadKala
						WHERE GOperID = swi.GStoreWieldID AND GKalaID = Sk.GKalaID AND GInvID = swi.GInvID
								AND RadyabiNo = Sk.RadyabiNo AND SefareshNo = Sk.SefareshNo) AS T1
	WHERE  swi.GStoreWieldDetailInvID = @GStoreWieldDetailInvID) AS InvKala ON Kl.GKalaID = InvKala.GKalaID LEFT OUTER JOIN
		   #SanadKala ON InvKala.GInvID = #SanadKala.GInvID AND InvKala.GKalaID = #SanadKala.GKalaID
		AND InvKala.SefareshNo = #SanadKala.SefareshNo AND InvKala.RadyabiNo = #SanadKala.RadyabiNo
END";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Re-points StoreWieldSerial from counting rows to detail-item rows and adds the shared
        /// GStoreWieldID.
        /// </summary>
        private void StoreWieldSerial()
        {
            // The foreign key goes first, because SQL Server will not drop a column that a
            // constraint still uses.
            string sql = "ALTER TABLE dbo.StoreWieldSerial DROP CONSTRAINT FK_StoreWieldSerial_StoreWieldCounting";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldSerial DROP COLUMN GStoreWieldCountingID";
            // The rows are deleted only when the drop succeeds. An empty table is what lets the
            // next step add a NOT NULL column without a default, which SQL Server rejects on a
            // table that has rows.
            if (ExecuteCommand(sql))
            {
                sql = "DELETE FROM StoreWieldSerial";
                ExecuteCommand(sql);
            }
            sql = "ALTER TABLE dbo.StoreWieldSerial ADD GStoreWieldDetailKalaID uniqueidentifier NOT NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldSerial ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(sql);
            // After the delete above the table is empty, so this backfill changes rows only on a
            // run where the column drop did not go through.
            sql = @"UPDATE dbo.StoreWieldSerial SET GStoreWieldID = dbo.StoreWieldDetailKala.GStoreWieldID
FROM   dbo.StoreWieldSerial INNER JOIN dbo.StoreWieldDetailKala ON dbo.StoreWieldSerial.GStoreWieldDetailKalaID = dbo.StoreWieldDetailKala.GStoreWieldDetailKalaID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the StoreWieldOnlineFactor table, in which every column is required, and then
        /// adds the nullable GStoreWieldID link used by the other StoreWield tables.
        /// </summary>
        private void StoreWieldOnlineFactor()
        {
            string sql = @"CREATE TABLE StoreWieldOnlineFactor
(
	GStoreWieldOnlineFactorID UNIQUEIDENTIFIER NOT NULL PRIMARY KEY,
	SWNo NVARCHAR(50) NOT NULL,
	GInvID UNIQUEIDENTIFIER NOT NULL,
	[Date] DATETIME NOT NULL,
	GKalaID UNIQUEIDENTIFIER NOT NULL,
	SefareshNo NVARCHAR(50) NOT NULL,
	RadyabiNo NVARCHAR(50) NOT NULL,
	[Count] INT NOT NULL
)";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.StoreWieldOnlineFactor ADD GStoreWieldID uniqueidentifier NULL";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Updates tblInv: adds the NoCalc flag and CloseInvDate, drops the integer account and
        /// detail columns in favour of their Guid versions, and rewrites the view, the user filter
        /// function and the insert and update procedures to match.
        /// </summary>
        private void Inv()
        {
            // Because the column is NOT NULL with a named default of 0, SQL Server fills every
            // existing row with 0 while adding it.
            string sql = "ALTER TABLE tblInv ADD NoCalc bit NOT NULL CONSTRAINT DF_tblInv_NoCalc DEFAULT 0";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblInv DROP COLUMN AccID, TafzilID, TafzilID5, TafzilID6, KasrAccID, KasrTafzilID, KasrTafzilID5, KasrTafzilID6";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.tblInv ADD CloseInvDate nvarchar(10) NULL";
            ExecuteCommand(sql);

            // Every join is LEFT OUTER, so an inventory with no group, customer, account or detail
            // entries still appears, with NULL codes and names. tblSubDetailGroup is joined six
            // times, once per Guid column, and tblCoding twice.
            sql = @"ALTER VIEW [dbo].[View_Inv]
AS
SELECT Inv.InvID, Inv.GInvID, Inv.InvCode, Inv.InvName, Inv.GAccID, Inv.GTafzilID, Inv.GTafzilID5, Inv.GTafzilID6, Inv.GKasrAccID, Inv.GKasrTafzilID,
    Inv.GKasrTafzilID5, Inv.GKasrTafzilID6, JCd.AccCode, JCd.AccName, Sdtl4.SubDetailCode AS TafzilCode, Sdtl4.SubDetailName AS TafzilName,
	Sdtl5.SubDetailCode AS TafzilCode5, Sdtl5.SubDetailName AS TafzilName5, Sdtl6.SubDetailCode AS TafzilCode6, Sdtl6.SubDetailName AS TafzilName6,
    Kcd.AccCode AS KasrAccCode, Kcd.AccName AS KasrAccName, Kdtl4.SubDetailCode AS KasrTafzilCode, Kdtl4.SubDetailName AS KasrTafzilName,
	Kdtl5.SubDetailCode AS KasrTafzilCode5, Kdtl5.SubDetailName AS KasrTafzilName5, Kdtl6.SubDetailCode AS KasrTafzilCode6, Inv.GInvGroupID,
    Kdtl6.SubDetailName AS KasrTafzilName6, Inv.GCompanyID, dbo.InvGroup.InvGroupCode, dbo.InvGroup.InvGroupName, Inv.HavePeymankar, Inv.GCustomerID,
	Cst.CustNo, Cst.CustName, Inv.NoCalc, Inv.CloseInvDate
FROM dbo.tblInv AS Inv LEFT OUTER JOIN dbo.InvGroup ON Inv.GInvGroupID = dbo.InvGroup.GInvGroupID LEFT OUTER JOIN
    dbo.tblCustomer AS Cst ON Cst.GCustomerID = Inv.GCustomerID LEFT OUTER JOIN
    dbo.tblCoding AS Kcd ON Inv.GKasrAccID = Kcd.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl4 ON Inv.GKasrTafzilID = Kdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl5 ON Inv.GKasrTafzilID5 = Kdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Kdtl6 ON Inv.GKasrTafzilID6 = Kdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding AS JCd ON Inv.GAccID = JCd.GAccID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sdtl4 ON Inv.GTafzilID  = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON Inv.GTafzilID5 = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON Inv.GTafzilID6 = Sdtl6.GSubDetailID";
            ExecuteCommand(sql);

            // Returns the inventories linked to @GuCode through InvUser. DISTINCT collapses
            // repeats when the same user and inventory pair appears more than once.
            sql = @"ALTER FUNCTION [dbo].[fun_Inv]
(
	@GuCode uniqueidentifier
)
RETURNS TABLE
AS
RETURN
(
	SELECT DISTINCT tblInv.*
	FROM   tblInv INNER JOIN dbo.InvUser ON dbo.tblInv.GInvID = dbo.InvUser.GInvID
	WHERE  InvUser.GuCode = @GuCode
)";
            ExecuteCommand(sql);

            // The key comes from NEWID and is returned as the result set. CloseInvDate is not
            // among the columns written, so new rows leave it at NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblInvInsert]
(
	@InvCode nvarchar(10),
	@InvName nvarchar(50),
	@GCompanyID uniqueidentifier,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GKasrAccID uniqueidentifier,
	@GKasrTafzilID uniqueidentifier,
	@GKasrTafzilID5 uniqueidentifier,
	@GKasrTafzilID6 uniqueidentifier,
	@GInvGroupID uniqueidentifier,
    @NoCalc bit,
    @HavePeymankar bit,
    @GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GInvID uniqueidentifier
SET @GInvID = NEWID()
INSERT INTO [tblInv] (
	[InvCode],
	[InvName],
	[GInvID],
	[GCompanyID],
	[GAccID],
	[GTafzilID],
	[GTafzilID5],
	[GTafzilID6],
	[GKasrAccID],
	[GKasrTafzilID],
	[GKasrTafzilID5],
	[GKasrTafzilID6],
	[GInvGroupID],
    [NoCalc],
    [HavePeymankar],
    [GCustomerID]
) VALUES (
	@InvCode,
	@InvName,
	@GInvID,
	@GCompanyID,
	@GAccID,
	@GTafzilID,
	@GTafzilID5,
	@GTafzilID6,
	@GKasrAccID,
	@GKasrTafzilID,
	@GKasrTafzilID5,
	@GKasrTafzilID6,
	@GInvGroupID,
    @NoCalc,
    @HavePeymankar,
    @GCustomerID
)
SELECT @GInvID AS GInvID";
            ExecuteCommand(sql);

            // Every listed column is overwritten, so callers must send the current values of the
            // fields they do not mean to change. CloseInvDate is left untouched.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblInvUpdate]
(
	@InvCode nvarchar(10),
	@InvName nvarchar(50),
	@GInvID uniqueidentifier,
	@GCompanyID uniqueidentifier,
	@GAccID uniqueidentifier,
	@GTafzilID uniqueidentifier,
	@GTafzilID5 uniqueidentifier,
	@GTafzilID6 uniqueidentifier,
	@GKasrAccID uniqueidentifier,
	@GKasrTafzilID uniqueidentifier,
	@GKasrTafzilID5 uniqueidentifier,
	@GKasrTafzilID6 uniqueidentifier,
	@GInvGroupID uniqueidentifier,
    @NoCalc bit,
    @HavePeymankar bit,
    @GCustomerID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[tblInv]
SET
	[InvCode] = @InvCode,
	[InvName] = @InvName,
	[GCompanyID] = @GCompanyID,
	[GAccID] = @GAccID,
	[GTafzilID] = @GTafzilID,
	[GTafzilID5] = @GTafzilID5,
	[GTafzilID6] = @GTafzilID6,
	[GKasrAccID] = @GKasrAccID,
	[GKasrTafzilID] = @GKasrTafzilID,
	[GKasrTafzilID5] = @GKasrTafzilID5,
	[GKasrTafzilID6] = @GKasrTafzilID6,
	[GInvGroupID] = @GInvGroupID,
    [NoCalc] = @NoCalc,
    [HavePeymankar] = @HavePeymankar,
    [GCustomerID] = @GCustomerID
WHERE
	[GInvID] = @GInvID";
            ExecuteCommand(sql);
        }
    }
}
