/*
 * Builds the fixed-asset receipt schema by sending a fixed sequence of T-SQL batches through
 * ExecuteCommand, one batch per call. RecieptAssetsItem creates the line table, its defaults and
 * foreign key, then adds later columns, the lookup view and the delete, insert and select
 * procedures in that order, because the view reads the added columns and the select procedure
 * reads the view. OtherCostAssets follows the same create-then-alter pattern for the extra-cost
 * table. Objects are created first as stubs and then altered, so a run can replace their bodies
 * whether or not they already existed.
 */
using Dorsanex.Core;


namespace Dorsanex.Data
{
	public partial class FixTables
	{
        /// <summary>
        /// Each step depends on earlier ones: the defaults need the table, the view needs KalaName,
        /// GBranchID, GChattelsKindID and the demol columns, and the select procedure reads the
        /// view. ReceiptAssets must already exist, because the foreign key below refers to it.
        /// Return values are ignored except for the demol columns.
        /// </summary>
        private void RecieptAssetsItem()
        {
            // ReceiptAssetsItemID is the clustered identity key. GReceiptAssetsItemID is the GUID
            // that the insert procedure returns to callers. Quantities keep 4 decimals and
            // UnitPrice keeps 6. Discount, other cost, VAT and row-cost amounts use scale 0, so
            // they hold whole values only.
            string sql = @"CREATE TABLE [dbo].[ReceiptAssetsItem]
(
	[ReceiptAssetsItemID] [int] IDENTITY(1,1) NOT NULL,
	[GReceiptAssetsItemID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GReceiptAssetsID] [uniqueidentifier] NULL,
	[GInvId] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Quantityv1] [decimal](18, 4) NOT NULL,
	[UnitPrice] [decimal](18, 6) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](18, 4) NOT NULL,
	[QualityCode] [tinyint] NOT NULL,
	[Descript] [nvarchar](150) NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[DiscountPercent] [decimal](18, 2) NOT NULL,
	[DiscountPrice] [decimal](18, 0) NOT NULL,
	[OtherCost] [decimal](18, 0) NOT NULL,
	[VATPrice] [decimal](18, 0) NOT NULL,
	[GAccID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[GSubDetailID5] [uniqueidentifier] NULL,
	[GSubDetailID6] [uniqueidentifier] NULL,
	[IsAward] [bit] NOT NULL,
	[CurrencyPrice] [money] NOT NULL,
	[GKalaOrderID] [uniqueidentifier] NULL,
	[GFOPayKalaID] [uniqueidentifier] NULL,
	[GFOPayMahmolehID] [uniqueidentifier] NULL,
	[GMuOrderID] [uniqueidentifier] NULL,
	[GMuPayKalaID] [uniqueidentifier] NULL,
	[GMuPayMahmooleID] [uniqueidentifier] NULL,
	[VATOption] [int] NOT NULL,
	[RowCostPercent] [decimal](6, 2) NOT NULL,
	[RowCostPrice] [decimal](18, 0) NOT NULL,
	[GAttachFileId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_ReceiptAssetsItem] PRIMARY KEY CLUSTERED
(
	[ReceiptAssetsItemID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Most NOT NULL columns default to 0, and VATOption defaults to 1, so a direct INSERT
            // may leave them out. The foreign key is nullable: a NULL GReceiptAssetsID passes, but
            // a non-null value must match a ReceiptAssets row. CHECK CONSTRAINT leaves the key
            // enabled for later writes.
            sql = @"ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_GReceiptAssetsItemID]  DEFAULT (newid()) FOR [GReceiptAssetsItemID]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_Quantityv1]  DEFAULT ((0)) FOR [Quantityv1]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_UnitPrice]  DEFAULT ((0)) FOR [UnitPrice]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_DiscountPercent]  DEFAULT ((0)) FOR [DiscountPercent]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_DiscountPrice]  DEFAULT ((0)) FOR [DiscountPrice]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_OtherCost]  DEFAULT ((0)) FOR [OtherCost]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_VATPrice]  DEFAULT ((0)) FOR [VATPrice]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_IsAward]  DEFAULT ((0)) FOR [IsAward]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_VATOption]  DEFAULT ((1)) FOR [VATOption]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_RowCostPercent]  DEFAULT ((0)) FOR [RowCostPercent]
ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_RowCostPrice]  DEFAULT ((0)) FOR [RowCostPrice]
ALTER TABLE [dbo].[ReceiptAssetsItem]  WITH CHECK ADD  CONSTRAINT [FK_ReceiptAssetsItem_ReceiptAssets] FOREIGN KEY([GReceiptAssetsID])
REFERENCES [dbo].[ReceiptAssets] ([GReceiptAssetsID])
ALTER TABLE [dbo].[ReceiptAssetsItem] CHECK CONSTRAINT [FK_ReceiptAssetsItem_ReceiptAssets]";
            ExecuteCommand(sql);

            // Columns added after the CREATE are nullable, so adding them works even when the
            // table already holds rows.
            sql = @"ALTER TABLE ReceiptAssetsItem ADD [KalaName] [nvarchar](150) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.ReceiptAssetsItem ADD GBranchID uniqueidentifier NULL, GChattelsKindID uniqueidentifier NULL";
            ExecuteCommand(sql);

            // The three columns are added in one ALTER, so they succeed or fail together.
            sql = @"ALTER TABLE dbo.ReceiptAssetsItem ADD
    DemolTypeCode tinyint NULL,
    GDivisionID uniqueidentifier NULL,
    DemolTypeYear tinyint NULL";
            // The backfill runs only when this ALTER reports success. On a later run the columns
            // already exist, SQL Server rejects the ALTER, and rows saved since then are not
            // overwritten.
            if (ExecuteCommand(sql))
            {
                // The update has no WHERE, so every existing line gets DemolTypeCode 1 and
                // DemolTypeYear 6. These are the same values the insert procedure uses as
                // defaults.
                sql = @"UPDATE ReceiptAssetsItem SET DemolTypeCode = 1, DemolTypeYear = 6";
                ExecuteCommand(sql);
            }

            // The one-column stub makes sure a view exists, so the ALTER below always has an
            // object to replace. If the view is already there, this CREATE fails and the ALTER
            // still refreshes its definition.
            sql = @"CREATE VIEW View_ReceiptAssetsItem AS SELECT 1 AS Id";
            ExecuteCommand(sql);

            // Every join is LEFT OUTER, so each line appears once even when a lookup row is
            // missing. For example, a line whose GBranchID matches no Branches row still returns,
            // with BranchCode and BranchName NULL. Names from tblKala, tblInv, tblCoding and the
            // other tables come from those tables, while KalaName comes from the line itself.
            sql = @"ALTER VIEW View_ReceiptAssetsItem AS
SELECT RA.ReceiptAssetsItemID, RA.GReceiptAssetsItemID, RA.GReceiptAssetsID, RA.GInvId, Inv.InvCode, Inv.InvName, RA.GKalaID, Kl.KalaNo, RA.KalaName,
	Kl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.SCALE, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, RA.Quantityv1,
	RA.UnitPrice, RA.GKalaSecUnitID, Su.SecUnitName, RA.SecUnitQuantity, RA.QualityCode, RA.Descript, RA.RadyabiNo, RA.SefareshNo, RA.GCompanyID,
	RA.DiscountPercent, RA.DiscountPrice, RA.OtherCost, RA.VATPrice, RA.GAccID, Cd.AccCode, Cd.AccName, RA.GSubDetailID, RA.GSubDetailID5, RA.GSubDetailID6,
	RA.IsAward, RA.CurrencyPrice, RA.GKalaOrderID, RA.GFOPayKalaID, RA.GFOPayMahmolehID, RA.GMuOrderID, RA.GMuPayKalaID, RA.GMuPayMahmooleID, RA.VATOption,
	RA.RowCostPercent, RA.RowCostPrice, RA.GAttachFileId, RA.GBranchID, RA.GChattelsKindID, Br.BranchCode, Br.BranchName, Ck.ChattelsKindCode, Ck.ChattelsKindName,
	RA.DemolTypeCode, RA.GDivisionID, Dt.DemolTypeName, Adt.AssetsDivisionName, DemolTypeYear
FROM  dbo.ReceiptAssetsItem AS RA LEFT OUTER JOIN
    dbo.tblKala AS Kl ON RA.GKalaID = Kl.GKalaID LEFT OUTER JOIN
    dbo.tblInv AS Inv ON RA.GInvId = Inv.GInvID LEFT OUTER JOIN
    dbo.tblCoding AS Cd ON RA.GAccID = Cd.GAccID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS Su ON RA.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
    dbo.Branches AS Br ON RA.GBranchID = Br.GBranchId LEFT OUTER JOIN
    dbo.ChattelsKind AS Ck ON Ck.GChattelsKindID = RA.GChattelsKindID LEFT OUTER JOIN
    dbo.DemolType AS Dt ON Dt.DemolTypeCode = RA.DemolTypeCode LEFT OUTER JOIN
    dbo.AssetsDivision AS Adt ON Adt.GAssetsDivisionID = RA.GDivisionID";
            ExecuteCommand(sql);

            // Removes every line of one receipt in a single statement. If no line has that receipt
            // ID, it deletes nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsItemDeleteByGReceiptAssetsID]
(
	@GReceiptAssetsID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[ReceiptAssetsItem]
WHERE
	[GReceiptAssetsID] = @GReceiptAssetsID";
            ExecuteCommand(sql);

            // A stub so the ALTER below works the same on first and later runs.
            sql = @"CREATE PROCEDURE usp_ReceiptAssetsItemInsert AS SELECT 1 AS Id";
            ExecuteCommand(sql);

            // Parameters with no default must be passed by the caller, including @IsAward, which
            // sits among defaulted ones. The key comes from NEWID() in a variable rather than from
            // the column default, so the same value can be returned in the final SELECT. With
            // NOCOUNT on, that one-row, one-column result is what callers read as the new line's
            // GReceiptAssetsItemID. @Descript defaults to '-' instead of NULL. The demol and VAT
            // defaults match the values used in the backfill and the table defaults.
            sql = @"ALTER PROCEDURE [dbo].[usp_ReceiptAssetsItemInsert]
(
    @QualityCode tinyint,
    @Quantityv1 decimal(18, 4),
    @UnitPrice decimal(18, 6),
    @OtherCost decimal(18, 0),
    @RadyabiNo nvarchar(20),
    @SefareshNo nvarchar(20),
    @GCompanyID uniqueidentifier,
    @GReceiptAssetsID uniqueidentifier,
    @GKalaID uniqueidentifier,
    @KalaName Nvarchar(150),
    @GKalaSecUnitID uniqueidentifier,
    @SecUnitQuantity decimal(18, 4),
    @GInvId uniqueidentifier,
    @DemolTypeCode tinyint = 1,
    @GDivisionID uniqueidentifier = NULL,
    @DemolTypeYear tinyint = 6,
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
    @GBranchID uniqueidentifier = NULL,
    @GChattelsKindID uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GReceiptAssetsItemID uniqueidentifier
SET @GReceiptAssetsItemID = NEWID()
INSERT INTO [ReceiptAssetsItem] (
    [GReceiptAssetsItemID],
    [GInvID],
    [QualityCode],
    [Quantityv1],
    [UnitPrice],
    [OtherCost],
    [RadyabiNo],
    [SefareshNo],
    [GCompanyID],
    [GReceiptAssetsID],
    [GKalaID],
    [KalaName],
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
	[GBranchID],
	[GChattelsKindID],
    [DemolTypeCode],
    [GDivisionID],
    [DemolTypeYear]
) VALUES (
    @GReceiptAssetsItemID,
    @GInvID,
    @QualityCode,
    @Quantityv1,
    @UnitPrice,
    @OtherCost,
    @RadyabiNo,
    @SefareshNo,
    @GCompanyID,
    @GReceiptAssetsID,
    @GKalaID,
    @KalaName,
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
    @GBranchID,
    @GChattelsKindID,
    @DemolTypeCode,
    @GDivisionID,
    @DemolTypeYear
)
SELECT @GReceiptAssetsItemID AS GReceiptAssetsItemID";
            ExecuteCommand(sql);

            // Reads through View_ReceiptAssetsItem, so each row carries the joined codes and names
            // as well as the stored columns. A receipt with no lines returns an empty result set.
            sql = @"CREATE PROCEDURE [dbo].[usp_ReceiptAssetsItemSelectByGReceiptAssetsID]
(
	@GReceiptAssetsID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM View_ReceiptAssetsItem
WHERE [GReceiptAssetsID] = @GReceiptAssetsID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Sets up the per-receipt extra-cost table and its delete and insert procedures. Like the
        /// line table, the defaults need the table, and the insert procedure is created as a stub
        /// first and then altered.
        /// </summary>
        private void OtherCostAssets()
        {
            // Id is the clustered bigint identity. GId is the GUID handed back by the insert
            // procedure. Rows link to a receipt only through GRecieptAssetsId, and no foreign key
            // is declared here. Price has scale 0, while the currency columns keep 2 decimals and
            // may be NULL.
            string sql = @"CREATE TABLE [dbo].[OtherCostAssets](
	[Id] [bigint] IDENTITY(1,1) NOT NULL,
	[GId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GRecieptAssetsId] [uniqueidentifier] NULL,
	[GOtherCostStockTypeID] [uniqueidentifier] NULL,
	[PardakhtTypeCode] [tinyint] NOT NULL,
	[GMoinId] [uniqueidentifier] NULL,
	[GTafzilId] [uniqueidentifier] NULL,
	[GTafzil5Id] [uniqueidentifier] NULL,
	[GTafzil6Id] [uniqueidentifier] NULL,
	[Price] [decimal](18, 0) NOT NULL,
	[Description] [nvarchar](250) NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[GCurrencyTypeID] [uniqueidentifier] NULL,
	[CurrencyPrice] [decimal](18, 2) NULL,
	[CurrencyRate] [decimal](18, 2) NULL,
 CONSTRAINT [PK_OtherCostAssets] PRIMARY KEY CLUSTERED
(
	[Id] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // GId defaults to a new GUID and PardakhtTypeCode to 4 when an INSERT leaves them out.
            sql = @"ALTER TABLE [dbo].[OtherCostAssets] ADD  CONSTRAINT [DF_OtherCostAssets_GId]  DEFAULT (newid()) FOR [GId]
ALTER TABLE [dbo].[OtherCostAssets] ADD  CONSTRAINT [DF_OtherCostAssets_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(sql);

            // Deletes every extra-cost row of one receipt. It matches on GRecieptAssetsId, spelled
            // as in this table.
            sql = @"CREATE PROCEDURE [dbo].[usp_OtherCostAssetsDeleteByGRecieptAssetsId]
(
	@GRecieptAssetsId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[OtherCostAssets]
WHERE
	[GRecieptAssetsId] = @GRecieptAssetsId";
            ExecuteCommand(sql);

            // Placeholder body so the ALTER below always finds a procedure to replace.
            sql = @"CREATE PROCEDURE [dbo].[usp_OtherCostAssetsInsert]
AS
SET NOCOUNT ON
SELECT * FROM [OtherCostAssets]";
            ExecuteCommand(sql);

            // All parameters except the three currency ones are required, so callers pass NULL
            // explicitly for missing account or detail IDs. The currency price and rate default to
            // 0 instead of NULL. As with the line insert, the GUID is generated first and returned
            // with SELECT, so the caller gets the new row's GId as a single-column result.
            sql = @"ALTER PROCEDURE [dbo].[usp_OtherCostAssetsInsert]
(
    @Description nvarchar(250),
    @Price decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GRecieptAssetsId uniqueidentifier,
    @GMoinId uniqueidentifier,
    @GTafzilId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GOtherCostStockTypeID uniqueidentifier,
    @PardakhtTypeCode tinyint,
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyPrice decimal(18, 2) = 0,
	@CurrencyRate decimal(18, 2) = 0
)
AS
SET NOCOUNT ON
DECLARE @GId uniqueidentifier
SET @GId = NEWID()
INSERT INTO [OtherCostAssets] (
    [Description],
    [Price],
    [GId],
    [GCompanyID],
    [GRecieptAssetsId],
    [GMoinId],
    [GTafzilId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GOtherCostStockTypeID],
    [PardakhtTypeCode],
    [GCurrencyTypeID],
	[CurrencyPrice],
	[CurrencyRate]
) VALUES (
    @Description,
    @Price,
    @GId,
    @GCompanyID,
    @GRecieptAssetsId,
    @GMoinId,
    @GTafzilId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GOtherCostStockTypeID,
    @PardakhtTypeCode,
	@GCurrencyTypeID,
	@CurrencyPrice,
	@CurrencyRate
)
SELECT @GId AS GId";
            ExecuteCommand(sql);
        }
    }
}
