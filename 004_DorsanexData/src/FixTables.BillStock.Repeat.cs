/*
 * Migrates the BillStock receipt table and its stored procedures in place, issuing one SQL batch
 * after another through ExecuteCommand in a fixed order. It drops the old reference columns and
 * adds the customer, receipt-kind, handover, quality-check and purchase-request columns. It then
 * moves the clustered primary key to GBillStockID and renumbers receipt numbers that repeat within
 * a financial year. Once the numbers are unique it adds a unique index, and it finally redefines
 * the insert, select and update procedures to use the new columns. Each step depends on the state
 * left by the steps before it, so the order must be kept.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every migration step for BillStock with no checks of its own, so it expects the
        /// table, the named constraints and the four procedures to exist in their old form; ALTER
        /// PROCEDURE fails for a procedure that does not exist.
        /// </summary>
        private void BillStock()
        {//اصلاحات

            // The next statement drops columns, and SQL Server will not drop a column while a
            // default constraint still depends on it, so this constraint has to go first.
            string cmd = @"ALTER TABLE dbo.BillStock DROP CONSTRAINT DF_BillStock_TransferId_1";
            ExecuteCommand(cmd);

            // These columns are removed together with their data. The procedures below use the
            // separate G-prefixed columns such as GInvID and GVendorID, not these.
            cmd = @"ALTER TABLE dbo.BillStock DROP COLUMN VendorID, InvID, CreatedBy, LastUpdatedBy, OkBy, TransferId, MoinId, Tafzil5Id, Tafzil6Id, SanadId, SupplierID, BuyFactureID, GSanadId";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.BillStock ADD CustName Nvarchar(100)";
            ExecuteCommand(cmd);

            // A NOT NULL column can only be added to a table that already has rows if it has a
            // default. The constraint fills every existing row with 1, and later inserts get 1
            // when they give no value.
            cmd = @"ALTER TABLE dbo.BillStock ADD ReciveKindCode int NOT NULL CONSTRAINT DF_BillStock_ReciveKindCode DEFAULT 1";
            ExecuteCommand(cmd);

            // Nullable text columns, so existing rows simply get NULL and no default is needed;
            // the same holds for the next three additions.
            cmd = @"ALTER TABLE dbo.BillStock ADD TahvilGirande nvarchar(50)";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.BillStock ADD TahvilDahande nvarchar(50)";
            ExecuteCommand(cmd);

            // Holds the user who ran the quality check; the select procedures join it to TUA_User
            // to return QcByName.
            cmd = @"ALTER TABLE dbo.BillStock ADD GQcBy uniqueidentifier NULL";
            ExecuteCommand(cmd);

            cmd = @"ALTER TABLE dbo.BillStock ADD QcDate nvarchar(10) NULL";
            ExecuteCommand(cmd);

            // The six ALTER COLUMN statements run as one batch, and each converts the stored
            // values to nvarchar(10). The three NOT NULL columns make the batch fail if any
            // existing row holds NULL in them, or a value that does not fit in ten characters.
            cmd = @"ALTER TABLE dbo.BillStock ALTER COLUMN CreatedDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN LastUpdatedDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN OkDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN BillStockNo nvarchar(10) NOT NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN BillStockDate nvarchar(10) NOT NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN RegDate nvarchar(10) NOT NULL";
            ExecuteCommand(cmd);

            // The foreign key from BillStockItem is dropped before the primary key because SQL
            // Server refuses to drop a key that a foreign key still references. The
            // BillStockTypeCode default is added in the same batch.
            cmd = @"ALTER TABLE dbo.BillStock ADD CONSTRAINT DF_BillStock_BillStockTypeCode DEFAULT 1 FOR BillStockTypeCode
        ALTER TABLE dbo.BillStockItem DROP CONSTRAINT FK_BillStockItem_BillStock
        ALTER TABLE dbo.BillStock DROP CONSTRAINT PK_BillStock";
            ExecuteCommand(cmd);

            // The new clustered key makes GBillStockID the row identity, so this statement fails
            // if that column holds any NULL or duplicate value.
            cmd = @"ALTER TABLE dbo.BillStock ADD CONSTRAINT
        PK_BillStock PRIMARY KEY CLUSTERED
        (
        GBillStockID
        ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmd);

            // Renumbering runs only when some financial year has a repeated BillStockNo, but then
            // it renumbers every row in every year. ROW_NUMBER restarts at 1 for each
            // FinancialYear and counts rows in order of date, then old number, then BillStockID.
            // RIGHT('000000' + n, 6) pads the result to six digits: row 12 becomes '00000012' and
            // then '000012'. Because of the padding, string order matches numeric order.
            cmd = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[BillStock] GROUP BY FinancialYear, BillStockNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE BillStock SET [BillStockNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM BillStock INNER JOIN (
		SELECT GBillStockID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY BillStockDate, BillStockNo, BillStockID) AS NID
		FROM BillStock) AS PPT ON BillStock.GBillStockID = PPT.GBillStockID
END";
            ExecuteCommand(cmd);

            // The index has to come after the renumbering, because creating a unique index fails
            // while any (BillStockNo, FinancialYear) pair repeats. From now on, inserts and
            // updates that repeat a number within a year are rejected.
            cmd = @"CREATE UNIQUE NONCLUSTERED INDEX IX_BillStockNo ON dbo.BillStock
	(
	BillStockNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmd);
            
            // The column must exist before the procedures below are altered. SQL Server defers
            // name resolution only for missing tables, not for missing columns of an existing
            // table.
            cmd = @"ALTER TABLE dbo.BillStock ADD GBuyRequestId uniqueidentifier";
            ExecuteCommand(cmd);

            // The insert procedure makes the new key with NEWID inside the procedure and returns
            // it as a single-row, single-column result, so callers read the key from the result
            // set. The last three parameters default to NULL, so callers may leave them out. The
            // unique index above rejects a BillStockNo that is already used in the same
            // FinancialYear.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BillStockInsert]
(
    @BillStockNo nvarchar(10),
    @BillStockDate nvarchar(10),
    @BillStockDesc nvarchar(150),
    @RegDate nvarchar(10),
    @FinancialYear int,
    @CustName nvarchar(100),
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @OkDate nvarchar(10),
    @FinalStatusCode tinyint,
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @AtfNo nvarchar(10),
    @BillStockTypeCode tinyint,
    @GCompanyID uniqueidentifier,
    @GBuyFactureID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GInvID uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GSupplierID uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GTransferId uniqueidentifier,
    @GVendorID uniqueidentifier,
    @ReciveKindCode int,
    @TahvilGirande nvarchar(50),
    @TahvilDahande nvarchar(50),
    @GQcBy uniqueidentifier = NULL,
    @QcDate nvarchar(10) = NULL,
    @GBuyRequestId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GBillStockID uniqueidentifier
SET @GBillStockID = NEWID()
INSERT INTO [BillStock] (
    [GBillStockID],
    [BillStockNo],
    [BillStockDate],
    [BillStockDesc],
    [RegDate],
    [FinancialYear],
    [CustName],
    [CreatedDate],
    [LastUpdatedDate],
    [OkDate],
    [FinalStatusCode],
    [OtherCost],
    [Discount],
    [AtfNo],
    [BillStockTypeCode],
    [GCompanyID],
    [GBuyFactureID],
    [GCreatedBy],
    [GInvID],
    [GLastUpdatedBy],
    [GOkBy],
    [GSupplierID],
    [GMoinId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GTransferId],
    [GVendorID],
    [ReciveKindCode],
    [TahvilGirande],
    [TahvilDahande],
    [GQcBy],
    [QcDate],
    [GBuyRequestId]
) VALUES (
    @GBillStockID,
    @BillStockNo,
    @BillStockDate,
    @BillStockDesc,
    @RegDate,
    @FinancialYear,
    @CustName,
    @CreatedDate,
    @LastUpdatedDate,
    @OkDate,
    @FinalStatusCode,
    @OtherCost,
    @Discount,
    @AtfNo,
    @BillStockTypeCode,
    @GCompanyID,
    @GBuyFactureID,
    @GCreatedBy,
    @GInvID,
    @GLastUpdatedBy,
    @GOkBy,
    @GSupplierID,
    @GMoinId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GTransferId,
    @GVendorID,
    @ReciveKindCode,
    @TahvilGirande,
    @TahvilDahande,
    @GQcBy,
    @QcDate,
    @GBuyRequestId
)
SELECT @GBillStockID AS GBillStockID";
            ExecuteCommand(cmd);

            // The select procedure returns one receipt with display names looked up from other
            // tables. Because tblInv is joined with INNER JOIN, a receipt whose GInvID matches no
            // tblInv row returns nothing at all. Every other lookup is a LEFT JOIN, so a missing
            // match only leaves that name NULL. TUA_User is joined four times under separate
            // aliases to name the creator, last updater, approver and quality checker.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BillStockSelect]
(
    @GBillStockID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.BillStock.BillStockID, dbo.BillStock.GBillStockID, dbo.BillStock.BillStockNo, dbo.BillStock.BillStockDate, dbo.BillStock.BillStockDesc, dbo.BillStock.RegDate,
    dbo.BillStock.FinancialYear, dbo.BillStock.CreatedDate, dbo.BillStock.LastUpdatedDate, dbo.BillStock.OkDate, dbo.BillStock.FinalStatusCode,
    dbo.BillStock.OtherCost, dbo.BillStock.Discount, dbo.BillStock.AtfNo, dbo.BillStock.BillStockTypeCode, dbo.BillStock.GCompanyID, dbo.BillStock.GBuyFactureID,
    dbo.BillStock.GCreatedBy, dbo.BillStock.GInvID, dbo.BillStock.GLastUpdatedBy, dbo.BillStock.GOkBy, dbo.BillStock.GSupplierID, dbo.BillStock.GMoinId,
    dbo.BillStock.GTafzil5Id, dbo.BillStock.GTafzil6Id, dbo.BillStock.GTransferId, dbo.BillStock.GVendorID, Vendor.SubDetailCode AS VendorCode,
    Vendor.SubDetailName AS VendorName, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode5, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName5,
    tblSubDetailGroup_1.SubDetailCode AS SubDetailCode6, tblSubDetailGroup_1.SubDetailName AS SubDetailName6, dbo.tblInv.InvCode, dbo.tblInv.InvName,
    dbo.tblCoding.AccCode AS MoinCode, dbo.tblCoding.AccName AS MoinName, dbo.BillStock.CustName, dbo.BillStock.ReciveKindCode, dbo.StockReciveKind.ReciveKindName, 
	dbo.BillStock.TahvilGirande, dbo.BillStock.TahvilDahande, dbo.BillStock.GQcBy, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, 
	TUA_User_2.uName AS OkByName, TUA_User_3.uName AS QcByName, dbo.BillStock.QcDate, BillStock.GBuyRequestId, Brq.RequestNumber AS BuyRequestNumber
FROM  dbo.BillStock INNER JOIN
    dbo.tblInv ON dbo.BillStock.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON dbo.tblSubDetailGroup.GSubDetailID = dbo.BillStock.GTafzil5Id LEFT OUTER JOIN
    dbo.tblCoding ON dbo.tblCoding.GAccID = dbo.BillStock.GMoinId LEFT OUTER JOIN
    dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.BillStock.GCreatedBy LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Vendor ON dbo.BillStock.GVendorID = Vendor.GSubDetailID  LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.BillStock.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.BillStock.GQcBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.BillStock.GLastUpdatedBy = TUA_User_1.GuCode  LEFT OUTER JOIN
    dbo.StockReciveKind ON dbo.BillStock.ReciveKindCode = dbo.StockReciveKind.ReciveKindCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.BillStock.GTafzil6Id = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN
    dbo.BuyRequest AS Brq ON dbo.BillStock.GBuyRequestId = Brq.GBuyRequestId
WHERE dbo.BillStock.[GBillStockID] = @GBillStockID";
            ExecuteCommand(cmd);

            // The select-all procedure uses the same joins as the single select and filters by
            // financial year. It excludes rows whose FinalStatusCode equals the given code, so
            // passing 3 returns every status except 3. BillStockNo is text, so the DESC order is
            // numeric only for numbers padded to equal length, such as the six-digit ones written
            // by the renumbering.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BillStockSelectAll]
(
    @FinancialYear int,
    @GuCode uniqueidentifier,
    @FinalStatusCode int
)
AS
SET NOCOUNT ON
SELECT dbo.BillStock.BillStockID, dbo.BillStock.GBillStockID, dbo.BillStock.BillStockNo, dbo.BillStock.BillStockDate, dbo.BillStock.BillStockDesc, dbo.BillStock.RegDate,
    dbo.BillStock.FinancialYear, dbo.BillStock.CreatedDate, dbo.BillStock.LastUpdatedDate, dbo.BillStock.OkDate, dbo.BillStock.FinalStatusCode,
    dbo.BillStock.OtherCost, dbo.BillStock.Discount, dbo.BillStock.AtfNo, dbo.BillStock.BillStockTypeCode, dbo.BillStock.GCompanyID, dbo.BillStock.GBuyFactureID,
    dbo.BillStock.GCreatedBy, dbo.BillStock.GInvID, dbo.BillStock.GLastUpdatedBy, dbo.BillStock.GOkBy, dbo.BillStock.GSupplierID, dbo.BillStock.GMoinId,
    dbo.BillStock.GTafzil5Id, dbo.BillStock.GTafzil6Id, dbo.BillStock.GTransferId, dbo.BillStock.GVendorID, Vendor.SubDetailCode AS VendorCode,
    Vendor.SubDetailName AS VendorName, dbo.tblSubDetailGroup.SubDetailCode AS SubDetailCode5, dbo.tblSubDetailGroup.SubDetailName AS SubDetailName5,
    tblSubDetailGroup_1.SubDetailCode AS SubDetailCode6, tblSubDetailGroup_1.SubDetailName AS SubDetailName6, dbo.tblInv.InvCode, dbo.tblInv.InvName,
    dbo.tblCoding.AccCode AS MoinCode, dbo.tblCoding.AccName AS MoinName, dbo.BillStock.CustName, dbo.BillStock.ReciveKindCode, dbo.StockReciveKind.ReciveKindName, 
	dbo.BillStock.TahvilGirande, dbo.BillStock.TahvilDahande, dbo.BillStock.GQcBy, dbo.TUA_User.uName AS CreatedByName, TUA_User_1.uName AS LastUpdatedByName, 
	TUA_User_2.uName AS OkByName, TUA_User_3.uName AS QcByName, dbo.BillStock.QcDate, BillStock.GBuyRequestId, Brq.RequestNumber AS BuyRequestNumber
FROM  dbo.BillStock INNER JOIN
    dbo.tblInv ON dbo.BillStock.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSubDetailGroup ON dbo.tblSubDetailGroup.GSubDetailID = dbo.BillStock.GTafzil5Id LEFT OUTER JOIN
    dbo.tblCoding ON dbo.tblCoding.GAccID = dbo.BillStock.GMoinId LEFT OUTER JOIN
    dbo.TUA_User ON dbo.TUA_User.GuCode = dbo.BillStock.GCreatedBy LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Vendor ON dbo.BillStock.GVendorID = Vendor.GSubDetailID  LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_2 ON dbo.BillStock.GOkBy = TUA_User_2.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_3 ON dbo.BillStock.GQcBy = TUA_User_3.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.BillStock.GLastUpdatedBy = TUA_User_1.GuCode  LEFT OUTER JOIN
    dbo.StockReciveKind ON dbo.BillStock.ReciveKindCode = dbo.StockReciveKind.ReciveKindCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS tblSubDetailGroup_1 ON dbo.BillStock.GTafzil6Id = tblSubDetailGroup_1.GSubDetailID LEFT OUTER JOIN
    dbo.BuyRequest AS Brq ON dbo.BillStock.GBuyRequestId = Brq.GBuyRequestId
WHERE FinancialYear = @FinancialYear AND FinalStatusCode <> @FinalStatusCode
ORDER BY BillStockNo DESC";
            ExecuteCommand(cmd);

            // The update procedure overwrites every column of the row with the given key. A caller
            // that leaves out GQcBy, QcDate or GBuyRequestId gets the NULL defaults, which clears
            // any values stored there before. If no row has the given key, nothing is changed.
            cmd = @"ALTER PROCEDURE [dbo].[usp_BillStockUpdate]
(
    @GBillStockID uniqueidentifier,
    @BillStockNo nvarchar(10),
    @BillStockDate nvarchar(10),
    @BillStockDesc nvarchar(150),
    @RegDate nvarchar(10),
    @FinancialYear int,
    @CustName nvarchar(100),
    @CreatedDate nvarchar(10),
    @LastUpdatedDate nvarchar(10),
    @OkDate nvarchar(10),
    @FinalStatusCode tinyint,
    @OtherCost decimal(18, 0),
    @Discount decimal(18, 0),
    @AtfNo nvarchar(10),
    @BillStockTypeCode tinyint,
    @GCompanyID uniqueidentifier,
    @GBuyFactureID uniqueidentifier,
    @GCreatedBy uniqueidentifier,
    @GInvID uniqueidentifier,
    @GLastUpdatedBy uniqueidentifier,
    @GOkBy uniqueidentifier,
    @GSupplierID uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GTransferId uniqueidentifier,
    @GVendorID uniqueidentifier,
    @ReciveKindCode int,
    @TahvilGirande nvarchar(50),
    @TahvilDahande nvarchar(50),
    @GQcBy uniqueidentifier = NULL,
    @QcDate nvarchar(10) = NULL,
    @GBuyRequestId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
    [BillStock]
SET
    [BillStockNo] = @BillStockNo,
    [BillStockDate] = @BillStockDate,
    [BillStockDesc] = @BillStockDesc,
    [RegDate] = @RegDate,
    [FinancialYear] = @FinancialYear,
    [CustName] = @CustName,
    [CreatedDate] = @CreatedDate,
    [LastUpdatedDate] = @LastUpdatedDate,
    [OkDate] = @OkDate,
    [FinalStatusCode] = @FinalStatusCode,
    [OtherCost] = @OtherCost,
    [Discount] = @Discount,
    [AtfNo] = @AtfNo,
    [BillStockTypeCode] = @BillStockTypeCode,
    [GCompanyID] = @GCompanyID,
    [GBuyFactureID] = @GBuyFactureID,
    [GCreatedBy] = @GCreatedBy,
    [GInvID] = @GInvID,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [GOkBy] = @GOkBy,
    [GSupplierID] = @GSupplierID,
    [GMoinId] = @GMoinId,
    [GTafzil5Id] = @GTafzil5Id,
    [GTafzil6Id] = @GTafzil6Id,
    [GTransferId] = @GTransferId,
    [GVendorID] = @GVendorID,
    [ReciveKindCode] = @ReciveKindCode,
    [TahvilGirande] = @TahvilGirande,
    [TahvilDahande] = @TahvilDahande,
    [GQcBy] = @GQcBy,
    [QcDate] = @QcDate,
    [GBuyRequestId] = @GBuyRequestId
WHERE [GBillStockID] = @GBillStockID";
            ExecuteCommand(cmd);
        }
    }
}
