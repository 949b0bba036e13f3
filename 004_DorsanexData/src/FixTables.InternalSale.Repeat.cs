/*
 * Builds the internal-sale schema and the monthly voucher records by sending a fixed sequence of
 * SQL batches, one per ExecuteCommand call, so that each statement runs only after the objects it
 * depends on exist. InternalSale creates the header table, its defaults, an added column, insert
 * and update procedures, a reporting view and lookup procedures. InternalSaleItems does the same
 * for line items, which are tied to tblKala by a foreign key. Procedures, views and the trigger
 * are first created with a simple body and then redefined with ALTER, so the final definition
 * always comes from the second statement. YearMonthSanad creates the monthly records, their type
 * table, and a trigger on SanadKala that sets NeedToEdit on the months a stock posting affects.
 */
using DORSANEX.CommonLibrary.TableDefinition;
using Dorsanex.Core;

namespace Dorsanex.Data
{
	public partial class FixTables 
	{

		#region Methods

        /// <summary>
        /// Runs its batches in dependency order: the table, then its constraints, the added column,
        /// the write procedures, the view, and last the read procedures that select from that view.
        /// </summary>
        private void InternalSale()
        {
			string sql;

			// GInternalSaleId is the clustered primary key that every procedure here uses to find
			// a sale. InternalSaleId is a separate identity counter that the view only exposes.
			// All dates are stored as ten-character strings.
			sql = @"CREATE TABLE [dbo].[InternalSale]
(
	[GInternalSaleId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[InternalSaleId] [int] IDENTITY(1,1) NOT NULL,
	[InternalSaleNo] [nvarchar](10) NOT NULL,
	[InternalSaleDate] [nvarchar](10) NOT NULL,
	[Description] [nvarchar](50) NULL,
	[RegDate] [nvarchar](10) NOT NULL,
	[FinancialYear] [int] NOT NULL,
	[AtfNo] [nvarchar](10) NULL,
	[GFromInvId] [uniqueidentifier] NULL,
	[GToInvId] [uniqueidentifier] NULL,
	[GFromBranchId] [uniqueidentifier] NULL,
	[GToBranchId] [uniqueidentifier] NULL,
	[GBuyerId] [uniqueidentifier] NULL,
	[GSellerId] [uniqueidentifier] NULL,
	[GSanadId] [uniqueidentifier] NULL,
	[GCreatedBy] [uniqueidentifier] NULL,
	[CreatedDate] [char](10) NULL,
	[GLastUpdatedBy] [uniqueidentifier] NULL,
	[LastUpdatedDate] [char](10) NULL,
	[GOkBy] [uniqueidentifier] NULL,
	[OkDate] [char](10) NULL,
	[SRFromInv] [bit] NOT NULL,
	[SRToInv] [bit] NOT NULL,
	[GSaleRequestId] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
	[GCompanyId] [uniqueidentifier] NULL,
	[FinalStatusCode] [int] NULL,
 CONSTRAINT [PK_InternalSale] PRIMARY KEY CLUSTERED
(
	[GInternalSaleId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

ExecuteCommand(sql);

			// The three ALTER statements run as one batch. The newid() default applies only to
			// inserts that leave GInternalSaleId out, and SRFromInv and SRToInv start at 1 when
			// they are not given, which matches the insert procedure's parameter defaults.
			sql = @"ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_GInternalSaleId]  DEFAULT (newid()) FOR [GInternalSaleId]
ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_SRFromInv]  DEFAULT (1) FOR [SRFromInv]
ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_SRToInv]  DEFAULT (1) FOR [SRToInv]";

ExecuteCommand(sql);

            // Adding a NOT NULL column to a table that may already hold rows requires the default,
            // so every existing sale receives 0.
            sql = @"ALTER TABLE dbo.InternalSale ADD SaveSanadWithKardex bit NOT NULL CONSTRAINT DF_InternalSale_SaveSanadWithKardex DEFAULT 0";

ExecuteCommand(sql);

			//Creating usp_InternalSaleInsert
			
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleInsert]
AS
SELECT * FROM [dbo].[InternalSale]";

// The initial body only has to compile so that the ALTER below can replace it. The same
// CREATE-then-ALTER pair is used for each procedure and view that these methods redefine.
ExecuteCommand(sql);

			// Generates the key itself with NEWID() instead of relying on the column default, so
			// it can return the new key as a one-row, one-column result. SET NOCOUNT ON keeps
			// row-count messages from being returned, so that SELECT is what the caller reads.
			// Trailing parameters with defaults may be omitted, but all the others must be
			// supplied, even if only as NULL.
			sql = @"ALTER PROCEDURE [dbo].[usp_InternalSaleInsert]
(
	@InternalSaleNo nvarchar(10),
	@InternalSaleDate nvarchar(10),
	@Description nvarchar(50),
	@RegDate nvarchar(10),
	@FinalStatusCode tinyint,
	@FinancialYear int,
	@AtfNo nvarchar(10),
	@GCompanyID uniqueidentifier,
	@GFromInvID uniqueidentifier,
	@GToInvID uniqueidentifier,
	@GFromBranchId uniqueidentifier,
	@GToBranchId uniqueidentifier,
	@GBuyerId uniqueidentifier,
	@GSellerId uniqueidentifier,
	@GSanadID uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpDatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
    @SRFromInv bit = 1,
    @SRToInv bit = 1,
    @SaveSanadWithKardex bit = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GInternalSaleID uniqueidentifier
SET @GInternalSaleID = NEWID()
INSERT INTO [InternalSale] (
	[GInternalSaleID],
	[InternalSaleNo],
	[InternalSaleDate],
	[Description],
	[RegDate],
	[FinalStatusCode],
	[FinancialYear],
	[AtfNo],
	[GCompanyID],
	[GFromInvID],
	[GToInvID],
	[GFromBranchId],
	[GToBranchId],
	[GBuyerId],
	[GSellerId],
	[GSanadID],
	[GCreatedBy],
	[CreatedDate],
	[GLastUpDatedBy],
	[LastUpdatedDate],
	[GOkBy],
	[OkDate],
	[SRFromInv],
	[SRToInv],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [SaveSanadWithKardex]
) VALUES (
	@GInternalSaleID,
	@InternalSaleNo,
	@InternalSaleDate,
	@Description,
	@RegDate,
	@FinalStatusCode,
	@FinancialYear,
	@AtfNo,
	@GCompanyID,
	@GFromInvID,
	@GToInvID,
	@GFromBranchId,
	@GToBranchId,
	@GBuyerId,
	@GSellerId,
	@GSanadID,
	@GCreatedBy,
	@CreatedDate,
	@GLastUpDatedBy,
	@LastUpdatedDate,
	@GOkBy,
	@OkDate,
    @SRFromInv,
    @SRToInv,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @SaveSanadWithKardex
)
SELECT @GInternalSaleID AS GInternalSaleID";

ExecuteCommand(sql);

			//Creating usp_InternalSaleUpdate

			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleUpdate]
AS
SELECT * FROM [dbo].[InternalSale]";

ExecuteCommand(sql);

			// Overwrites every column of the matching sale, including the creation fields, so
			// callers must send the complete current record. Omitted parameters fall back to their
			// defaults: leaving out @SaveSanadWithKardex resets it to 0, and leaving out
			// @SRFromInv resets it to 1. An unknown ID updates no row and raises no error.
			sql = @"ALTER PROCEDURE [dbo].[usp_InternalSaleUpdate]
(
	@GInternalSaleID uniqueidentifier,
	@InternalSaleNo nvarchar(10),
	@InternalSaleDate nvarchar(10),
	@Description nvarchar(50),
	@RegDate nvarchar(10),
	@FinalStatusCode tinyint,
	@FinancialYear int,
	@AtfNo nvarchar(10),
	@GCompanyID uniqueidentifier,
	@GFromInvID uniqueidentifier,
	@GToInvID uniqueidentifier,
	@GFromBranchId uniqueidentifier,
	@GToBranchId uniqueidentifier,
	@GBuyerId uniqueidentifier,
	@GSellerId uniqueidentifier,
	@GSanadID uniqueidentifier,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
	@GLastUpDatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
	@GOkBy uniqueidentifier,
	@OkDate nvarchar(10),
    @SRFromInv bit = 1,
    @SRToInv bit = 1,
    @SaveSanadWithKardex bit = 0,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[InternalSale]
SET
	[InternalSaleNo] = @InternalSaleNo,
	[InternalSaleDate] = @InternalSaleDate,
	[Description] = @Description,
	[RegDate] = @RegDate,
	[FinalStatusCode] = @FinalStatusCode,
	[FinancialYear] = @FinancialYear,
	[AtfNo] = @AtfNo,
	[GCompanyID] = @GCompanyID,
	[GFromInvID] = @GFromInvID,
	[GToInvID] = @GToInvID,
	[GFromBranchId] = @GFromBranchId,
	[GToBranchId] = @GToBranchId,
	[GBuyerId] = @GBuyerId,
	[GSellerId] = @GSellerId,
	[GSanadID] = @GSanadID,
	[GCreatedBy] = @GCreatedBy,
	[CreatedDate] = @CreatedDate,
	[GLastUpDatedBy] = @GLastUpDatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
	[GOkBy] = @GOkBy,
	[OkDate] = @OkDate,
	[SRFromInv] = @SRFromInv,
	[SRToInv] = @SRToInv,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [SaveSanadWithKardex] = @SaveSanadWithKardex
WHERE
	[GInternalSaleID] = @GInternalSaleID";

ExecuteCommand(sql);

			// The initial view body only has to compile; the ALTER below sets the reporting
			// definition.
			sql = @"CREATE VIEW [dbo].[View_InternalSale]
AS
SELECT * FROM [dbo].[InternalSale]";

ExecuteCommand(sql);

			// Every join is LEFT OUTER, so a sale with a NULL or unmatched reference still
			// appears, with the looked-up code and name columns set to NULL. TUA_User is joined
			// three times, as Cr, Lu and Ok, on GCreatedBy, GLastUpDatedBy and GOkBy. tblInv,
			// Branches, tblSubDetailGroup and View_CenterProjects are each joined twice, once for
			// each side. All referenced tables and views must already exist when this ALTER runs.
			sql = @"ALTER VIEW [dbo].[View_InternalSale]
AS
SELECT Tr.InternalSaleID, Tr.InternalSaleNo, Tr.InternalSaleDate, Tr.[Description], Tr.RegDate, SRFromInv, SRToInv, Tr.CreatedDate, Tr.LastUpdatedDate,
    Tr.OkDate, Tr.FinalStatusCode, Tr.FinancialYear, Tr.AtfNo, Tr.GInternalSaleID, Tr.GCompanyID, Tr.GFromInvID, Tr.GToInvID, Tr.GSanadID,
    Tr.GCreatedBy, Tr.GLastUpDatedBy, Tr.GOkBy, FIv.InvCode AS FromInvCode, FIv.InvName AS FromInvName, Iv.InvCode AS ToInvCode, Iv.InvName AS ToInvName,
	dbo.FinalStatus.Title AS FinalStatusName, Cr.uName AS CreatedByName, Tr.GSaleRequestID, Tr.CenterProjectId1, Tr.CenterProjectId2, Tr.MasrafUnitId,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Lu.uName AS LastUpDatedByName, Ok.uName AS OkByName,
	Tr.GFromBranchId, Fbr.BranchCode AS FromBranchCode, Fbr.BranchName AS FromBranchName, Tr.GToBranchId, Tbr.BranchCode AS ToBranchCode,
	Tbr.BranchName AS ToBranchName, Tr.GBuyerId, Buyer.SubDetailCode AS BuyerCode, Buyer.SubDetailName AS BuyerName, Tr.GSellerId,
	Seller.SubDetailCode AS SellerCode, Seller.SubDetailName AS SellerName, Tr.SaveSanadWithKardex, Snd.SanadNo
FROM dbo.InternalSale AS Tr LEFT OUTER JOIN
    dbo.tblSanad AS Snd ON Snd.GSanadID = Tr.GSanadId LEFT OUTER JOIN
    dbo.FinalStatus ON Tr.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN
    dbo.tblInv AS Iv ON Tr.GToInvID = Iv.GInvID LEFT OUTER JOIN
    dbo.tblInv AS FIv ON Tr.GFromInvID = FIv.GInvID LEFT OUTER JOIN
    dbo.TUA_User AS Cr ON Tr.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Lu ON Tr.GLastUpDatedBy = Lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS Ok ON Tr.GOkBy = Ok.GuCode LEFT OUTER JOIN
    dbo.Branches AS Fbr ON Tr.GFromBranchId = Fbr.GBranchId LEFT OUTER JOIN
    dbo.Branches AS Tbr ON Tr.GToBranchId = Tbr.GBranchId LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Buyer ON Tr.GBuyerId = Buyer.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Seller ON Tr.GSellerId = Seller.GSubDetailID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Tr.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Tr.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Tr.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Tr.MasrafUnitId = Mu.MasrafUnitId";

ExecuteCommand(sql);

			//Creating usp_InternalSaleSelectAll

			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectAll]
AS
SELECT * FROM [dbo].[View_InternalSale]";

// Has no WHERE or ORDER BY, so it returns every sale in whatever order the server produces.
ExecuteCommand(sql);

			//Creating usp_InternalSaleSelect

			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelect]
(
    @GInternalSaleId uniqueidentifier
)
AS
SELECT * FROM [dbo].[View_InternalSale]
WHERE GInternalSaleId = @GInternalSaleId";

// Reads from the view, so a single sale comes back with the same looked-up names as in the full
// listing.
ExecuteCommand(sql);

			//Creating usp_InternalSaleSelectByGFromInvIDTop

			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectByGFromInvIDTop]
(
    @GFromInvID uniqueidentifier
)
AS
SELECT TOP 1 1 FROM [dbo].[InternalSale]
WHERE GFromInvID = @GFromInvID";

// SELECT TOP 1 1 returns one constant row when any sale uses this source inventory and an empty
// result otherwise, so callers only need to test whether a row exists.
ExecuteCommand(sql);

