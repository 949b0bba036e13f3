/*
 * Brings the receipt-line table, its insert procedure, its detail view and its per-receipt lookup
 * procedure into agreement, then fills in the stock issue and receipt kind tables.
 * RecieptStockItem sends each change to ExecuteCommand as its own batch. The order matters: every
 * column is added before the UPDATE, the procedure and the view that refer to it.
 * RecieptStock_OrderStock_Kind inserts only the kind codes that are not yet present. The two
 * methods use only their own local command strings and share no fields.
 */
using Dorsanex.Core;
using Dorsanex.Core.Entity;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the schema steps one after another, reusing a single command string. The column
        /// additions come first, then the value backfill and precision change, then the procedure,
        /// and last the view and the lookup that reads it. Moving the procedure or view above the
        /// column steps would make them refer to columns that do not exist yet.
        /// </summary>
        private void RecieptStockItem()
        {
            // The link columns are added as nullable, so existing rows need no value and are left
            // NULL.
            string sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GKalaOrderID uniqueidentifier NULL,
	GFOPayKalaID uniqueidentifier NULL,
	GFOPayMahmolehID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GMuOrderID uniqueidentifier NULL,
	GMuPayKalaID uniqueidentifier NULL,
	GMuPayMahmooleID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // Adding NOT NULL columns to a table that already has rows needs a default. The named
            // DEFAULT constraints fill existing rows: VATOption becomes 1, and RowCostPercent and
            // RowCostPrice become 0.
            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	VATOption int NOT NULL CONSTRAINT DF_tblReceiptStockItem_VATOption DEFAULT 1,
	RowCostPercent decimal(6, 2) NOT NULL CONSTRAINT DF_tblReceiptStockItem_RowCostPercent DEFAULT 0,
	RowCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_tblReceiptStockItem_RowCostPrice DEFAULT 0";
            ExecuteCommand(sqlCommand);

            // This has to be a separate batch after the ADD. SQL Server compiles a whole batch
            // before running it, so a reference to VATOption in the same batch as its ADD would
            // fail as an invalid column. Example: a row with VATPrice 150 becomes VATOption 2,
            // while rows with VATPrice 0 or NULL keep the default 1.
            sqlCommand = "UPDATE dbo.tblReceiptStockItem SET VATOption = 2 WHERE VATPrice > 0";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD GAttachFileId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // Both columns become decimal(20, 8), which allows 12 digits before the point and 8
            // after. The insert procedure's @Quantityv1 and @SecUnitQuantity use the same type. A
            // quantity such as 0.123456789 passed in is rounded to 0.12345679.
            sqlCommand = @"ALTER TABLE tblReceiptStockItem ALTER COLUMN Quantityv1 decimal(20, 8)
ALTER TABLE tblReceiptStockItem ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sqlCommand);

            // The serial range is stored as two free-text bounds of up to 50 characters each.
            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	FromSerial nvarchar(50) NULL,
	ToSerial nvarchar(50) NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD BuyContractId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            // As with VATOption, the DEFAULT 0 constraint fills existing rows so the column can be
            // NOT NULL.
            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD OtherCostVAT decimal(18, 0) NOT NULL CONSTRAINT DF_ReceiptStockItem_OtherCostVAT DEFAULT 0";
            ExecuteCommand(sqlCommand);

            // These columns are nullable, so existing rows stay NULL. The insert procedure
            // defaults BrokenAmount and SumBroken to 0, so new rows get 0 unless NULL is passed
            // explicitly. BrokenDate is held as text of at most 10 characters.
            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	BrokenAmount decimal(20, 8) NULL,
	SumBroken decimal(20, 8) NULL,
	BrokenDate nvarchar(10) NULL";
            ExecuteCommand(sqlCommand);

            // The column takes NULL, but the insert procedure gives @SaleRetReasonName no default,
            // so every caller must pass it, even if only as NULL.
            sqlCommand = @"ALTER TABLE dbo.tblReceiptStockItem ADD SaleRetReasonName nvarchar(500)";
            ExecuteCommand(sqlCommand);

            // ALTER PROCEDURE needs the procedure to exist already. Parameters without a default
            // must be supplied: receipt, item, quality, quantity, prices, the two reference
            // numbers, company, secondary unit, inventory, IsAward and SaleRetReasonName. The key
            // is created here with NEWID() and returned as a one-row result named
            // GReceiptStockItemID. SET NOCOUNT ON keeps row-count messages from coming before that
            // result. Every column list entry is matched by position in VALUES, so a column added
            // here must go in the same place in both lists.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockItemInsert]
