/*
 * Builds the database objects for internal sales, their item lines, and per-month accounting
 * documents. Each method sends a fixed series of T-SQL batches, in order, through the class's
 * ExecuteCommand, reusing one local sql string. Tables come first, then their defaults and
 * constraints, then procedures and views that read them. Most procedures and views are first
 * created with a throwaway SELECT body and then replaced by an ALTER with the real definition, so
 * each ALTER depends on the CREATE before it having run. The last method ends with a trigger on
 * SanadKala that flags month rows in YearMonthSanad whenever SanadKala rows are inserted or
 * deleted.
 */
using System.Data.SqlClient;





namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region InternalSale
		/// <summary>
		/// Creates the InternalSale header table, its defaults and late-added column, its insert
		/// and update procedures, its display view, and read procedures over the view; later
		/// batches name objects made by earlier ones, so the order cannot be shuffled.
		/// </summary>
		private void InternalSale()
		{
		    // GInternalSaleId is the clustered primary key that every procedure and view filters
		    // or joins on; InternalSaleId is only an IDENTITY running number that the procedures
		    // never set.
		    var sql = @"CREATE TABLE [dbo].[InternalSale]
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
			// The table must exist before the next batch, because that batch attaches defaults to
			// its columns.
			ExecuteCommand(sql);
			
			// The NEWID default lets plain INSERTs that omit the key still get one; the defaults
			// of 1 let inserts that skip the NOT NULL bits SRFromInv and SRToInv succeed.
			sql = @"ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_GInternalSaleId]  DEFAULT (newid()) FOR [GInternalSaleId]
ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_SRFromInv]  DEFAULT (1) FOR [SRFromInv]
ALTER TABLE [dbo].[InternalSale] ADD CONSTRAINT [DF_InternalSale_SRToInv]  DEFAULT (1) FOR [SRToInv]";
			ExecuteCommand(sql);

            // A NOT NULL column added to a table needs a default to fill any rows already present,
            // so existing sales get SaveSanadWithKardex = 0.
            sql = @"ALTER TABLE dbo.InternalSale ADD SaveSanadWithKardex bit NOT NULL CONSTRAINT DF_InternalSale_SaveSanadWithKardex DEFAULT 0";
            ExecuteCommand(sql);


			// CREATE PROCEDURE has to be the only statement in its batch, so this stub goes in its
			// own call and the real body arrives through the ALTER that follows.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleInsert]
AS
SELECT * FROM [dbo].[InternalSale]";
			ExecuteCommand(sql); 
			
			// The procedure makes the key itself with NEWID and returns it as a one-row result
			// named GInternalSaleID, which callers need as the parent key for item rows. The
			// trailing parameters default to 1, 1, 0 and NULL, so callers can leave them out.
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

			
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleUpdate]
AS
SELECT * FROM [dbo].[InternalSale]";
			ExecuteCommand(sql); 
			
			// Every column except the two keys is overwritten, including GCreatedBy and
			// CreatedDate, so callers have to pass the stored values back to keep them. A GUID
			// that matches no row changes nothing and raises no error.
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

			
			// Stub view so that the ALTER VIEW below has an object to replace.
			sql = @"CREATE VIEW [dbo].[View_InternalSale]
AS
SELECT * FROM [dbo].[InternalSale]";
			ExecuteCommand(sql); 
			
			// Every join is LEFT OUTER, so a sale with a NULL or unmatched reference still
			// appears, with NULL in the name columns. tblInv is joined twice (from and to),
			// TUA_User three times (creator, last updater, approver), Branches twice,
			// tblSubDetailGroup for buyer and seller, and View_CenterProjects twice. All of these
			// objects must exist when this batch runs.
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

			
			// Its final body is a single SELECT, so it is created directly with no stub-then-alter
			// step.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectAll]