			//Creating usp_InternalSaleSelectByGToInvIDTop

			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectByGToInvIDTop]
(
    @GToInvID uniqueidentifier
)
AS
SELECT TOP 1 1 FROM [dbo].[InternalSale]
WHERE GToInvID = @GToInvID";

// Runs the same existence check against the destination inventory column.
ExecuteCommand(sql);
		} 





		/// <summary>
		/// Creates the line-item table, its defaults and its foreign key, an insert procedure, and
		/// a reporting view. Each item carries the GInternalSaleId of its header, and the caller
		/// passes that value in.
		/// </summary>
		private void InternalSaleItems()
		{
			string sql;

			// Quantities keep eight decimal places, while UnitPrice, SaleUnitPrice and
			// BuyUnitPrice are decimal(18,0) and hold whole numbers only.
			sql = @"CREATE TABLE [dbo].[InternalSaleItems](
	[GInternalSaleItemId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[InternalSaleItemId] [int] IDENTITY(1,1) NOT NULL,
	[GInternalSaleId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[Quantityv1] [decimal](20, 8) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[SaleUnitPrice] [decimal](18, 0) NOT NULL,
	[BuyUnitPrice] [decimal](18, 0) NOT NULL,
	[QualityCode] [tinyint] NOT NULL,
	[GKalaSecUnitId] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[RadyabiNo] [nvarchar](20) NOT NULL,
	[SefareshNo] [nvarchar](20) NOT NULL,
	[GCompanyId] [uniqueidentifier] NULL,
	[InternalSaleItemsDesc] [nvarchar](500) NULL,
	[KalaMojodi] [decimal](20, 8) NOT NULL,
	[GSaleRequestId] [uniqueidentifier] NULL,
	[CenterProjectId1] [uniqueidentifier] NULL,
	[CenterProjectId2] [uniqueidentifier] NULL,
	[MasrafUnitId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_InternalSaleItems] PRIMARY KEY CLUSTERED
(
	[GInternalSaleItemId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

ExecuteCommand(sql);

			// WITH CHECK validates existing rows when the foreign key is added, and the CHECK
			// CONSTRAINT line enables it. After that, every GKalaId must match a tblKala row or
			// the insert fails. KalaMojodi defaults to 0 for inserts that leave it out.
			sql = @"ALTER TABLE [dbo].[InternalSaleItems] ADD  CONSTRAINT [DF_InternalSaleItems_GInternalSaleItemId]  DEFAULT (newid()) FOR [GInternalSaleItemId]
ALTER TABLE [dbo].[InternalSaleItems] ADD  CONSTRAINT [DF_InternalSaleItems_KalaMojodi]  DEFAULT ((0)) FOR [KalaMojodi]
ALTER TABLE [dbo].[InternalSaleItems]  WITH CHECK ADD  CONSTRAINT [FK_InternalSaleItems_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[InternalSaleItems] CHECK CONSTRAINT [FK_InternalSaleItems_tblKala]";

ExecuteCommand(sql);

			//Creating usp_InternalSaleItemsInsert
			
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleItemsInsert]
AS
SELECT * FROM [dbo].[InternalSale]";

// This initial body reads InternalSale rather than the items table; all that matters is that it
// compiles before the ALTER runs.
ExecuteCommand(sql);

			// Like the header insert, it generates the item key with NEWID() and returns it as the
			// single result row. @KalaMojodi has no parameter default, so the column default of 0
			// never applies through this procedure.
			sql = @"ALTER PROCEDURE [dbo].[usp_InternalSaleItemsInsert]
(
	@GInternalSaleID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Quantityv1 decimal(20, 8),
	@UnitPrice decimal(18, 0),
	@SaleUnitPrice decimal(18, 0),
	@BuyUnitPrice decimal(18, 0),
	@QualityCode tinyint,
	@RadyabiNo nvarchar(20),
	@SefareshNo nvarchar(20),
	@GCompanyID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @InternalSaleItemsDesc nvarchar(500),
    @KalaMojodi decimal(20, 8),
    @GSaleRequestID uniqueidentifier = NULL,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GInternalSaleItemID uniqueidentifier
SET @GInternalSaleItemID = NEWID()
INSERT INTO [InternalSaleItems] (
	[Quantityv1],
	[UnitPrice],
	[SaleUnitPrice],
	[BuyUnitPrice],
	[QualityCode],
	[RadyabiNo],
	[SefareshNo],
	[GInternalSaleItemID],
	[GCompanyID],
	[GInternalSaleID],
	[GKalaID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[InternalSaleItemsDesc],
	[KalaMojodi],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@Quantityv1,
	@UnitPrice,
	@SaleUnitPrice,
	@BuyUnitPrice,
	@QualityCode,
	@RadyabiNo,
	@SefareshNo,
	@GInternalSaleItemID,
	@GCompanyID,
	@GInternalSaleID,
	@GKalaID,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@InternalSaleItemsDesc,
	@KalaMojodi,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GInternalSaleItemID AS GInternalSaleItemID";

ExecuteCommand(sql);

			// The initial view body only has to compile; the ALTER below sets the real column
			// list.
			sql = @"CREATE VIEW [dbo].[View_InternalSaleItems]
AS
SELECT * FROM [dbo].[InternalSale]";

ExecuteCommand(sql);

			// Joins each item to View_KalaServiceWithGroup for the item's group, code, name and
			// description fields, and to tblSecondaryUnits for SecUnitName. All joins are LEFT
			// OUTER, so an item with no secondary unit, sale request or MasrafUnitId still
			// appears, with those columns set to NULL.
			sql = @"ALTER VIEW [dbo].[View_InternalSaleItems]
AS
SELECT tfi.InternalSaleItemID, tfi.Quantityv1, tfi.UnitPrice, tfi.QualityCode, tfi.RadyabiNo, tfi.SefareshNo, tfi.GInternalSaleItemID, tfi.GCompanyID, InternalSaleItemsDesc,
    tfi.GInternalSaleID, tfi.GKalaID, ksw.GroupName, ksw.KalaID, KalaMojodi, ksw.KalaNo, ksw.KalaName, ksw.vahed1, ksw.SerialForce, ksw.FaniNo, ksw.PeygiriNo,
    ksw.KalaDesc, ksw.InvKalaTypeID, ksw.KalaDesc2, ksw.KalaDesc3, ksw.KalaDesc4, ksw.code1, ksw.name1, ksw.code2, ksw.name2, ksw.code3, ksw.name3, ksw.code4,
    ksw.name4, ksw.code5, ksw.name5, ksw.code6, ksw.name6, tfi.GKalaSecUnitID, tfi.SecUnitQuantity, tsu.SecUnitName, tfi.GSaleRequestID, tfi.CenterProjectId1,
	tfi.CenterProjectId2, tfi.MasrafUnitId, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Barcode, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, tfi.SaleUnitPrice, tfi.BuyUnitPrice
FROM  dbo.InternalSaleItems AS tfi LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS tsu ON tfi.GKalaSecUnitID = tsu.GSecUnitID LEFT OUTER JOIN
    dbo.View_KalaServiceWithGroup AS ksw ON tfi.GKalaID = ksw.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON tfi.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON tfi.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON tfi.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON tfi.MasrafUnitId = Mu.MasrafUnitId";

ExecuteCommand(sql);

		}

        /// <summary>
        /// Creates the monthly voucher table and its type table, seeds type code 1, adds SanadDate
        /// and NeedToEdit, and installs the SanadKala trigger that sets NeedToEdit on type-1
        /// months.
        /// </summary>
        private void YearMonthSanad()
        {
        string sql;

            // Each row links a FinancialYear and a Month of a given type to one GSanadID. The
            // trigger combines the year and month as FinancialYear * 100 + Month.
            sql = @"CREATE TABLE [dbo].[YearMonthSanad]
(
    [GYearMonthSanadID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
    [YearMonthSanadID] [int] IDENTITY(1,1) NOT NULL,
    [FinancialYear] [int] NOT NULL,
    [Month] [tinyint] NOT NULL,
    [YearMonthSanadTypeCode] [tinyint] NOT NULL,
    [GSanadID] [uniqueidentifier] NOT NULL,
    CONSTRAINT [PK_YearMonthSanad] PRIMARY KEY CLUSTERED
(
    [GYearMonthSanadID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
 ExecuteCommand(sql);

            // The type table is created before the foreign key below because that key needs both
            // tables to exist.
            sql = @"CREATE TABLE [dbo].[YearMonthSanadType](
    [YearMonthSanadTypeCode] [tinyint] NOT NULL,
    [YearMonthSanadTypeName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_YearMonthSanadType] PRIMARY KEY CLUSTERED
(
    [YearMonthSanadTypeCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
 ExecuteCommand(sql);

            // Once this foreign key is in place, every YearMonthSanadTypeCode must already be
            // present in YearMonthSanadType, so a type must be seeded before any row uses it.
            sql = @"ALTER TABLE [dbo].[YearMonthSanad]  WITH CHECK ADD  CONSTRAINT [FK_YearMonthSanad_YearMonthSanadType] FOREIGN KEY([YearMonthSanadTypeCode])
REFERENCES [dbo].[YearMonthSanadType] ([YearMonthSanadTypeCode])
ALTER TABLE [dbo].[YearMonthSanad] CHECK CONSTRAINT [FK_YearMonthSanad_YearMonthSanadType]
ALTER TABLE [dbo].[YearMonthSanad] ADD  CONSTRAINT [DF_YearMonthSanad_GYearMonthSanadID]  DEFAULT (newid()) FOR [GYearMonthSanadID]";
 ExecuteCommand(sql);

            // The IF NOT EXISTS guard keeps a rerun from inserting a second row with the same
            // code, which the primary key would reject. Code 1 is the only type the trigger acts
            // on.
            sql = @"IF NOT EXISTS (SELECT * FROM YearMonthSanadType WHERE YearMonthSanadTypeCode = 1)
                               INSERT INTO YearMonthSanadType (YearMonthSanadTypeCode, YearMonthSanadTypeName) VALUES (1, N'قیمت گذاری کاردکس')";
 ExecuteCommand(sql);

            // The column is nullable, so existing rows keep NULL.
            sql = @"ALTER TABLE YearMonthSanad ADD SanadDate nvarchar(10)";
 ExecuteCommand(sql);

            // Every row starts with NeedToEdit set to 0; in the code shown, only the trigger below
            // sets it to 1.
            sql = @"ALTER TABLE dbo.YearMonthSanad ADD NeedToEdit bit NOT NULL CONSTRAINT DF_YearMonthSanad_NeedToEdit DEFAULT 0";
 ExecuteCommand(sql);

            // This first definition fires after inserts and deletes on SanadKala but not after
            // updates, and the ALTER below immediately replaces its body.
            sql = @"CREATE TRIGGER [dbo].[SanadKala_ID] ON [dbo].[SanadKala]
AFTER INSERT, DELETE
AS
BEGIN
	UPDATE YearMonthSanad SET NeedToEdit = 1
	WHERE YearMonthSanadTypeCode = 1 AND FinancialYear >= (SELECT FinancialYear FROM INSERTED)
		AND FinancialYear * 100 + [Month] >= CAST((SELECT SUBSTRING(REPLACE(OperDate, '/', '') + '000000', 1, 6) FROM INSERTED) AS INT)
	UPDATE YearMonthSanad SET NeedToEdit = 1
	WHERE YearMonthSanadTypeCode = 1 AND FinancialYear >= (SELECT FinancialYear FROM DELETED)
		AND FinancialYear * 100 + [Month] >= CAST((SELECT SUBSTRING(REPLACE(OperDate, '/', '') + '000000', 1, 6) FROM DELETED) AS INT)
END";
 ExecuteCommand(sql);

            // Handles the inserted and deleted sets separately, flagging every type-1 month at or
            // after the earliest OperDate in each set. The date becomes a yyyymm number:
            // '1234/05/20' loses its slashes to give '12340520', gains '000000' padding, and its
            // first six characters give 123405. A row for year 1234, month 5 scores 1234*100+5 =
            // 123405 and is flagged, while month 4 scores 123404 and is not. The padding fills
            // short values, so '1234/5' becomes 123450.
            sql = @"ALTER TRIGGER [dbo].[SanadKala_ID] ON [dbo].[SanadKala]
AFTER INSERT, DELETE
AS
BEGIN
	UPDATE YearMonthSanad SET NeedToEdit = 1
	WHERE YearMonthSanadTypeCode = 1 AND FinancialYear >= (SELECT TOP 1 FinancialYear FROM INSERTED)
		AND FinancialYear * 100 + [Month] >= CAST((SELECT SUBSTRING(REPLACE(MIN(OperDate), '/', '') + '000000', 1, 6) FROM INSERTED) AS INT)
	UPDATE YearMonthSanad SET NeedToEdit = 1
	WHERE YearMonthSanadTypeCode = 1 AND FinancialYear >= (SELECT TOP 1 FinancialYear FROM DELETED)
		AND FinancialYear * 100 + [Month] >= CAST((SELECT SUBSTRING(REPLACE(MIN(OperDate), '/', '') + '000000', 1, 6) FROM DELETED) AS INT)
END";
 // TOP 1 and MIN keep each subquery to a single value when one statement touches several SanadKala
 // rows. When one set is empty, such as INSERTED during a delete, its subqueries yield NULL, the
 // comparisons evaluate to unknown, and that UPDATE changes no row.
 ExecuteCommand(sql);
		}
        #endregion
    }
}