(
    @GReceiptStockID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @QualityCode tinyint,
    @Quantityv1 decimal(20, 8),
    @UnitPrice decimal(18, 6),
    @OtherCost decimal(18, 0),
    @OtherCostVAT decimal(18, 0),
    @RadyabiNo nvarchar(20),
    @SefareshNo nvarchar(20),
    @GCompanyID uniqueidentifier,
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(20, 8),
    @GInvId uniqueidentifier,
    @VATPrice decimal(18, 0) = 0,
    @Descript Nvarchar(150) = '-',
    @DiscountPercent decimal(18, 2) = 0,
    @DiscountPrice decimal(18, 0) = 0,
    @GAccID uniqueidentifier = NULL,
    @GSubDetailID uniqueidentifier = NULL,
    @GSubDetailID5 uniqueidentifier = NULL,
    @GSubDetailID6 uniqueidentifier = NULL,
    @IsAward bit,
    @CurrencyPrice money = 0,
    @GKalaOrderID uniqueidentifier = NULL,
    @GFOPayKalaID uniqueidentifier = NULL,
    @GFOPayMahmolehID uniqueidentifier = NULL,
    @GMuOrderID uniqueidentifier = NULL,
    @GMuPayKalaID uniqueidentifier = NULL,
    @GMuPayMahmooleID uniqueidentifier = NULL,
	@VATOption int = 1,
	@RowCostPercent decimal(6, 2) = 0,
	@RowCostPrice decimal(18, 0) = 0,
    @GAttachFileId uniqueidentifier = NULL,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @FromSerial nvarchar(50) = NULL,
	@ToSerial nvarchar(50) = NULL,
    @BuyContractId uniqueidentifier = NULL,
    @GAttributeDetailID uniqueidentifier = NULL,
    @BrokenAmount decimal(20, 8) = 0,
	@SumBroken decimal(20, 8) = 0,
    @BrokenDate nvarchar(10) = NULL,
    @SaleRetReasonName nvarchar(500)
)
AS
SET NOCOUNT ON
DECLARE @GReceiptStockItemID uniqueidentifier
SET @GReceiptStockItemID = NEWID()
INSERT INTO [tblReceiptStockItem] (
    [GReceiptStockItemID],
    [GReceiptStockID],
    [GKalaID],
    [GInvID],
    [QualityCode],
    [Quantityv1],
    [UnitPrice],
    [OtherCost],
    [OtherCostVAT],
    [RadyabiNo],
    [SefareshNo],
    [GCompanyID],
    [GKalaSecUnitID],
    [SecUnitQuantity],
    [VATPrice],
    [Descript],
    [DiscountPercent],
    [DiscountPrice],
    [GAccID],
    [GSubDetailID],
    [GSubDetailID5],
    [GSubDetailID6],
    [IsAward],
    [CurrencyPrice],
    [GKalaOrderID],
    [GFOPayKalaID],
    [GFOPayMahmolehID],
    [GMuOrderID],
    [GMuPayKalaID],
    [GMuPayMahmooleID],
	[VATOption],
	[RowCostPercent],
	[RowCostPrice],
	[GAttachFileId],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [FromSerial],
    [ToSerial],
    [BuyContractId],
    [GAttributeDetailID],
    [BrokenAmount],
	[SumBroken],
    [BrokenDate],
    [SaleRetReasonName]
) VALUES (
    @GReceiptStockItemID,
    @GReceiptStockID,
    @GKalaID,
    @GInvID,
    @QualityCode,
    @Quantityv1,
    @UnitPrice,
    @OtherCost,
    @OtherCostVAT,
    @RadyabiNo,
    @SefareshNo,
    @GCompanyID,
    @GKalaSecUnitID,
    @SecUnitQuantity,
    @VATPrice,
    @Descript,
    @DiscountPercent,
    @DiscountPrice,
    @GAccID,
    @GSubDetailID,
    @GSubDetailID5,
    @GSubDetailID6,
    @IsAward,
    @CurrencyPrice,
    @GKalaOrderID,
    @GFOPayKalaID,
    @GFOPayMahmolehID,
    @GMuOrderID,
    @GMuPayKalaID,
    @GMuPayMahmooleID,
	@VATOption,
	@RowCostPercent,
	@RowCostPrice,
    @GAttachFileId,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @FromSerial,
    @ToSerial,
    @BuyContractId,
    @GAttributeDetailID,
    @BrokenAmount,
	@SumBroken,
    @BrokenDate,
    @SaleRetReasonName
)
SELECT @GReceiptStockItemID AS GReceiptStockItemID";
            ExecuteCommand(sqlCommand);

            // RsItm.* is expanded to the table's columns at the time the view is altered, so the
            // view must be redefined after the columns above are added. The join to tblInv is
            // INNER, so a line whose GInvId matches no inventory row is left out of this view and
            // of the lookup below. All other joins are LEFT OUTER and give NULLs when no match is
            // found. tblSubDetailGroup and View_CenterProjects are each joined more than once, so
            // their columns are aliased (SubDetailCode5, VcpCode1 and so on) to keep the names
            // unique. A join key that matches several rows repeats the line once per match.
            sqlCommand = @"ALTER VIEW [dbo].[View_ReceiptStockItem]
