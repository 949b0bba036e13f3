/*
 * Builds the SQL Server schema for orders (MuOrder), their goods lines, packages and package
 * lines. Each private method sends a fixed sequence of single-statement strings through
 * ExecuteCommand: first the table, then its key default and added columns, then views and stored
 * procedures. Most views, and the MuOrder and KalaToMuOrder procedures, are first created as a
 * SELECT * placeholder and then ALTERed to their real definition. Statements depend on earlier
 * ones: view and procedure bodies name columns that only a preceding ALTER TABLE adds, and
 * View_LovMuOrder joins MuPayMahmoole and MuPayKala, which must already exist. Every insert
 * procedure makes its own key with NEWID() and returns it as a one-row result.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region MuOrder
        /// <summary>
        /// Creates MuOrder keyed by the GUID GMuOrderID; the int MuOrderID is an identity but not
        /// the key. It then adds the sale-request, two center-project, MasrafUnit and
        /// GSalePreFactorMasterID columns before defining the view and procedures, because their
        /// text refers to those columns.
        /// </summary>
        private void MuOrder()
        {
            // Dates are stored as nvarchar text, so any ordering or range filter on them is a
            // string comparison; CreatedDate and LastUpdatedDate hold at most 10 characters.
            // GCompanyID is nullable, and the insert procedure below never sets it.
            string query = @"CREATE TABLE [dbo].[MuOrder](
	[MuOrderID] [int] IDENTITY(1,1) NOT NULL,
	[GMuOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPreFactorMasterID] [uniqueidentifier] NULL,
	[GSubDetailID] [uniqueidentifier] NULL,
	[OrderNo] [nvarchar](10) NOT NULL,
	[RegisterDate] [nvarchar](50) NOT NULL,
	[AtfNo] [nvarchar](50) NOT NULL,
	[Description] [nvarchar](500) NOT NULL,
	[CreatedBy] [nvarchar](100) NOT NULL,
	[CreatedDate] [nvarchar](10) NOT NULL,
	[LastUpdatedBy] [nvarchar](100) NOT NULL,
	[LastUpdatedDate] [nvarchar](10) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_MuKalaOrder] PRIMARY KEY CLUSTERED
(
	[GMuOrderID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            // The newid() default applies only to inserts that omit GMuOrderID; usp_MuOrderInsert
            // supplies its own value.
            query = "ALTER TABLE [dbo].[MuOrder] ADD  CONSTRAINT [DF_MuOrder_GMuOrderID]  DEFAULT (newid()) FOR [GMuOrderID]";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.MuOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.MuOrder ADD GSalePreFactorMasterID uniqueidentifier NULL";
            ExecuteCommand(query);

            #region View
            // ALTER VIEW needs an existing view, so a placeholder body is created first and
            // replaced by the real definition below.
            query = @"CREATE VIEW [dbo].[View_MuOrder]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(query);

            // Every join is LEFT OUTER, so each order appears at least once, with lookup columns
            // NULL where a link is NULL or unmatched. View_PreFactorMaster is joined twice: pfm
            // through GPreFactorMasterID supplies the purchase prefactor with its customer renamed
            // VendorName, and pfs through GSalePreFactorMasterID supplies SalePreFactorNo.
            // View_CenterProjects is likewise joined once for each center-project id.
            query = @"ALTER VIEW [dbo].[View_MuOrder]
AS
SELECT muo.*, sdtl.SubDetailCode, sdtl.SubDetailName, pfm.PreFactorNo, pfm.CustName AS VendorName, pfm.PreFactorDate, Sr.SaleRequestNo,
	pfs.PreFactorNo AS SalePreFactorNo,	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,
	Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.MuOrder AS muo LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdtl ON muo.GSubDetailID = sdtl.GSubDetailID LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS pfm ON muo.GPreFactorMasterID = pfm.GPreFactorMasterID LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS pfs ON muo.GSalePreFactorMasterID = pfs.GPreFactorMasterID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON muo.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON muo.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON muo.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON muo.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(query);
            #endregion

            #region PS Insert
            // Placeholder so that the ALTER PROCEDURE below has an existing procedure to replace.
            query = @"CREATE PROCEDURE [dbo].[usp_MuOrderInsert]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(query);

            // The key is generated with NEWID() inside the procedure so it can be returned. The
            // closing SELECT hands the caller a one-row result holding GMuOrderID, and SET NOCOUNT
            // ON suppresses the insert's row-count message. GCompanyID is not a parameter, so new
            // orders store NULL there. The four trailing link parameters default to NULL, so
            // callers may omit them.
            query = @"ALTER PROCEDURE [dbo].[usp_MuOrderInsert] (
	@OrderNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@AtfNo nvarchar(50),
	@GSalePreFactorMasterID uniqueidentifier,
	@GPreFactorMasterID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@Description nvarchar(500),
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
DECLARE @GMuOrderId uniqueidentifier
SET @GMuOrderId = NEWID()
SET NOCOUNT ON
INSERT INTO [MuOrder] (
	[GMuOrderId],
	[OrderNo],
	[RegisterDate],
	[AtfNo],
	[GSalePreFactorMasterID],
	[GPreFactorMasterID],
	[GSubDetailID],
	[Description],
	[CreatedBy],
	[CreatedDate],
	[LastUpdatedBy],
	[LastUpdatedDate],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GMuOrderId,
	@OrderNo,
	@RegisterDate,
	@AtfNo,
	@GSalePreFactorMasterID,
	@GPreFactorMasterID,
	@GSubDetailID,
	@Description,
	@CreatedBy,
	@CreatedDate,
	@LastUpdatedBy,
	@LastUpdatedDate,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GMuOrderId AS GMuOrderID";
            ExecuteCommand(query);
            #endregion

            #region PS Update

            query = @"CREATE PROCEDURE [dbo].[usp_MuOrderUpdate]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(query);

            // Rewrites every listed column, including CreatedBy and CreatedDate, so callers must
            // pass the original creation values back; GCompanyID is left as it was. An id that
            // matches no row updates nothing and raises no error. Omitted link parameters become
            // NULL, which clears a stored link.
            query = @"ALTER PROCEDURE [dbo].[usp_MuOrderUpdate]
(
	@GMuOrderID uniqueidentifier,
	@OrderNo nvarchar(10),
	@RegisterDate nvarchar(10),
	@AtfNo nvarchar(50),
	@GSalePreFactorMasterID uniqueidentifier,
	@GPreFactorMasterID uniqueidentifier,
	@GSubDetailID uniqueidentifier,
	@Description nvarchar(500),
	@CreatedBy nvarchar(100),
	@CreatedDate nvarchar(10),
	@LastUpdatedBy nvarchar(100),
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[MuOrder]
SET
	[OrderNo] = @OrderNo,
	[RegisterDate] = @RegisterDate,
	[AtfNo] = @AtfNo,
	[GSalePreFactorMasterID] = @GSalePreFactorMasterID,
	[GPreFactorMasterID] = @GPreFactorMasterID,
	[GSubDetailID] = @GSubDetailID,
	[Description] = @Description,
	[CreatedBy] = @CreatedBy,
	[CreatedDate] = @CreatedDate,
	[LastUpdatedBy] = @LastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GMuOrderID] = @GMuOrderID";
            ExecuteCommand(query);
            #endregion
        }
        #endregion

        #region Lookup MuOrder
        /// <summary>
        /// Defines View_LovMuOrder, a lookup of order lines with received and remaining quantities.
        /// SQL Server resolves a view's referenced objects when it is altered, so MuPayMahmoole,
        /// MuPayKala, tblKala and tblReceiptStockItem must exist before this runs.
        /// </summary>
        private void LoockupMuOrder()
        {
            string query = @"CREATE VIEW [dbo].[View_LovMuOrder]
AS
SELECT *
FROM  dbo.MuOrder";
            ExecuteCommand(query);

            // Produces one row per MuPayKala line in each package of the order; an order without
            // packages or lines still appears once, with QuantityV1 and RemainQty NULL. The OUTER
            // APPLY sums tblReceiptStockItem.Quantityv1 for the same order and GKalaID, and ISNULL
            // turns no receipts into 0. Example: QuantityV1 10 with receipts of 3 and 4 gives
            // RecQuantity 7 and RemainQty 3. If one kala sits on two lines of an order, each line
            // shows that kala's full received total. Sub-detail columns come from the prefactor,
            // not from MuOrder.GSubDetailID.
            query = @"ALTER VIEW [dbo].[View_LovMuOrder]
AS
SELECT mou.GMuOrderID, mou.GPreFactorMasterID, mou.OrderNo, mou.RegisterDate AS MuOrderDate, mou.AtfNo, mou.Description AS MuOrderDesc,
    pfm.PreFactorNo, pfm.PreFactorDate, pfm.GSubDetailID, pfm.CustNo AS SubDetailCode, pfm.CustName AS SubDetailName, mpm.MahmooleNo,
	mpm.MahmooleSendDate, kl.KalaNo, kl.KalaName, kl.vahed1, kl.FaniNo, kl.barCode, fpk.GKalaID, fpk.QuantityV1, fpk.GMuPayKalaID,
	fpk.GMuPayMahmooleID, ISNULL(Recid.SumRecQty, 0) AS RecQuantity, fpk.QuantityV1 - ISNULL(Recid.SumRecQty, 0) AS RemainQty
FROM  dbo.MuOrder AS mou LEFT OUTER JOIN
    dbo.MuPayMahmoole AS mpm ON mou.GMuOrderID = mpm.GMuOrderID LEFT OUTER JOIN
    dbo.MuPayKala AS fpk ON mpm.MuPayMahmooleID = fpk.GMuPayMahmooleID LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS pfm ON mou.GPreFactorMasterID = pfm.GPreFactorMasterID LEFT OUTER JOIN
    dbo.tblKala AS kl ON fpk.GKalaID = kl.GKalaID OUTER APPLY (
		SELECT SUM(Quantityv1) AS SumRecQty FROM tblReceiptStockItem AS rec
		WHERE rec.GMuOrderID = mou.GMuOrderID AND rec.GKalaID = fpk.GKalaID) AS Recid";
            ExecuteCommand(query);
        }
        #endregion

        #region KalaToMuOrder
        /// <summary>
        /// Creates KalaToMuOrder, goods lines tied to an order through GMuOrderID, with the same
        /// four link columns as MuOrder. Both procedure placeholders are created before the view is
        /// altered, and each is then ALTERed to its real body.
        /// </summary>
        private void KalaToMuOrder()
        {
            // Amount keeps two decimals, while TotalPrice and both OtherCost columns have scale 0,
            // so they store no fractional part. GMuOrderID is nullable, so a line can exist
            // without an order.
            string query = @"CREATE TABLE [dbo].[KalaToMuOrder](
	[KalaToMuOrderID] [int] IDENTITY(1,1) NOT NULL,
	[GKalaToMuOrderID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMuOrderID] [uniqueidentifier] NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](18, 2) NOT NULL,
	[TotalPrice] [decimal](18, 0) NOT NULL,
	[OtherCostKala] [decimal](18, 0) NOT NULL,
	[OtherCostMahmoole] [decimal](18, 0) NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_KalaToMuOrder] PRIMARY KEY CLUSTERED
(
	[GKalaToMuOrderID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            query = @"ALTER TABLE [dbo].[KalaToMuOrder] ADD  CONSTRAINT [DF_KalaToMuOrder_GKalaToMuOrderID]  DEFAULT (newid()) FOR [GKalaToMuOrderID]";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.KalaToMuOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            #region View
            query = @"CREATE VIEW [dbo].[View_KalaToMuOrder]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(query);
            #endregion

            #region PS Insert
            query = @"CREATE PROCEDURE [dbo].[usp_KalaToMuOrderInsert]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(query);

            query = @"CREATE PROCEDURE [dbo].[usp_KalaToMuOrderUpdate]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(query);

            // The INNER JOIN to View_KalaServiceWithGroup drops any line whose GKalaID has no row
            // there. The other joins are LEFT OUTER and yield NULLs when a link is absent. This
            // view uses the columns added by the ALTER TABLE above, so it must follow it.
            query = @"ALTER VIEW [dbo].[View_KalaToMuOrder]
AS
SELECT Ktmo.*, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.KalaToMuOrder AS Ktmo INNER JOIN dbo.View_KalaServiceWithGroup AS Kala ON Ktmo.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Ktmo.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Ktmo.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Ktmo.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Ktmo.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(query);
            #endregion

            #region PS Insert
            // Follows the same pattern as usp_MuOrderInsert: the key comes from NEWID() and is
            // returned by the final SELECT. Here, however, GCompanyID is a required parameter.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaToMuOrderInsert]
(
	@GMuOrderID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(18, 2),
	@TotalPrice	decimal(18, 0),
	@OtherCostKala	decimal(18, 0),
	@OtherCostMahmoole	decimal(18, 0),
	@GCompanyID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GKalaToMuOrderID uniqueidentifier
SET @GKalaToMuOrderID = NEWID()
INSERT INTO [dbo].[KalaToMuOrder]
    ([GKalaToMuOrderID],
    [GMuOrderID],
    [GKalaID],
    [Amount],
    [TotalPrice],
    [OtherCostKala],
    [OtherCostMahmoole],
    [GCompanyID],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId])
VALUES (
    @GKalaToMuOrderID,
    @GMuOrderID,
    @GKalaID,
    @Amount,
    @TotalPrice,
    @OtherCostKala,
    @OtherCostMahmoole,
    @GCompanyID,
	@GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GKalaToMuOrderID AS GKalaToMuOrderID";
            ExecuteCommand(query);
            #endregion

            #region PS Update
            // Replaces every column of the line selected by GKalaToMuOrderID, including
            // GMuOrderID, so a line can be moved to another order. Omitted link parameters are
            // stored as NULL.
            query = @"ALTER PROCEDURE [dbo].[usp_KalaToMuOrderUpdate]
(
    @GKalaToMuOrderID uniqueidentifier,
	@GMuOrderID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(18, 2),
	@TotalPrice	decimal(18, 0),
	@OtherCostKala decimal(18, 0),
	@OtherCostMahmoole	decimal(18, 0),
	@GCompanyID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
UPDATE [dbo].[KalaToMuOrder]
SET  [GMuOrderID] = @GMuOrderID,
    [GKalaID] = @GKalaID,
    [Amount] = @Amount,
    [TotalPrice] = @TotalPrice,
    [OtherCostKala] = @OtherCostKala,
    [OtherCostMahmoole] = @OtherCostMahmoole,
    [GCompanyID] = @GCompanyID,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE [GKalaToMuOrderID] = @GKalaToMuOrderID";
            ExecuteCommand(query);
            #endregion
        }
        #endregion

        #region MuPayToKala
        /// <summary>
        /// Creates MuPayToKala with only its key default; no view or procedure over it is defined
        /// here. UnitPrice and KalaPrice are whole-number decimals.
        /// </summary>
        private void MuPayToKala()
        {
            string query = @"CREATE TABLE [dbo].[MuPayToKala](
	[GMuPayToKalaId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMuPayID] [uniqueidentifier] NOT NULL,
	[GMuPayKalaID] [uniqueidentifier] NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[KalaPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_MuPayToKala] PRIMARY KEY CLUSTERED
(
	[GMuPayToKalaId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[MuPayToKala] ADD  CONSTRAINT [DF_MuPayToKala_GMuPayToKalaId]  DEFAULT (newid()) FOR [GMuPayToKalaId]";
            ExecuteCommand(query);
        }
        #endregion

        #region MuPayMahmoole
        /// <summary>
        /// Creates MuPayMahmoole, a package under an order (GMuOrderID is required), together with
        /// its delete, insert and update procedures. These procedures use CREATE directly, with no
        /// placeholder and ALTER, so this code does not replace a definition that already exists.
        /// </summary>
        private void MuPayMahmoole()
        {
            // The key column is MuPayMahmooleID, without the G prefix, and
            // MuPayKala.GMuPayMahmooleID and View_LovMuOrder join to it by that name.
            // MahmooleSendDate is nchar(10), so shorter values are padded with spaces.
            string query = @"CREATE TABLE [dbo].[MuPayMahmoole](
	[MuPayMahmooleID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMuOrderID] [uniqueidentifier] NOT NULL,
	[MahmooleNo] [nvarchar](50) NOT NULL,
	[MahmooleSendDate] [nchar](10) NOT NULL,
	[MahmooleDescript] [nvarchar](1500) NOT NULL,
 CONSTRAINT [PK_MuPayMahmoole] PRIMARY KEY CLUSTERED
(
	[MuPayMahmooleID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[MuPayMahmoole] ADD  CONSTRAINT [DF_MuPayMahmoole_MuPayMahmooleID]  DEFAULT (newid()) FOR [MuPayMahmooleID]";
            ExecuteCommand(query);

            #region PS Delete
            // Removes only the package row; MuPayKala lines whose GMuPayMahmooleID points at it
            // are not deleted by this procedure.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleDelete] (
	@MuPayMahmooleID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MuPayMahmoole]
WHERE
	[MuPayMahmooleID] = @MuPayMahmooleID";
            ExecuteCommand(query);
            #endregion

            #region PS Insert
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleInsert] (
	@GMuOrderID uniqueidentifier,
	@MahmooleNo nvarchar(50),
	@MahmooleSendDate nchar(10),
	@MahmooleDescript nvarchar(1500)
)
AS
SET NOCOUNT ON
DECLARE @MuPayMahmooleID uniqueidentifier
SET @MuPayMahmooleID = NEWID()
INSERT INTO [MuPayMahmoole] (
	[MuPayMahmooleID],
	[GMuOrderID],
	[MahmooleNo],
	[MahmooleSendDate],
	[MahmooleDescript]
) VALUES (
	@MuPayMahmooleID,
	@GMuOrderID,
	@MahmooleNo,
	@MahmooleSendDate,
	@MahmooleDescript
)
SELECT @MuPayMahmooleID AS MuPayMahmooleID ";
            ExecuteCommand(query);
            #endregion

            #region PS Update
            // Rewrites all columns, so the caller supplies the full row, and it can reassign the
            // package to another order through GMuOrderID.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleUpdate] (
	@MuPayMahmooleID uniqueidentifier,
	@GMuOrderID uniqueidentifier,
	@MahmooleNo nvarchar(50),
	@MahmooleSendDate nchar(10),
	@MahmooleDescript nvarchar(1500)
)
AS
SET NOCOUNT ON
UPDATE
	[MuPayMahmoole]
SET
	[GMuOrderID] = @GMuOrderID,
	[MahmooleNo] = @MahmooleNo,
	[MahmooleSendDate] = @MahmooleSendDate,
	[MahmooleDescript] = @MahmooleDescript
WHERE
	[MuPayMahmooleID] = @MuPayMahmooleID";
            ExecuteCommand(query);
            #endregion
        }
        #endregion

        #region MuPayKala
        /// <summary>
        /// Creates MuPayKala, the goods lines of a package, along with a view that adds kala
        /// details and the package's order, and delete, insert, select and update procedures.
        /// </summary>
        private void MuPayKala()
        {
            // QuantityV1 has two decimals and Quantity has four; TotalPrice keeps six decimals,
            // while UnitPrice and OtherCost are whole numbers. UnitPrice, OtherCost and Quantity
            // are NOT NULL with no defaults, so every insert must give them values.
            string query = @"CREATE TABLE [dbo].[MuPayKala](
	[GMuPayKalaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GMuPayMahmooleID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[QuantityV1] [decimal](18, 2) NOT NULL,
	[TotalPrice] [decimal](18, 6) NOT NULL,
	[Descript] [nvarchar](1500) NOT NULL,
	[GReceiptStockID] [uniqueidentifier] NULL,
	[GReceiptStockItemID] [uniqueidentifier] NULL,
	[Quantity] [decimal](18, 4) NOT NULL,
	[UnitPrice] [decimal](18, 0) NOT NULL,
	[OtherCost] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_MuPayKala] PRIMARY KEY CLUSTERED
(
	[GMuPayKalaID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);

            query = "ALTER TABLE [dbo].[MuPayKala] ADD  CONSTRAINT [DF_MuPayKala_GMuPayKalaID]  DEFAULT (newid()) FOR [GMuPayKalaID]";
            ExecuteCommand(query);

            #region View
            // Both joins are INNER, so a line whose GKalaID is missing from tblKala, or whose
            // package row is gone, is left out. GMuOrderID is taken from the package, which lets
            // callers filter lines by order.
            query = @"CREATE VIEW [dbo].[View_MuPayKala]
AS
SELECT  dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.MuPayKala.GMuPayKalaID, dbo.MuPayKala.GMuPayMahmooleID,
        dbo.MuPayKala.GKalaID, dbo.MuPayKala.QuantityV1, dbo.MuPayKala.TotalPrice, dbo.MuPayKala.Descript, dbo.MuPayMahmoole.GMuOrderID,
        dbo.MuPayKala.GReceiptStockID, dbo.MuPayKala.GReceiptStockItemID, dbo.MuPayKala.Quantity, dbo.MuPayKala.UnitPrice, dbo.MuPayKala.OtherCost
FROM  dbo.MuPayKala INNER JOIN dbo.tblKala ON dbo.MuPayKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.MuPayMahmoole ON dbo.MuPayKala.GMuPayMahmooleID = dbo.MuPayMahmoole.MuPayMahmooleID";
            ExecuteCommand(query);
            #endregion

            #region PS Delete
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaDelete] (
	@GMuPayKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MuPayKala]
WHERE
	[GMuPayKalaID] = @GMuPayKalaID";
            ExecuteCommand(query);
            #endregion

            #region PS Insert
            // Callers pass only the package, kala, QuantityV1, TotalPrice and description.
            // UnitPrice, OtherCost and Quantity start at 0, and the receipt links start as NULL.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaInsert] (
	@GMuPayMahmooleID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@QuantityV1 decimal(18, 2),
	@TotalPrice decimal(18, 6),
	@Descript nvarchar(1500)
)
AS
SET NOCOUNT ON
DECLARE @GMuPayKalaID uniqueidentifier
SET @GMuPayKalaID = NEWID()
INSERT INTO [MuPayKala] (
	[GMuPayKalaID],
	[GMuPayMahmooleID],
	[GKalaID],
	[QuantityV1],
	[TotalPrice],
	[Descript],
	[UnitPrice],
	[OtherCost],
	[GReceiptStockID],
	[GReceiptStockItemID],
	[Quantity]
) VALUES (
	@GMuPayKalaID,
	@GMuPayMahmooleID,
	@GKalaID,
	@QuantityV1,
	@TotalPrice,
	@Descript,
	0,
	0,
    NULL,
    NULL,
    0
)
SELECT @GMuPayKalaID AS GMuPayKalaID";
            ExecuteCommand(query);
            #endregion

            #region PS Slect
            // Reads through View_MuPayKala, so a line excluded by that view's inner joins returns
            // no row even though it exists in MuPayKala. GMuPayKalaID is the primary key, so at
            // most one row comes back.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaSelect] (
	@GMuPayKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM View_MuPayKala
WHERE [GMuPayKalaID] = @GMuPayKalaID";
            ExecuteCommand(query);

            // Returns every line the view exposes, with no order or company filter.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaSelectAll] AS
SET NOCOUNT ON
SELECT * FROM View_MuPayKala";
            ExecuteCommand(query);
            #endregion

            #region PS Update
            // @Quantity is decimal(18, 4) like the column, so four decimals are kept; UnitPrice
            // and OtherCost are reset to zero on every update.
            query = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaUpdate] (
	@GMuPayKalaID uniqueidentifier,
	@GMuPayMahmooleID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@QuantityV1 decimal(18, 2),
	@TotalPrice decimal(18, 6),
	@Descript nvarchar(1500),
    @GReceiptStockID uniqueidentifier,
    @GReceiptStockItemID uniqueidentifier,
    @Quantity decimal(18, 4)
)
AS
SET NOCOUNT ON
UPDATE
	[MuPayKala]
SET
	[GMuPayMahmooleID] = @GMuPayMahmooleID,
	[GKalaID] = @GKalaID,
	[QuantityV1] = @QuantityV1,
	[TotalPrice] = @TotalPrice,
	[Descript] = @Descript,
	[GReceiptStockID] = @GReceiptStockID,
	[GReceiptStockItemID] = @GReceiptStockItemID,
	[Quantity] = @Quantity,
	[UnitPrice] = 0,
    [OtherCost] = 0
WHERE
	[GMuPayKalaID] = @GMuPayKalaID";
            // Among the procedures here, only this update writes GReceiptStockID,
            // GReceiptStockItemID and Quantity. Those parameters have no defaults, so callers must
            // always pass them, using NULL when there is no receipt.
            ExecuteCommand(query);
            #endregion
        }
        #endregion
    }
}
