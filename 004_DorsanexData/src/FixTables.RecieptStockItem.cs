
/*
 * Brings the receipt-stock-item schema and two stock lookup tables up to date by sending fixed
 * T-SQL text through ExecuteCommand, one batch per call. RecieptStockItem first adds and widens
 * columns on tblReceiptStockItem and then backfills VATOption. Only after that does it redefine
 * the insert procedure, View_ReceiptStockItem and the select-by-header procedure, all of which
 * name the new columns. RecieptStock_OrderStock_Kind seeds StockOrderKind and StockReciveKind with
 * fixed code and name rows, skipping any code already present. The two methods share no state
 * beyond the local sql string each one builds.
 */
namespace Dorsanex.Data
{
	public partial class FixTables
    {
        #region RecieptStockItem
        /// <summary>
        /// Order matters here. The procedure and view rewrites at the end reference columns added
        /// by the earlier ALTER TABLE steps. SQL Server rejects an ALTER PROCEDURE whose INSERT
        /// names a column missing from an existing table, so the column steps must stay ahead of
        /// them.
        /// </summary>
        void RecieptStockItem()
        {
            // Nullable GUID columns need no default, so every existing row simply gets NULL in
            // each of them.
            string sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GKalaOrderID uniqueidentifier NULL,
	GFOPayKalaID uniqueidentifier NULL,
	GFOPayMahmolehID uniqueidentifier NULL";
			ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GMuOrderID uniqueidentifier NULL,
	GMuPayKalaID uniqueidentifier NULL,
	GMuPayMahmooleID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // These three columns are NOT NULL with a named DEFAULT constraint, so SQL Server
            // fills every existing row with the default as each column is added: VATOption 1,
            // RowCostPercent 0 and RowCostPrice 0. decimal(6, 2) holds values up to 9999.99.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	VATOption int NOT NULL CONSTRAINT DF_tblReceiptStockItem_VATOption DEFAULT 1,
	RowCostPercent decimal(6, 2) NOT NULL CONSTRAINT DF_tblReceiptStockItem_RowCostPercent DEFAULT 0,
	RowCostPrice decimal(18, 0) NOT NULL CONSTRAINT DF_tblReceiptStockItem_RowCostPrice DEFAULT 0";
            ExecuteCommand(sql);

            // This backfill must follow the add above, because VATOption does not exist until
            // then. Rows that already carry tax are switched from the default 1 to 2. For example,
            // a row with VATPrice 0 keeps VATOption 1, while a row with VATPrice 1500 gets 2.
            sql = @"UPDATE dbo.tblReceiptStockItem SET VATOption = 2 WHERE VATPrice > 0";
            ExecuteCommand(sql);

            sql = "ALTER TABLE dbo.tblReceiptStockItem ADD GAttachFileId uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            // These four nullable GUID columns back the @GSaleRequestID, @CenterProjectId1,
            // @CenterProjectId2 and @MasrafUnitId parameters of the insert procedure. The view
            // joins them to sale requests, to two center-project lookups and to MasrafUnit.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            // Both quantity columns are widened to decimal(20, 8), which leaves 12 digits before
            // the point and 8 after. The two statements run in one batch, and the new type matches
            // the @Quantityv1 and @SecUnitQuantity parameters of the insert procedure below.
            sql = @"ALTER TABLE tblReceiptStockItem ALTER COLUMN Quantityv1 decimal(20, 8)
ALTER TABLE tblReceiptStockItem ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);
            
            // FromSerial and ToSerial are nullable nvarchar(50), and the insert procedure defaults
            // both to NULL.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	FromSerial nvarchar(50) NULL,
	ToSerial nvarchar(50) NULL";
            ExecuteCommand(sql);
            
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD BuyContractId uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD GAttributeDetailID uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            // Because this column is NOT NULL with DEFAULT 0, existing rows get 0 rather than
            // NULL, matching the 0 default style of the other cost columns.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD OtherCostVAT decimal(18, 0) NOT NULL CONSTRAINT DF_ReceiptStockItem_OtherCostVAT DEFAULT 0";
            ExecuteCommand(sql);
            
            // The broken columns are nullable here. However, the insert procedure defaults
            // @BrokenAmount and @SumBroken to 0, so rows inserted through it without these values
            // store 0 rather than NULL.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD
	BrokenAmount decimal(20, 8) NULL,
	SumBroken decimal(20, 8) NULL,
	BrokenDate nvarchar(10) NULL";
            ExecuteCommand(sql);
            
            // SaleRetReasonName is added without NOT NULL or a default, so existing rows get NULL.
            // The insert procedure still has no default for this parameter, so every call must
            // pass it.
            sql = @"ALTER TABLE dbo.tblReceiptStockItem ADD SaleRetReasonName nvarchar(500)";
            ExecuteCommand(sql);



            // ALTER PROCEDURE needs usp_tblReceiptStockItemInsert to exist already. The procedure
            // makes the row key itself with NEWID and returns it as a one-row result column named
            // GReceiptStockItemID. SET NOCOUNT ON keeps the insert's row-count message from coming
            // ahead of that result. Callers may omit any parameter that has a default. Parameters
            // without one, such as the key and quantity parameters, @IsAward and
            // @SaleRetReasonName, must always be passed.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockItemInsert]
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
            ExecuteCommand(sql);


            // The view exposes every item column through RsItm.*, and SQL Server fixes a view's
            // column list when the view is created or altered. Re-altering it here, after the
            // column adds, is what makes the new columns visible. The join to tblInv is INNER, so
            // an item whose GInvId has no inventory row drops out of the view. Every other join is
            // LEFT OUTER, which leaves the looked-up code and name columns NULL when a reference
            // is NULL or unmatched.
            sql = @"ALTER VIEW [dbo].[View_ReceiptStockItem]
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
            ExecuteCommand(sql);


            // Returns every view row for one receipt header, ordered by ReceiptStockItemID.
            // Because it reads the view, items with no matching inventory row are left out here as
            // well.
            sql = @"ALTER PROCEDURE [dbo].[usp_tblReceiptStockItemSelectByGReceiptStockID]
(
	@GReceiptStockID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM View_ReceiptStockItem
WHERE [GReceiptStockID] = @GReceiptStockID
ORDER BY ReceiptStockItemID";
            ExecuteCommand(sql);
        }
        #endregion RecieptStockItem

        #region رسید و حواله انبار : نوع های حواله و رسید
        /// <summary>
        /// Each IF NOT EXISTS guard tests one code before inserting it. Running this again
        /// therefore adds only missing codes and leaves the names of codes already present
        /// unchanged.
        /// </summary>
        void RecieptStock_OrderStock_Kind()
        {
            string sql;

            // Order kinds use codes 1 to 5, 8 to 11 and 99; codes 6 and 7 are not seeded by this
            // batch.
            sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM StockOrderKind WHERE OrderKindCode = 1)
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
            ExecuteCommand(sql);

            // Receive kinds use codes 1 to 11 and 99. Codes 9, 11 and 99 carry the same names as
            // the order kinds with those codes, but the two tables are seeded independently.
            sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM StockReciveKind WHERE ReciveKindCode = 1)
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
            ExecuteCommand(sql);
        }
        #endregion رسید و حواله انبار : نوع های حواله و رسید

    }
}
