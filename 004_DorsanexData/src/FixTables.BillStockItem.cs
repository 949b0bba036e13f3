/*
 * Brings the BillStockItem table and its database objects to one schema by sending a fixed series
 * of SQL statements through ExecuteCommand, one call per statement. It drops old columns, links
 * items to BillStock by GBillStockID, and adds packaging, quality and pricing columns. It then
 * redefines the insert and select procedures, adds a delete-by-bill procedure and builds a
 * quality-control report view. The order matters: the procedures and the view name columns added
 * earlier in the same method.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void BillStockItem()
        {
            // All five columns are removed in one statement, so the statement succeeds or fails as
            // a whole.
            string sql = "ALTER TABLE dbo.BillStockItem DROP COLUMN BillStockID, KalaID, BuyRequestDetailId, GBuyRequestDetailId, UnitPrice";
            ExecuteCommand(sql);
            // The foreign key requires every item's GBillStockID to match an existing BillStock
            // row. With NO ACTION, deleting or re-keying a bill that still has items is rejected
            // instead of cascading.
            sql = "ALTER TABLE dbo.BillStockItem ADD CONSTRAINT\r\n        \tFK_BillStockItem_BillStock FOREIGN KEY\r\n        \t(\r\n        \tGBillStockID\r\n        \t) REFERENCES dbo.BillStock\r\n        \t(\r\n        \tGBillStockID\r\n        \t) ON UPDATE  NO ACTION\r\n        \t ON DELETE  NO ACTION ";
            ExecuteCommand(sql);
            // The packaging and quality columns are nullable, so rows that already exist stay
            // valid without a value.
            sql = "ALTER TABLE dbo.BillStockItem Add DescQuality nvarchar(250) NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.BillStockItem Add BastehKind nvarchar(50) NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.BillStockItem Add BastehCount decimal(10,2) NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.BillStockItem Add CountInBasteh decimal(10,2) NULL";
            ExecuteCommand(sql);
            // Each NOT NULL column here has a named DEFAULT of 0. SQL Server needs the default to
            // fill rows that already exist when a NOT NULL column is added. Callers that omit
            // these columns also get zero: no VAT, no discount, not an award item.
            sql = "ALTER TABLE dbo.BillStockItem ADD\r\n    AcceptQuantity decimal(20, 8) NULL,\r\n    RadyabiNo nvarchar(20) NULL,\r\n    SefareshNo nvarchar(20) NULL,\r\n    GKalaSecUnitID uniqueidentifier NULL,\r\n    SecUnitQuantity decimal(20, 8) NULL,\r\n    VATPrice decimal(18, 0) NOT NULL CONSTRAINT DF_BillStockItem_VATPrice DEFAULT ((0)),\r\n    Descript nvarchar(150) NULL,\r\n    DiscountPercent decimal(18, 2) NOT NULL CONSTRAINT DF_BillStockItem_DiscountPercent DEFAULT ((0)),\r\n    DiscountPrice decimal(18, 0) NOT NULL CONSTRAINT DF_BillStockItem_DiscountPrice DEFAULT ((0)),\r\n    IsAward bit NOT NULL CONSTRAINT DF_BillStockItem_IsAward DEFAULT ((0))";
            ExecuteCommand(sql);
            // Three ALTER COLUMN statements go in one batch. They set AcceptQuantity,
            // SecUnitQuantity and Quantityv1 to decimal(20, 8), which matches the insert
            // procedure's parameter types.
            sql = "ALTER TABLE BillStockItem ALTER COLUMN AcceptQuantity decimal(20, 8)\r\nALTER TABLE BillStockItem ALTER COLUMN SecUnitQuantity decimal(20, 8)\r\nALTER TABLE BillStockItem ALTER COLUMN Quantityv1 decimal(20, 8)";
            ExecuteCommand(sql);
            // The procedure makes the row key with NEWID() rather than taking it from the caller.
            // It returns the key as a one-row result named BillStockItemID. DescQuality is the
            // only parameter with a default (''), so callers may leave it out; every other
            // parameter must be passed.
            sql = "ALTER PROCEDURE [dbo].[usp_BillStockItemInsert] (\r\n    @GBillStockID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @Quantityv1 decimal(20, 8),\r\n    @AcceptQuantity decimal(20, 8),\r\n    @QualityCode tinyint,\r\n    @OtherCost decimal(18, 0),\r\n    @RadyabiNo nvarchar(20),\r\n    @SefareshNo nvarchar(20),\r\n    @GKalaSecUnitID uniqueidentifier,\r\n    @SecUnitQuantity decimal(20, 8),\r\n    @VATPrice decimal(18, 0),\r\n    @Descript nvarchar(150),\r\n    @DiscountPercent decimal(18, 2),\r\n    @DiscountPrice decimal(18, 0),\r\n    @IsAward bit,\r\n    @BastehKind nvarchar(50),\r\n    @BastehCount decimal(10,2),\r\n    @CountInBasteh decimal(10,2),\r\n    @DescQuality nvarchar(250) = ''\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GBillStockItemID uniqueidentifier\r\nSET @GBillStockItemID = NEWID()\r\nINSERT INTO [BillStockItem] (\r\n    [GBillStockItemID],\r\n    [GBillStockID],\r\n    [GKalaID],\r\n    [Quantityv1],\r\n    [AcceptQuantity],\r\n    [QualityCode],\r\n    [OtherCost],\r\n    [RadyabiNo],\r\n    [SefareshNo],\r\n    [GKalaSecUnitID],\r\n    [SecUnitQuantity],\r\n    [VATPrice],\r\n    [Descript],\r\n    [DiscountPercent],\r\n    [DiscountPrice],\r\n    [IsAward],\r\n    [DescQuality],\r\n    [BastehKind],\r\n    [BastehCount],\r\n    [CountInBasteh]\r\n) VALUES (\r\n    @GBillStockItemID,\r\n    @GBillStockID,\r\n    @GKalaID,\r\n    @Quantityv1,\r\n    @AcceptQuantity,\r\n    @QualityCode,\r\n    @OtherCost,\r\n    @RadyabiNo,\r\n    @SefareshNo,\r\n    @GKalaSecUnitID,\r\n    @SecUnitQuantity,\r\n    @VATPrice,\r\n    @Descript,\r\n    @DiscountPercent,\r\n    @DiscountPrice,\r\n    @IsAward,\r\n    @DescQuality,\r\n    @BastehKind,\r\n    @BastehCount,\r\n    @CountInBasteh\r\n)\r\nSELECT @GBillStockItemID AS BillStockItemID";
            ExecuteCommand(sql);
            // Items are inner-joined to View_KalaService, so an item whose GKalaID has no match
            // there is not returned. The secondary-unit and quality joins are outer joins, so a
            // missing unit or quality code yields NULL SecUnitName or QualityDesc but keeps the
            // row.
            sql = "ALTER PROCEDURE [dbo].[usp_BillStockItemSelectByGBillStockID] (\r\n    @GBillStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.BillStockItem.BillStockItemID, dbo.BillStockItem.GBillStockItemID, dbo.BillStockItem.GBillStockID, dbo.BillStockItem.GKalaID, dbo.BillStockItem.Quantityv1,\r\n        dbo.BillStockItem.AcceptQuantity, dbo.BillStockItem.QualityCode, quality.QualityResultTitle AS QualityDesc,\r\n        dbo.BillStockItem.OtherCost, dbo.BillStockItem.RadyabiNo, dbo.BillStockItem.SefareshNo, GroupId,\r\n        dbo.BillStockItem.GKalaSecUnitID, dbo.BillStockItem.SecUnitQuantity, dbo.BillStockItem.VATPrice, dbo.BillStockItem.Descript, dbo.BillStockItem.DiscountPercent,\r\n        dbo.BillStockItem.DiscountPrice, dbo.BillStockItem.IsAward, dbo.View_KalaService.KalaNo, dbo.View_KalaService.KalaName, dbo.View_KalaService.vahed1, SecUnitName,\r\n        dbo.BillStockItem.DescQuality, dbo.BillStockItem.BastehKind, dbo.BillStockItem.BastehCount, BillStockItem.CountInBasteh\r\nFROM  dbo.BillStockItem INNER JOIN dbo.View_KalaService ON dbo.BillStockItem.GKalaID = dbo.View_KalaService.GKalaID LEFT OUTER JOIN\r\n        tblSecondaryUnits ON BillStockItem.GKalaSecUnitID = tblSecondaryUnits.GSecUnitID\r\n        Left Outer Join QualityResultType quality On BillStockItem.QualityCode = quality.QualityResultCode\r\nWHERE [GBillStockID] = @GBillStockID ";
            ExecuteCommand(sql);
            // This is a CREATE, not an ALTER, so the procedure is expected not to exist yet. It
            // removes every item of one bill at once, which has to happen before the bill itself
            // can be deleted under the NO ACTION foreign key above.
            sql = "CREATE PROCEDURE [dbo].[usp_BillStockItemDeleteByGBillStockID] (\r\n    @GBillStockID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [BillStockItem]\r\nWHERE [GBillStockID] = @GBillStockID";
            ExecuteCommand(sql);
            // The one-column body only makes sure a View_QCReport object exists, because the ALTER
            // VIEW that follows needs an existing view to replace.
            sql = "CREATE VIEW [dbo].[View_QCReport]\r\nAS\r\nSELECT 1 AS TTT FROM tblSanad AS Placeholder";
            ExecuteCommand(sql);
            // The column aliases are Persian report headings. The unapproved quantity treats NULLs
            // as zero: received 10 with accepted 7 gives 3, and received 10 with no accepted value
            // gives 10. QualityResultType is inner-joined, so items with no matching QualityCode
            // are left out of the report. The creator and approver joins are outer joins, so a
            // missing user gives a NULL name instead of dropping the row.
            sql = "ALTER VIEW [dbo].[View_QCReport]\r\nAS\r\nSELECT  dbo.BillStock.BillStockNo AS شماره, dbo.BillStock.BillStockDate AS تاریخ, dbo.BillStock.AtfNo AS عطف, dbo.BillStock.TahvilGirande AS [تحویل گیرنده], dbo.BillStock.TahvilDahande AS [تحویل دهنده],\r\n    dbo.View_KalaServiceWithGroup.KalaNo AS [کد کالا], dbo.View_KalaServiceWithGroup.KalaName AS [نام کالا], dbo.View_KalaServiceWithGroup.vahed1 AS واحد, dbo.BillStockItem.BastehKind AS [نوع بسته],\r\n    dbo.BillStockItem.BastehCount AS [تعداد بسته], dbo.BillStockItem.CountInBasteh AS [تعداد در بسته], dbo.BillStockItem.Quantityv1 AS مقدار, dbo.BillStockItem.AcceptQuantity AS [مقدار تایید شده],\r\n    ISNULL(dbo.BillStockItem.Quantityv1, 0) - ISNULL(dbo.BillStockItem.AcceptQuantity, 0) AS [مقدار تایید نشده], dbo.QualityResultType.QualityResultTitle AS [نتیجه کنترل کیفی],\r\n    dbo.BillStockItem.DescQuality AS [شرح کنترل کیفی], dbo.View_KalaServiceWithGroup.KalaDesc AS شرح1, dbo.View_KalaServiceWithGroup.KalaDesc2 AS شرح2,\r\n    dbo.View_KalaServiceWithGroup.KalaDesc3 AS شرح3, dbo.View_KalaServiceWithGroup.KalaDesc4 AS شرح4, dbo.View_KalaServiceWithGroup.KalaBatch AS [تعداد بچ -ست],\r\n    dbo.View_KalaServiceWithGroup.barCode AS بارکد, dbo.View_KalaServiceWithGroup.code1 AS [کد کلاس], dbo.View_KalaServiceWithGroup.name1 AS [نام کلاس],\r\n    dbo.View_KalaServiceWithGroup.code2 AS [کد سرگروه], dbo.View_KalaServiceWithGroup.name2 AS [نام سرگروه], dbo.View_KalaServiceWithGroup.code3 AS [کد گروه],\r\n    dbo.View_KalaServiceWithGroup.name3 AS [نام گروه], dbo.View_KalaServiceWithGroup.code4 AS [کد زیر گروه], dbo.View_KalaServiceWithGroup.name4 AS [نام زیر گروه],\r\n    dbo.View_KalaServiceWithGroup.code5 AS [کد دسته], dbo.View_KalaServiceWithGroup.name5 AS [نام دسته], dbo.View_KalaServiceWithGroup.code6 AS [کد زیر دسته],\r\n    dbo.View_KalaServiceWithGroup.name6 AS [نام زیر دسته], dbo.BillStockItem.RadyabiNo AS ردیابی, dbo.BillStockItem.SefareshNo AS سفارش, dbo.BillStockItem.Descript AS شرح, dbo.TUA_User.uName AS [ثبت کننده],\r\n    TUA_User_1.uName AS [تایید کننده]\r\nFROM  dbo.BillStock INNER JOIN\r\n    dbo.BillStockItem ON dbo.BillStock.GBillStockID = dbo.BillStockItem.GBillStockID INNER JOIN\r\n    dbo.View_KalaServiceWithGroup ON dbo.BillStockItem.GKalaID = dbo.View_KalaServiceWithGroup.GKalaID INNER JOIN\r\n    dbo.QualityResultType ON dbo.BillStockItem.QualityCode = dbo.QualityResultType.QualityResultCode LEFT OUTER JOIN\r\n    dbo.TUA_User ON dbo.BillStock.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n    dbo.TUA_User AS TUA_User_1 ON dbo.BillStock.GOkBy = TUA_User_1.GuCode ";
            ExecuteCommand(sql);
        }
    }
}