AS
SELECT * FROM [dbo].[View_InternalSale]";
			ExecuteCommand(sql); 

			
			// GInternalSaleId is the table's primary key, but the view joins SaleRequest and
			// project views whose keys are not constrained here; a duplicated key in one of those
			// views would repeat the sale row.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelect]
(
    @GInternalSaleId uniqueidentifier
)
AS
SELECT * FROM [dbo].[View_InternalSale]
WHERE GInternalSaleId = @GInternalSaleId";
            ExecuteCommand(sql);

            
			// TOP 1 1 returns one row holding the constant 1 if any sale has this inventory as its
			// source, and an empty result if none does. It is an existence check that does not
			// read the view.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectByGFromInvIDTop]
(
    @GFromInvID uniqueidentifier
)
AS
SELECT TOP 1 1 FROM [dbo].[InternalSale]
WHERE GFromInvID = @GFromInvID";
            ExecuteCommand(sql);

            
			// Same existence check as above, run against the destination inventory column.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleSelectByGToInvIDTop]
(
    @GToInvID uniqueidentifier
)
AS
SELECT TOP 1 1 FROM [dbo].[InternalSale]
WHERE GToInvID = @GToInvID";
            ExecuteCommand(sql); 
 		}
        #endregion
        #region InternalSaleItems
		/// <summary>
		/// Creates the item table, its defaults and foreign key, its insert procedure and its view.
		/// Items point to their header through GInternalSaleId; the only foreign key added is to
		/// tblKala.
		/// </summary>
		private void InternalSaleItems()
		{
		    // Quantities are decimal(20, 8), but the three price columns are decimal(18, 0).
		    // Prices therefore hold whole numbers only, and a fractional value is rounded on the
		    // way in (12.6 is stored as 13).
		    var sql = @"CREATE TABLE [dbo].[InternalSaleItems](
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
			
			// WITH CHECK checks existing rows against tblKala when the key is added, and the CHECK
			// CONSTRAINT line keeps it enabled. KalaMojodi defaults to 0 for inserts that omit it.
			sql = @"ALTER TABLE [dbo].[InternalSaleItems] ADD  CONSTRAINT [DF_InternalSaleItems_GInternalSaleItemId]  DEFAULT (newid()) FOR [GInternalSaleItemId]
ALTER TABLE [dbo].[InternalSaleItems] ADD  CONSTRAINT [DF_InternalSaleItems_KalaMojodi]  DEFAULT ((0)) FOR [KalaMojodi]
ALTER TABLE [dbo].[InternalSaleItems]  WITH CHECK ADD  CONSTRAINT [FK_InternalSaleItems_tblKala] FOREIGN KEY([GKalaId])
REFERENCES [dbo].[tblKala] ([GKalaID])
ALTER TABLE [dbo].[InternalSaleItems] CHECK CONSTRAINT [FK_InternalSaleItems_tblKala]";
			ExecuteCommand(sql);

			
			// Stub body only; it reads the header table because the ALTER below replaces it
			// completely.
			sql = @"CREATE PROCEDURE [dbo].[usp_InternalSaleItemsInsert]
AS
SELECT * FROM [dbo].[InternalSale]";
			ExecuteCommand(sql); 
			
			// @GInternalSaleID should be the value returned by usp_InternalSaleInsert. @GKalaID
			// must exist in tblKala, or the foreign key rejects the row. The new item GUID is
			// returned as a one-row result, the same way as for the header.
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

			
			// Stub view, replaced by the next batch.
			sql = @"CREATE VIEW [dbo].[View_InternalSaleItems]
AS
SELECT * FROM [dbo].[InternalSale]";
			ExecuteCommand(sql); 
			
			// InternalSaleItemsDesc, KalaMojodi and Barcode are not qualified by an alias, so they
			// resolve by name across all joined sources. If a joined view gains a column with the
			// same name, this batch fails as ambiguous. LEFT joins keep items whose goods, unit or
			// project references do not match.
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

        #endregion
        #region YearMonthSanad
        /// <summary>
        /// Creates YearMonthSanad, which links a financial year, a month and a type code to an
        /// accounting document, plus its type lookup table. It seeds type 1, adds SanadDate and a
        /// NeedToEdit flag, and installs the SanadKala trigger that sets that flag.
        /// </summary>
        private void YearMonthSanad()
        {
            // The rows are keyed only by GUID; nothing declared here stops two rows from sharing
            // the same year, month and type.
            var sql = @"CREATE TABLE [dbo].[YearMonthSanad]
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

            // The lookup table must exist before the next batch, which adds a foreign key pointing
            // at it.
            sql = @"CREATE TABLE [dbo].[YearMonthSanadType](
    [YearMonthSanadTypeCode] [tinyint] NOT NULL,
    [YearMonthSanadTypeName] [nvarchar](50) NOT NULL,
    CONSTRAINT [PK_YearMonthSanadType] PRIMARY KEY CLUSTERED
(
    [YearMonthSanadTypeCode] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);

            // Once this constraint is in place, every YearMonthSanad row must carry a type code
            // that exists in YearMonthSanadType, so the seed insert below has to run before any
            // type-1 rows are added.
            sql = @"ALTER TABLE [dbo].[YearMonthSanad]  WITH CHECK ADD  CONSTRAINT [FK_YearMonthSanad_YearMonthSanadType] FOREIGN KEY([YearMonthSanadTypeCode])
REFERENCES [dbo].[YearMonthSanadType] ([YearMonthSanadTypeCode])
ALTER TABLE [dbo].[YearMonthSanad] CHECK CONSTRAINT [FK_YearMonthSanad_YearMonthSanadType]
ALTER TABLE [dbo].[YearMonthSanad] ADD  CONSTRAINT [DF_YearMonthSanad_GYearMonthSanadID]  DEFAULT (newid()) FOR [GYearMonthSanadID]";
            ExecuteCommand(sql);

            // IF NOT EXISTS keeps a rerun from inserting a duplicate primary key. Type code 1 is
            // the only code the trigger below looks at.
            sql = @"IF NOT EXISTS (SELECT * FROM YearMonthSanadType WHERE YearMonthSanadTypeCode = 1)
                               INSERT INTO YearMonthSanadType (YearMonthSanadTypeCode, YearMonthSanadTypeName) VALUES (1, N'قیمت گذاری کاردکس')";
            ExecuteCommand(sql);

            // Nullable, so existing rows get NULL and inserts may omit it.
            sql = @"ALTER TABLE YearMonthSanad ADD SanadDate nvarchar(10)";
            ExecuteCommand(sql);

            // NOT NULL with DEFAULT 0: existing and new rows start unflagged, and only the trigger
            // sets the flag to 1.
            sql = @"ALTER TABLE dbo.YearMonthSanad ADD NeedToEdit bit NOT NULL CONSTRAINT DF_YearMonthSanad_NeedToEdit DEFAULT 0";
            ExecuteCommand(sql);

            // The trigger marks type-1 months at or after a changed SanadKala row's month. For an
            // OperDate of 2023/05/17, REPLACE gives 20230517, the 000000 padding keeps short or
            // empty strings at least six characters, and SUBSTRING gives 202305. A row for year
            // 2023, month 6 yields 202306 and is flagged; month 4 yields 202304 and is not. An
            // empty OperDate becomes 0, which flags every month in range. On a plain insert,
            // DELETED is empty, so the second UPDATE compares against NULL and touches nothing.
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

            // Replaces the body created just above. MIN(OperDate) reduces multi-row statements to
            // the smallest date string, which is the earliest month when all dates share one
            // fixed-width layout. TOP 1 FinancialYear returns a single row's year, with no ORDER
            // BY deciding which row.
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
            ExecuteCommand(sql); 
        }
        #endregion
    }
}