AS
SELECT RsItm.*, Kala.GroupName,Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode,
    Kala.code1, Kala.name1, Kala.code2, Kala.name2, Kala.code3, Kala.name3, Kala.code4, Kala.name4, Kala.code5, Kala.name5, Kala.code6, Kala.name6,
    Kala.FaniNo, Sru.SecUnitName, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, SDtl.SubDetailCode, SDtl.SubDetailName, Inv.InvName, Kala.GroupID,
    SDtl1.SubDetailCode AS SubDetailCode5, SDtl1.SubDetailName AS SubDetailName5, Kala.SerialForce, SDtl2.SubDetailCode AS SubDetailCode6,
    SDtl2.SubDetailName AS SubDetailName6, Kala.InvKalaTypeID, QualityResultTitle AS QualityDesc, Inv.InvCode, Inv.GAccID AS GInvAccID,
    Inv.GTafzilID AS GInvTafzilID4, Inv.GTafzilID5 AS GInvTafzilID5, Inv.GTafzilID6 AS GInvTafzilID6, MM.MahmooleNo AS MuMahmooleNo,Sr.SaleRequestNo,
    Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Bc.BuyContractNo, Atd.AttributeDetailCode, Atd.AttributeDetailValue, Atd.AttributeDetailDesc1,
    Atd.AttributeDetailDesc2, Atd.AttributeDetailDesc3, Atd.AttributeDetailDesc4
FROM  dbo.tblReceiptStockItem AS RsItm INNER JOIN
    dbo.tblInv AS Inv ON RsItm.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.QualityResultType ON RsItm.QualityCode = dbo.QualityResultType.QualityResultCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl2 ON RsItm.GSubDetailID6 = SDtl2.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl1 ON RsItm.GSubDetailID5 = SDtl1.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl ON RsItm.GSubDetailID = SDtl.GSubDetailID LEFT OUTER JOIN
    dbo.tblCoding ON RsItm.GAccID = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Sru ON RsItm.GKalaSecUnitID = Sru.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaServiceWithGroup AS Kala ON RsItm.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.MuPayMahmoole AS MM ON RsItm.GMuPayMahmooleID = MM.MuPayMahmooleID  LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON RsItm.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON RsItm.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON RsItm.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON RsItm.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.BuyContract AS Bc ON Bc.BuyContractId = RsItm.BuyContractId LEFT OUTER JOIN
    dbo.AttributeDetail AS Atd ON RsItm.GAttributeDetailID = Atd.GAttributeDetailID";
            ExecuteCommand(sqlCommand);

            // Returns every view column for the lines of one receipt, sorted by ReceiptStockItemID
            // rather than by the NEWID key, which has no order. Because it reads the view, a line
            // is missing here exactly when the INNER join on inventory drops it.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockItemSelectByGReceiptStockID]
(
	@GReceiptStockID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM View_ReceiptStockItem
WHERE [GReceiptStockID] = @GReceiptStockID
ORDER BY ReceiptStockItemID";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Each code is checked on its own before it is inserted, so running this again adds only
        /// the missing codes. A row that already has the code keeps its existing name, even if that
        /// name differs from the one given here. Issue kinds use codes 1 to 5, 8 to 11 and 99;
        /// codes 6 and 7 are never inserted.
        /// </summary>
        private void RecieptStock_OrderStock_Kind()
        {
            string sqlCommand = @"IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 1)
	INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (1, N'تحویل فروش')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 2)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (2, N'برگشت از خرید')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 3)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (3, N'تحویل به پروژه')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 4)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (4, N'حواله مصرف')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 5)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (5, N'تحویل دارایی ثابت')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 8)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (8, N'فاکتور سرویس')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 9)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (9, N'کالای امانی')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 10)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (10, N'انتقال صادره')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 11)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (11, N'حق العمل کاری')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 99)
	  INSERT INTO StockOrderKind (OrderKindCode, OrderKindName) VALUES (99, N'سایر')";
            ExecuteCommand(sqlCommand);

            // The receipt kinds use the same insert-if-missing pattern, with codes 1 to 11 and 99.
            // Code 9 and code 11 have the same names as codes 9 and 11 in the issue kind table.
            sqlCommand = @"IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 1)
    INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (1, N'خرید کالا')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 2)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (2, N'دریافت از تولید')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 3)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (3, N'دریافت از پروژه')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 4)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (4, N'رسید ضایعات ')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 5)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (5, N'دریافت اموال کارکرده')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 6)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (6, N'برگشت از فروش')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 7)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (7, N'رسید مصرف مستقیم')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 8)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (8, N'خرید خارجی')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 9)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (9, N'کالای امانی')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 10)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (10, N'انتقال وارده')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 11)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (11, N'حق العمل کاری')
IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 99)
     INSERT INTO StockReciveKind (ReciveKindCode, ReciveKindName) VALUES (99, N'سایر')";
            ExecuteCommand(sqlCommand);
        }
    }
}
