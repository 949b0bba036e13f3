/*
 * Brings the BillStock table and its four stored procedures to a new shape by sending a fixed
 * sequence of SQL batches, one at a time, through ExecuteCommand. The batches first reshape the
 * table: they drop a default and old columns, add new columns, and convert the date and number
 * columns to nvarchar(10). They then rebuild the primary key on GBillStockID, renumber bills when
 * numbers clash, and add a unique index on number and year. Last, they add GBuyRequestId and
 * redefine the insert, select-one, select-all and update procedures so they carry it. The order
 * matters, since several batches rely on the table state the earlier ones leave behind.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every batch in turn with no check of the current schema, except the duplicate test
        /// in the renumbering batch, so each statement assumes the table is in the state the
        /// previous steps produced.
        /// </summary>
        void BillStock()
        {
            string sql;
            // The default constraint on TransferId has to go first, because SQL Server will not
            // drop a column that a default constraint is still bound to, and the column drop below
            // would fail.
            sql = @"ALTER TABLE dbo.BillStock DROP CONSTRAINT DF_BillStock_TransferId_1";
            ExecuteCommand(sql);

            // Removes thirteen columns in one statement; the procedures redefined below use the
            // G-prefixed columns such as GVendorID, GInvID and GMoinId, which this statement does
            // not drop.
            sql = @"ALTER TABLE dbo.BillStock DROP COLUMN VendorID, InvID, CreatedBy, LastUpdatedBy, OkBy, TransferId, MoinId, Tafzil5Id, Tafzil6Id, SanadId, SupplierID, BuyFactureID, GSanadId";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.BillStock ADD CustName Nvarchar(100)";
            ExecuteCommand(sql);

            // The named default of 1 fills the new NOT NULL column for rows already in the table;
            // without a default, SQL Server rejects adding a NOT NULL column to a table that has
            // rows.
            sql = @"ALTER TABLE dbo.BillStock ADD ReciveKindCode int NOT NULL CONSTRAINT DF_BillStock_ReciveKindCode DEFAULT 1";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.BillStock ADD TahvilGirande nvarchar(50)";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.BillStock ADD TahvilDahande nvarchar(50)";
            ExecuteCommand(sql);

            // The quality-check columns are nullable, matching the insert and update procedures,
            // which default @GQcBy and @QcDate to NULL.
            sql = @"ALTER TABLE dbo.BillStock ADD GQcBy uniqueidentifier NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.BillStock ADD QcDate nvarchar(10) NULL";
            ExecuteCommand(sql);

            // All six conversions run as one batch and store these values as strings of up to 10
            // characters. The last three also become NOT NULL, so the batch fails if any existing
            // row holds NULL in BillStockNo, BillStockDate or RegDate.
            sql = @"ALTER TABLE dbo.BillStock ALTER COLUMN CreatedDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN LastUpdatedDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN OkDate nvarchar(10) NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN BillStockNo nvarchar(10) NOT NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN BillStockDate nvarchar(10) NOT NULL
        ALTER TABLE dbo.BillStock ALTER COLUMN RegDate nvarchar(10) NOT NULL";
            ExecuteCommand(sql);

            // The foreign key from BillStockItem must be dropped before PK_BillStock, because SQL
            // Server will not drop a primary key that a foreign key still references.
            sql = @"ALTER TABLE dbo.BillStock ADD CONSTRAINT DF_BillStock_BillStockTypeCode DEFAULT 1 FOR BillStockTypeCode
        ALTER TABLE dbo.BillStockItem DROP CONSTRAINT FK_BillStockItem_BillStock
        ALTER TABLE dbo.BillStock DROP CONSTRAINT PK_BillStock";
            ExecuteCommand(sql);

            // Recreates the clustered primary key on the GUID column GBillStockID, which is the
            // key usp_BillStockSelect and usp_BillStockUpdate look rows up by.
            sql = @"ALTER TABLE dbo.BillStock ADD CONSTRAINT
        PK_BillStock PRIMARY KEY CLUSTERED
        (
        GBillStockID
        ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Renumbering runs only when some (FinancialYear, BillStockNo) pair occurs more than
            // once. When it runs, it rewrites the number of every row in every year as a
            // six-digit, zero-padded sequence that restarts at 1 per FinancialYear. Rows are
            // ordered by BillStockDate, then the old number, then BillStockID, and both of the
            // first two sort as strings. For example, the third row of a year gets NID 3; '000000'
            // + '3' gives '0000003', and RIGHT(…, 6) turns it into '000003'.
            sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[BillStock] GROUP BY FinancialYear, BillStockNo HAVING COUNT(*) > 1)
BEGIN
	UPDATE BillStock SET [BillStockNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM BillStock INNER JOIN (
		SELECT GBillStockID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY BillStockDate, BillStockNo, BillStockID) AS NID
		FROM BillStock) AS PPT ON BillStock.GBillStockID = PPT.GBillStockID
END";
            ExecuteCommand(sql);

            // This has to come after the renumbering, because creating a unique index fails while
            // duplicate (BillStockNo, FinancialYear) pairs remain. From here on, inserts or
            // updates that repeat a number within a year are rejected.
            sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_BillStockNo ON dbo.BillStock
	(
	BillStockNo,
	FinancialYear
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);

            //---------------------- Start: BuyRequestId added ----------------------
            sql = @"ALTER TABLE dbo.BillStock ADD GBuyRequestId uniqueidentifier";
            // Adds a nullable column that the procedures below read, write and join to BuyRequest.
            ExecuteCommand(sql);

            // The insert procedure makes the new row's key with NEWID and returns it as a one-row
            // result set named GBillStockID, not as an output parameter. BillStockNo comes from
            // the caller, and the unique index rejects a number already used in that year. The
            // last three parameters default to NULL, so callers that omit them store NULL.
            sql = @"ALTER PROCEDURE [dbo].[usp_BillStockInsert]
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
            ExecuteCommand(sql);

            // Only the join to tblInv is INNER, so a bill whose GInvID matches no tblInv row
            // returns nothing. Every other lookup is a LEFT join, so a missing vendor, account,
            // user or request only yields NULL names. TUA_User is joined four times under
            // different aliases, once each for the creator, the last updater, the approver (GOkBy)
            // and the QC user.
            sql = @"ALTER PROCEDURE [dbo].[usp_BillStockSelect]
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
            ExecuteCommand(sql);

            // Returns the same columns as usp_BillStockSelect. The extra INNER JOIN on InvUser
            // keeps only bills whose GInvID is linked to the given @GuCode, and the filter drops
            // rows whose FinalStatusCode equals the parameter. BillStockNo sorts as a string, so
            // descending order follows numeric order only when the numbers share the same
            // zero-padded width, as the renumbering produces.
            sql = @"ALTER PROCEDURE [dbo].[usp_BillStockSelectAll]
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
    dbo.BuyRequest AS Brq ON dbo.BillStock.GBuyRequestId = Brq.GBuyRequestId INNER JOIN
    dbo.InvUser AS InvUser ON dbo.BillStock.GInvID = InvUser.GInvID
WHERE FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND
        FinalStatusCode <> @FinalStatusCode
ORDER BY BillStockNo DESC";
            ExecuteCommand(sql);

            // Overwrites every column of the matching row, including CreatedDate and GCreatedBy,
            // with the values passed in, so callers must send the current values for anything they
            // do not mean to change. Leaving out @GQcBy, @QcDate or @GBuyRequestId sets those
            // columns to NULL. An unknown @GBillStockID updates no rows and raises no error.
            sql = @"ALTER PROCEDURE [dbo].[usp_BillStockUpdate]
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
            ExecuteCommand(sql);
        }
    }
}
