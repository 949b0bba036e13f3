/*
 * Builds the SQL Server objects for receipt-asset item rows and their extra cost rows by sending a
 * fixed sequence of T-SQL scripts through ExecuteCommand, the only member both methods use.
 * RecieptAssetsItem creates the ReceiptAssetsItem table with its defaults and a foreign key to
 * ReceiptAssets. It then adds later columns, fills two of them for stored rows, and builds a
 * lookup view and procedures that insert, delete and list the items of one receipt.
 * OtherCostAssets builds the OtherCostAssets table with insert and delete procedures keyed on
 * GRecieptAssetsId. Within each method the order matters: columns are added before the view and
 * procedure that name them, and the view exists before the procedure that reads from it.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Only the result of the ALTER that adds the DemolType and division columns is examined.
        /// Every other ExecuteCommand result is ignored, so the scripts run in the written order
        /// whatever the earlier ones return.
        /// </summary>
        private void RecieptAssetsItem()
        {
            string sql;
            // The clustered key is the identity ReceiptAssetsItemID, and the GUID is the row guid.
            // Quantities keep 4 decimal places and UnitPrice keeps 6, but DiscountPrice,
            // OtherCost, VATPrice and RowCostPrice have scale 0, so 12.5 sent for VATPrice is
            // stored as 13. GReceiptAssetsID is nullable, so an item row may exist with no parent
            // receipt.
            sql = "CREATE TABLE [dbo].[ReceiptAssetsItem]\r\n(\r\n\t[ReceiptAssetsItemID] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GReceiptAssetsItemID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GReceiptAssetsID] [uniqueidentifier] NULL,\r\n\t[GInvId] [uniqueidentifier] NOT NULL,\r\n\t[GKalaID] [uniqueidentifier] NOT NULL,\r\n\t[Quantityv1] [decimal](18, 4) NOT NULL,\r\n\t[UnitPrice] [decimal](18, 6) NOT NULL,\r\n\t[GKalaSecUnitID] [uniqueidentifier] NULL,\r\n\t[SecUnitQuantity] [decimal](18, 4) NOT NULL,\r\n\t[QualityCode] [tinyint] NOT NULL,\r\n\t[Descript] [nvarchar](150) NULL,\r\n\t[RadyabiNo] [nvarchar](20) NULL,\r\n\t[SefareshNo] [nvarchar](20) NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[DiscountPercent] [decimal](18, 2) NOT NULL,\r\n\t[DiscountPrice] [decimal](18, 0) NOT NULL,\r\n\t[OtherCost] [decimal](18, 0) NOT NULL,\r\n\t[VATPrice] [decimal](18, 0) NOT NULL,\r\n\t[GAccID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID] [uniqueidentifier] NULL,\r\n\t[GSubDetailID5] [uniqueidentifier] NULL,\r\n\t[GSubDetailID6] [uniqueidentifier] NULL,\r\n\t[IsAward] [bit] NOT NULL,\r\n\t[CurrencyPrice] [money] NOT NULL,\r\n\t[GKalaOrderID] [uniqueidentifier] NULL,\r\n\t[GFOPayKalaID] [uniqueidentifier] NULL,\r\n\t[GFOPayMahmolehID] [uniqueidentifier] NULL,\r\n\t[GMuOrderID] [uniqueidentifier] NULL,\r\n\t[GMuPayKalaID] [uniqueidentifier] NULL,\r\n\t[GMuPayMahmooleID] [uniqueidentifier] NULL,\r\n\t[VATOption] [int] NOT NULL,\r\n\t[RowCostPercent] [decimal](6, 2) NOT NULL,\r\n\t[RowCostPrice] [decimal](18, 0) NOT NULL,\r\n\t[GAttachFileId] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_ReceiptAssetsItem] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ReceiptAssetsItemID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // The defaults give a new GUID, 0 for the numeric columns and the bit column, and 1
            // for VATOption. They apply only when an INSERT leaves the column out. WITH CHECK
            // validates rows already present against ReceiptAssets, and the trailing CHECK
            // CONSTRAINT keeps the key enabled.
            sql = "ALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_GReceiptAssetsItemID]  DEFAULT (newid()) FOR [GReceiptAssetsItemID]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_Quantityv1]  DEFAULT ((0)) FOR [Quantityv1]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_UnitPrice]  DEFAULT ((0)) FOR [UnitPrice]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_DiscountPercent]  DEFAULT ((0)) FOR [DiscountPercent]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_DiscountPrice]  DEFAULT ((0)) FOR [DiscountPrice]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_OtherCost]  DEFAULT ((0)) FOR [OtherCost]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_VATPrice]  DEFAULT ((0)) FOR [VATPrice]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_IsAward]  DEFAULT ((0)) FOR [IsAward]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_CurrencyPrice]  DEFAULT ((0)) FOR [CurrencyPrice]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_VATOption]  DEFAULT ((1)) FOR [VATOption]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_RowCostPercent]  DEFAULT ((0)) FOR [RowCostPercent]\r\nALTER TABLE [dbo].[ReceiptAssetsItem] ADD  CONSTRAINT [DF_ReceiptAssetsItem_RowCostPrice]  DEFAULT ((0)) FOR [RowCostPrice]\r\nALTER TABLE [dbo].[ReceiptAssetsItem]  WITH CHECK ADD  CONSTRAINT [FK_ReceiptAssetsItem_ReceiptAssets] FOREIGN KEY([GReceiptAssetsID])\r\nREFERENCES [dbo].[ReceiptAssets] ([GReceiptAssetsID])\r\nALTER TABLE [dbo].[ReceiptAssetsItem] CHECK CONSTRAINT [FK_ReceiptAssetsItem_ReceiptAssets]";
            ExecuteCommand(sql);
            // These columns sit outside the CREATE TABLE and are added by separate ALTERs, so a
            // ReceiptAssetsItem table that already existed when CREATE TABLE was issued still
            // gains them.
            sql = "ALTER TABLE ReceiptAssetsItem ADD [KalaName] [nvarchar](150) NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.ReceiptAssetsItem ADD GBranchID uniqueidentifier NULL, GChattelsKindID uniqueidentifier NULL";
            ExecuteCommand(sql);
            sql = "ALTER TABLE dbo.ReceiptAssetsItem ADD\r\n    DemolTypeCode tinyint NULL,\r\n    GDivisionID uniqueidentifier NULL,\r\n    DemolTypeYear tinyint NULL";
            // The backfill is tied to this ALTER's result, so a run in which ExecuteCommand
            // returns false here leaves the stored DemolTypeCode and DemolTypeYear values
            // untouched.
            if (ExecuteCommand(sql))
            {
                // With no WHERE clause this sets every stored row. The values 1 and 6 match the
                // defaults of usp_ReceiptAssetsItemInsert, so backfilled rows and newly inserted
                // rows agree.
                sql = "UPDATE ReceiptAssetsItem SET DemolTypeCode = 1, DemolTypeYear = 6";
                ExecuteCommand(sql);
            }
            // The placeholder body makes sure a view of this name exists, so the ALTER VIEW below
            // can always replace its definition.
            sql = "CREATE VIEW View_ReceiptAssetsItem AS SELECT 1 AS Id";
            ExecuteCommand(sql);
            // Every join is LEFT OUTER, so an item is listed even when a lookup key is NULL or has
            // no match. For example, a row with GAccID NULL still appears, with AccCode and
            // AccName NULL. A lookup key that matches several rows in a joined table repeats the
            // item once per match.
            sql = "ALTER VIEW View_ReceiptAssetsItem AS\r\nSELECT RA.ReceiptAssetsItemID, RA.GReceiptAssetsItemID, RA.GReceiptAssetsID, RA.GInvId, Inv.InvCode, Inv.InvName, RA.GKalaID, Kl.KalaNo, RA.KalaName,\r\n\tKl.vahed1, Kl.FaniNo, Kl.PeygiriNo, Kl.SCALE, Kl.barCode, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.IranCode, RA.Quantityv1,\r\n\tRA.UnitPrice, RA.GKalaSecUnitID, Su.SecUnitName, RA.SecUnitQuantity, RA.QualityCode, RA.Descript, RA.RadyabiNo, RA.SefareshNo, RA.GCompanyID,\r\n\tRA.DiscountPercent, RA.DiscountPrice, RA.OtherCost, RA.VATPrice, RA.GAccID, Cd.AccCode, Cd.AccName, RA.GSubDetailID, RA.GSubDetailID5, RA.GSubDetailID6,\r\n\tRA.IsAward, RA.CurrencyPrice, RA.GKalaOrderID, RA.GFOPayKalaID, RA.GFOPayMahmolehID, RA.GMuOrderID, RA.GMuPayKalaID, RA.GMuPayMahmooleID, RA.VATOption,\r\n\tRA.RowCostPercent, RA.RowCostPrice, RA.GAttachFileId, RA.GBranchID, RA.GChattelsKindID, Br.BranchCode, Br.BranchName, Ck.ChattelsKindCode, Ck.ChattelsKindName,\r\n\tRA.DemolTypeCode, RA.GDivisionID, Dt.DemolTypeName, Adt.AssetsDivisionName, DemolTypeYear\r\nFROM  dbo.ReceiptAssetsItem AS RA LEFT OUTER JOIN\r\n    dbo.tblKala AS Kl ON RA.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n    dbo.tblInv AS Inv ON RA.GInvId = Inv.GInvID LEFT OUTER JOIN\r\n    dbo.tblCoding AS Cd ON RA.GAccID = Cd.GAccID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS Su ON RA.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN\r\n    dbo.Branches AS Br ON RA.GBranchID = Br.GBranchId LEFT OUTER JOIN\r\n    dbo.ChattelsKind AS Ck ON Ck.GChattelsKindID = RA.GChattelsKindID LEFT OUTER JOIN\r\n    dbo.DemolType AS Dt ON Dt.DemolTypeCode = RA.DemolTypeCode LEFT OUTER JOIN\r\n    dbo.AssetsDivision AS Adt ON Adt.GAssetsDivisionID = RA.GDivisionID";
            ExecuteCommand(sql);
            // This uses a plain CREATE, so an existing procedure of this name keeps its old body.
            // It removes every item row of one receipt, and a receipt with no items deletes
            // nothing.
            sql = "CREATE PROCEDURE [dbo].[usp_ReceiptAssetsItemDeleteByGReceiptAssetsID]\r\n(\r\n\t@GReceiptAssetsID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[ReceiptAssetsItem]\r\nWHERE\r\n\t[GReceiptAssetsID] = @GReceiptAssetsID";
            ExecuteCommand(sql);
            // The placeholder body lets the ALTER below define the real procedure whether or not
            // it existed before.
            sql = "CREATE PROCEDURE usp_ReceiptAssetsItemInsert AS SELECT 1 AS Id";
            ExecuteCommand(sql);
            // The procedure makes the GUID itself and returns it as a one-row result set. Every
            // column except the identity is named in the INSERT, so column defaults never apply
            // here, and a NULL passed for a NOT NULL column such as Quantityv1 makes the insert
            // fail. Parameters without a default must be passed, including @IsAward even though it
            // sits among defaulted ones.
            sql = "ALTER PROCEDURE [dbo].[usp_ReceiptAssetsItemInsert]\r\n(\r\n    @QualityCode tinyint,\r\n    @Quantityv1 decimal(18, 4),\r\n    @UnitPrice decimal(18, 6),\r\n    @OtherCost decimal(18, 0),\r\n    @RadyabiNo nvarchar(20),\r\n    @SefareshNo nvarchar(20),\r\n    @GCompanyID uniqueidentifier,\r\n    @GReceiptAssetsID uniqueidentifier,\r\n    @GKalaID uniqueidentifier,\r\n    @KalaName Nvarchar(150),\r\n    @GKalaSecUnitID uniqueidentifier,\r\n    @SecUnitQuantity decimal(18, 4),\r\n    @GInvId uniqueidentifier,\r\n    @DemolTypeCode tinyint = 1,\r\n    @GDivisionID uniqueidentifier = NULL,\r\n    @DemolTypeYear tinyint = 6,\r\n    @VATPrice decimal(18, 0) = 0,\r\n    @Descript Nvarchar(150) = '-',\r\n    @DiscountPercent decimal(18, 2) = 0,\r\n    @DiscountPrice decimal(18, 0) = 0,\r\n    @GAccID uniqueidentifier = NULL,\r\n    @GSubDetailID uniqueidentifier = NULL,\r\n    @GSubDetailID5 uniqueidentifier = NULL,\r\n    @GSubDetailID6 uniqueidentifier = NULL,\r\n    @IsAward bit,\r\n    @CurrencyPrice money = 0,\r\n    @GKalaOrderID uniqueidentifier = NULL,\r\n    @GFOPayKalaID uniqueidentifier = NULL,\r\n    @GFOPayMahmolehID uniqueidentifier = NULL,\r\n    @GMuOrderID uniqueidentifier = NULL,\r\n    @GMuPayKalaID uniqueidentifier = NULL,\r\n    @GMuPayMahmooleID uniqueidentifier = NULL,\r\n\t@VATOption int = 1,\r\n\t@RowCostPercent decimal(6, 2) = 0,\r\n\t@RowCostPrice decimal(18, 0) = 0,\r\n    @GAttachFileId uniqueidentifier = NULL,\r\n    @GBranchID uniqueidentifier = NULL,\r\n    @GChattelsKindID uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GReceiptAssetsItemID uniqueidentifier\r\nSET @GReceiptAssetsItemID = NEWID()\r\nINSERT INTO [ReceiptAssetsItem] (\r\n    [GReceiptAssetsItemID],\r\n    [GInvID],\r\n    [QualityCode],\r\n    [Quantityv1],\r\n    [UnitPrice],\r\n    [OtherCost],\r\n    [RadyabiNo],\r\n    [SefareshNo],\r\n    [GCompanyID],\r\n    [GReceiptAssetsID],\r\n    [GKalaID],\r\n    [KalaName],\r\n    [GKalaSecUnitID],\r\n    [SecUnitQuantity],\r\n    [VATPrice],\r\n    [Descript],\r\n    [DiscountPercent],\r\n    [DiscountPrice],\r\n    [GAccID],\r\n    [GSubDetailID],\r\n    [GSubDetailID5],\r\n    [GSubDetailID6],\r\n    [IsAward],\r\n    [CurrencyPrice],\r\n    [GKalaOrderID],\r\n    [GFOPayKalaID],\r\n    [GFOPayMahmolehID],\r\n    [GMuOrderID],\r\n    [GMuPayKalaID],\r\n    [GMuPayMahmooleID],\r\n\t[VATOption],\r\n\t[RowCostPercent],\r\n\t[RowCostPrice],\r\n\t[GAttachFileId],\r\n\t[GBranchID],\r\n\t[GChattelsKindID],\r\n    [DemolTypeCode],\r\n    [GDivisionID],\r\n    [DemolTypeYear]\r\n) VALUES (\r\n    @GReceiptAssetsItemID,\r\n    @GInvID,\r\n    @QualityCode,\r\n    @Quantityv1,\r\n    @UnitPrice,\r\n    @OtherCost,\r\n    @RadyabiNo,\r\n    @SefareshNo,\r\n    @GCompanyID,\r\n    @GReceiptAssetsID,\r\n    @GKalaID,\r\n    @KalaName,\r\n    @GKalaSecUnitID,\r\n    @SecUnitQuantity,\r\n    @VATPrice,\r\n    @Descript,\r\n    @DiscountPercent,\r\n    @DiscountPrice,\r\n    @GAccID,\r\n    @GSubDetailID,\r\n    @GSubDetailID5,\r\n    @GSubDetailID6,\r\n    @IsAward,\r\n    @CurrencyPrice,\r\n    @GKalaOrderID,\r\n    @GFOPayKalaID,\r\n    @GFOPayMahmolehID,\r\n    @GMuOrderID,\r\n    @GMuPayKalaID,\r\n    @GMuPayMahmooleID,\r\n\t@VATOption,\r\n\t@RowCostPercent,\r\n\t@RowCostPrice,\r\n    @GAttachFileId,\r\n    @GBranchID,\r\n    @GChattelsKindID,\r\n    @DemolTypeCode,\r\n    @GDivisionID,\r\n    @DemolTypeYear\r\n)\r\nSELECT @GReceiptAssetsItemID AS GReceiptAssetsItemID";
            ExecuteCommand(sql);
            // This reads from View_ReceiptAssetsItem, so each row carries the looked-up names as
            // well. SELECT * makes the returned columns follow the view definition above.
            sql = "CREATE PROCEDURE [dbo].[usp_ReceiptAssetsItemSelectByGReceiptAssetsID]\r\n(\r\n\t@GReceiptAssetsID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM View_ReceiptAssetsItem\r\nWHERE [GReceiptAssetsID] = @GReceiptAssetsID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Builds the cost table and its delete and insert procedures. The table has no foreign
        /// key, so GRecieptAssetsId values are not checked against any receipt table.
        /// </summary>
        private void OtherCostAssets()
        {
            string sql;
            // The identity key is bigint, and GId is the row guid. Price has scale 0, while
            // CurrencyPrice and CurrencyRate keep 2 decimal places and, unlike Price, allow NULL.
            sql = "CREATE TABLE [dbo].[OtherCostAssets](\r\n\t[Id] [bigint] IDENTITY(1,1) NOT NULL,\r\n\t[GId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GRecieptAssetsId] [uniqueidentifier] NULL,\r\n\t[GOtherCostStockTypeID] [uniqueidentifier] NULL,\r\n\t[PardakhtTypeCode] [tinyint] NOT NULL,\r\n\t[GMoinId] [uniqueidentifier] NULL,\r\n\t[GTafzilId] [uniqueidentifier] NULL,\r\n\t[GTafzil5Id] [uniqueidentifier] NULL,\r\n\t[GTafzil6Id] [uniqueidentifier] NULL,\r\n\t[Price] [decimal](18, 0) NOT NULL,\r\n\t[Description] [nvarchar](250) NULL,\r\n\t[GCompanyID] [uniqueidentifier] NULL,\r\n\t[GCurrencyTypeID] [uniqueidentifier] NULL,\r\n\t[CurrencyPrice] [decimal](18, 2) NULL,\r\n\t[CurrencyRate] [decimal](18, 2) NULL,\r\n CONSTRAINT [PK_OtherCostAssets] PRIMARY KEY CLUSTERED\r\n(\r\n\t[Id] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // PardakhtTypeCode gets 4 and GId a new GUID only when an INSERT omits them.
            sql = "ALTER TABLE [dbo].[OtherCostAssets] ADD  CONSTRAINT [DF_OtherCostAssets_GId]  DEFAULT (newid()) FOR [GId]\r\nALTER TABLE [dbo].[OtherCostAssets] ADD  CONSTRAINT [DF_OtherCostAssets_PardakhtTypeCode]  DEFAULT ((4)) FOR [PardakhtTypeCode]";
            ExecuteCommand(sql);
            // This uses a plain CREATE, so an existing procedure of this name keeps its old body.
            // It removes every cost row linked to one receipt GUID.
            sql = "CREATE PROCEDURE [dbo].[usp_OtherCostAssetsDeleteByGRecieptAssetsId]\r\n(\r\n\t@GRecieptAssetsId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM\r\n\t[OtherCostAssets]\r\nWHERE\r\n\t[GRecieptAssetsId] = @GRecieptAssetsId";
            ExecuteCommand(sql);
            // The placeholder body only makes sure the procedure exists. The ALTER that follows
            // replaces it with the real insert.
            sql = "CREATE PROCEDURE [dbo].[usp_OtherCostAssetsInsert]\r\nAS\r\nSET NOCOUNT ON\r\nSELECT * FROM [OtherCostAssets]";
            ExecuteCommand(sql);
            // @Description is nvarchar(250), as wide as the column. Only the currency parameters have
            // defaults; every other parameter must be passed, although NULL is accepted for the
            // GUID columns. The new GId is returned as a one-row result set.
            sql = "ALTER PROCEDURE [dbo].[usp_OtherCostAssetsInsert]\r\n(\r\n    @Description nvarchar(250),\r\n    @Price decimal(18, 0),\r\n    @GCompanyID uniqueidentifier,\r\n    @GRecieptAssetsId uniqueidentifier,\r\n    @GMoinId uniqueidentifier,\r\n    @GTafzilId uniqueidentifier,\r\n    @GTafzil5Id uniqueidentifier,\r\n    @GTafzil6Id uniqueidentifier,\r\n    @GOtherCostStockTypeID uniqueidentifier,\r\n    @PardakhtTypeCode tinyint,\r\n\t@GCurrencyTypeID uniqueidentifier = NULL,\r\n\t@CurrencyPrice decimal(18, 2) = 0,\r\n\t@CurrencyRate decimal(18, 2) = 0\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GId uniqueidentifier\r\nSET @GId = NEWID()\r\nINSERT INTO [OtherCostAssets] (\r\n    [Description],\r\n    [Price],\r\n    [GId],\r\n    [GCompanyID],\r\n    [GRecieptAssetsId],\r\n    [GMoinId],\r\n    [GTafzilId],\r\n    [GTafzil5Id],\r\n    [GTafzil6Id],\r\n    [GOtherCostStockTypeID],\r\n    [PardakhtTypeCode],\r\n    [GCurrencyTypeID],\r\n\t[CurrencyPrice],\r\n\t[CurrencyRate]\r\n) VALUES (\r\n    @Description,\r\n    @Price,\r\n    @GId,\r\n    @GCompanyID,\r\n    @GRecieptAssetsId,\r\n    @GMoinId,\r\n    @GTafzilId,\r\n    @GTafzil5Id,\r\n    @GTafzil6Id,\r\n    @GOtherCostStockTypeID,\r\n    @PardakhtTypeCode,\r\n\t@GCurrencyTypeID,\r\n\t@CurrencyPrice,\r\n\t@CurrencyRate\r\n)\r\nSELECT @GId AS GId";
            // The procedure always passes PardakhtTypeCode, so the column default of 4 is never
            // used by it. An omitted CurrencyPrice or CurrencyRate is stored as 0, not NULL.
            ExecuteCommand(sql);
        }

    }
}
