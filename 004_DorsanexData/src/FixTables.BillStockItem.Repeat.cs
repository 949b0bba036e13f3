/*
 * Reshapes the BillStockItem table, rewrites its stored procedures and builds a quality-control
 * view by passing a fixed sequence of SQL statements to ExecuteCommand. The order matters. Columns
 * are dropped and added before the procedures and view that name them are altered. The view is
 * created as a stub before it gets its real definition. Each statement goes out as its own
 * command, and nothing here checks whether a column or object already exists.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void BillStockItem()
        {
            // All five columns are dropped in one statement. From here on, an item points to its
            // receipt only through GBillStockID, which the next step turns into a foreign key.
            string sqlQuery = @"ALTER TABLE dbo.BillStockItem DROP COLUMN BillStockID, KalaID, BuyRequestDetailId, GBuyRequestDetailId, UnitPrice";
            ExecuteCommand(sqlQuery);

            // With NO ACTION on delete, a BillStock row that still has items cannot be deleted.
            // Its items must be removed first, for example with
            // usp_BillStockItemDeleteByGBillStockID created below.
            sqlQuery = @"ALTER TABLE dbo.BillStockItem ADD CONSTRAINT
        	FK_BillStockItem_BillStock FOREIGN KEY
        	(
        	GBillStockID
        	) REFERENCES dbo.BillStock
        	(
        	GBillStockID
        	) ON UPDATE  NO ACTION
        	 ON DELETE  NO ACTION ";

            ExecuteCommand(sqlQuery);

            // The quality-check note and the three package columns are nullable and are added one
            // at a time, so existing rows simply get NULL.
            sqlQuery = @"ALTER TABLE dbo.BillStockItem Add DescQuality nvarchar(250) NULL";
            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.BillStockItem Add BastehKind nvarchar(50) NULL";
            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.BillStockItem Add BastehCount decimal(10,2) NULL";
            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.BillStockItem Add CountInBasteh decimal(10,2) NULL";
            ExecuteCommand(sqlQuery);

            // The four NOT NULL columns carry named DEFAULT 0 constraints. Without the default,
            // adding a NOT NULL column would fail on a table that already has rows.
            sqlQuery = @"ALTER TABLE dbo.BillStockItem ADD
    AcceptQuantity decimal(20, 8) NULL,
    RadyabiNo nvarchar(20) NULL,
    SefareshNo nvarchar(20) NULL,
    GKalaSecUnitID uniqueidentifier NULL,
    SecUnitQuantity decimal(20, 8) NULL,
    VATPrice decimal(18, 0) NOT NULL CONSTRAINT DF_BillStockItem_VATPrice DEFAULT ((0)),
    Descript nvarchar(150) NULL,
    DiscountPercent decimal(18, 2) NOT NULL CONSTRAINT DF_BillStockItem_DiscountPercent DEFAULT ((0)),
    DiscountPrice decimal(18, 0) NOT NULL CONSTRAINT DF_BillStockItem_DiscountPrice DEFAULT ((0)),
    IsAward bit NOT NULL CONSTRAINT DF_BillStockItem_IsAward DEFAULT ((0))";
            ExecuteCommand(sqlQuery);

            // This re-applies decimal(20, 8) to the two new quantity columns and to Quantityv1.
            // Because no NULL or NOT NULL is given, each column ends up nullable.
            sqlQuery = @"ALTER TABLE BillStockItem ALTER COLUMN AcceptQuantity decimal(20, 8)
ALTER TABLE BillStockItem ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE BillStockItem ALTER COLUMN Quantityv1 decimal(20, 8)";
            ExecuteCommand(sqlQuery);

            // The key is generated on the server with NEWID and returned as a one-row result named
            // BillStockItemID. Callers must read that result to learn the new item's GUID.
            // DescQuality defaults to an empty string, so callers may omit it. SET NOCOUNT ON
            // keeps row-count messages from coming before that result.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_BillStockItemInsert] (
    @GBillStockID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @Quantityv1 decimal(20, 8),
    @AcceptQuantity decimal(20, 8),
    @QualityCode tinyint,
    @OtherCost decimal(18, 0),
    @RadyabiNo nvarchar(20),
    @SefareshNo nvarchar(20),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @VATPrice decimal(18, 0),
    @Descript nvarchar(150),
    @DiscountPercent decimal(18, 2),
    @DiscountPrice decimal(18, 0),
    @IsAward bit,
    @BastehKind nvarchar(50),
    @BastehCount decimal(10,2),
    @CountInBasteh decimal(10,2),
    @DescQuality nvarchar(250) = ''
)
AS
SET NOCOUNT ON
DECLARE @GBillStockItemID uniqueidentifier
SET @GBillStockItemID = NEWID()
INSERT INTO [BillStockItem] (
    [GBillStockItemID],
    [GBillStockID],
    [GKalaID],
    [Quantityv1],
    [AcceptQuantity],
    [QualityCode],
    [OtherCost],
    [RadyabiNo],
    [SefareshNo],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [VATPrice],
    [Descript],
    [DiscountPercent],
    [DiscountPrice],
    [IsAward],
    [DescQuality],
    [BastehKind],
    [BastehCount],
    [CountInBasteh]
) VALUES (
    @GBillStockItemID,
    @GBillStockID,
    @GKalaID,
    @Quantityv1,
    @AcceptQuantity,
    @QualityCode,
    @OtherCost,
    @RadyabiNo,
    @SefareshNo,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @VATPrice,
    @Descript,
    @DiscountPercent,
    @DiscountPrice,
    @IsAward,
    @DescQuality,
    @BastehKind,
    @BastehCount,
    @CountInBasteh
)
SELECT @GBillStockItemID AS BillStockItemID";
            ExecuteCommand(sqlQuery);

            // The inner join to View_KalaService returns only items whose GKalaID matches a row
            // there. The two left joins keep items that have no secondary unit or no matching
            // quality code, and give NULL for SecUnitName or QualityDesc.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_BillStockItemSelectByGBillStockID] (
    @GBillStockID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.BillStockItem.BillStockItemID, dbo.BillStockItem.GBillStockItemID, dbo.BillStockItem.GBillStockID, dbo.BillStockItem.GKalaID, dbo.BillStockItem.Quantityv1,
        dbo.BillStockItem.AcceptQuantity, dbo.BillStockItem.QualityCode, quality.QualityResultTitle AS QualityDesc,
        dbo.BillStockItem.OtherCost, dbo.BillStockItem.RadyabiNo, dbo.BillStockItem.SefareshNo, GroupId,
        dbo.BillStockItem.GKalaSecUnitID, dbo.BillStockItem.SecUnitQuantity, dbo.BillStockItem.VATPrice, dbo.BillStockItem.Descript, dbo.BillStockItem.DiscountPercent,
        dbo.BillStockItem.DiscountPrice, dbo.BillStockItem.IsAward, dbo.View_KalaService.KalaNo, dbo.View_KalaService.KalaName, dbo.View_KalaService.vahed1, SecUnitName,
        dbo.BillStockItem.DescQuality, dbo.BillStockItem.BastehKind, dbo.BillStockItem.BastehCount, BillStockItem.CountInBasteh
FROM  dbo.BillStockItem INNER JOIN dbo.View_KalaService ON dbo.BillStockItem.GKalaID = dbo.View_KalaService.GKalaID LEFT OUTER JOIN
        tblSecondaryUnits ON BillStockItem.GKalaSecUnitID = tblSecondaryUnits.GSecUnitID
        Left Outer Join QualityResultType quality On BillStockItem.QualityCode = quality.QualityResultCode
WHERE [GBillStockID] = @GBillStockID ";
            ExecuteCommand(sqlQuery);

            // CREATE is used rather than ALTER, so this step expects the procedure not to exist
            // yet. It removes every item of one receipt, which is what the NO ACTION foreign key
            // requires before that receipt can be deleted.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_BillStockItemDeleteByGBillStockID] (
    @GBillStockID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [BillStockItem]
WHERE [GBillStockID] = @GBillStockID";
            ExecuteCommand(sqlQuery);

            // A placeholder view is created so that the ALTER VIEW below has an existing object to
            // alter.
            sqlQuery = @"CREATE VIEW [dbo].[View_QCReport]
AS
SELECT 1 AS TTT FROM tblSanad AS Stub";
            ExecuteCommand(sqlQuery);

            // The unaccepted amount treats NULL as 0. Quantityv1 10 with AcceptQuantity 7.5 gives
            // 2.5, and 10 with NULL gives 10. The inner join to QualityResultType leaves out items
            // whose QualityCode is NULL or has no match. TUA_User is joined twice, once for the
            // creator and once, aliased TUA_User_1, for the approver. Both are left joins, so
            // receipts without either person still appear, with a NULL name.
            sqlQuery = @"ALTER VIEW [dbo].[View_QCReport]
AS
SELECT  dbo.BillStock.BillStockNo AS شماره, dbo.BillStock.BillStockDate AS تاریخ, dbo.BillStock.AtfNo AS عطف, dbo.BillStock.TahvilGirande AS [تحویل گیرنده], dbo.BillStock.TahvilDahande AS [تحویل دهنده],
    dbo.View_KalaServiceWithGroup.KalaNo AS [کد کالا], dbo.View_KalaServiceWithGroup.KalaName AS [نام کالا], dbo.View_KalaServiceWithGroup.vahed1 AS واحد, dbo.BillStockItem.BastehKind AS [نوع بسته],
    dbo.BillStockItem.BastehCount AS [تعداد بسته], dbo.BillStockItem.CountInBasteh AS [تعداد در بسته], dbo.BillStockItem.Quantityv1 AS مقدار, dbo.BillStockItem.AcceptQuantity AS [مقدار تایید شده],
    ISNULL(dbo.BillStockItem.Quantityv1, 0) - ISNULL(dbo.BillStockItem.AcceptQuantity, 0) AS [مقدار تایید نشده], dbo.QualityResultType.QualityResultTitle AS [نتیجه کنترل کیفی],
    dbo.BillStockItem.DescQuality AS [شرح کنترل کیفی], dbo.View_KalaServiceWithGroup.KalaDesc AS شرح1, dbo.View_KalaServiceWithGroup.KalaDesc2 AS شرح2,
    dbo.View_KalaServiceWithGroup.KalaDesc3 AS شرح3, dbo.View_KalaServiceWithGroup.KalaDesc4 AS شرح4, dbo.View_KalaServiceWithGroup.KalaBatch AS [تعداد بچ -ست],
    dbo.View_KalaServiceWithGroup.barCode AS بارکد, dbo.View_KalaServiceWithGroup.code1 AS [کد کلاس], dbo.View_KalaServiceWithGroup.name1 AS [نام کلاس],
    dbo.View_KalaServiceWithGroup.code2 AS [کد سرگروه], dbo.View_KalaServiceWithGroup.name2 AS [نام سرگروه], dbo.View_KalaServiceWithGroup.code3 AS [کد گروه],
    dbo.View_KalaServiceWithGroup.name3 AS [نام گروه], dbo.View_KalaServiceWithGroup.code4 AS [کد زیر گروه], dbo.View_KalaServiceWithGroup.name4 AS [نام زیر گروه],
    dbo.View_KalaServiceWithGroup.code5 AS [کد دسته], dbo.View_KalaServiceWithGroup.name5 AS [نام دسته], dbo.View_KalaServiceWithGroup.code6 AS [کد زیر دسته],
    dbo.View_KalaServiceWithGroup.name6 AS [نام زیر دسته], dbo.BillStockItem.RadyabiNo AS ردیابی, dbo.BillStockItem.SefareshNo AS سفارش, dbo.BillStockItem.Descript AS شرح, dbo.TUA_User.uName AS [ثبت کننده],
    TUA_User_1.uName AS [تایید کننده]
FROM  dbo.BillStock INNER JOIN
    dbo.BillStockItem ON dbo.BillStock.GBillStockID = dbo.BillStockItem.GBillStockID INNER JOIN
    dbo.View_KalaServiceWithGroup ON dbo.BillStockItem.GKalaID = dbo.View_KalaServiceWithGroup.GKalaID INNER JOIN
    dbo.QualityResultType ON dbo.BillStockItem.QualityCode = dbo.QualityResultType.QualityResultCode LEFT OUTER JOIN
    dbo.TUA_User ON dbo.BillStock.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS TUA_User_1 ON dbo.BillStock.GOkBy = TUA_User_1.GuCode ";
            ExecuteCommand(sqlQuery);
        }
    }
}
