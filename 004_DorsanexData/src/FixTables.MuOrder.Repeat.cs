/*
 * Builds the purchase-order schema by sending one SQL batch at a time to ExecuteCommand, which
 * every method here calls with a single command string. Within each method, tables come first,
 * then their key defaults and added columns, then the views and procedures that read those
 * columns, so the statements must keep that order. Views and procedures are usually created with a
 * placeholder body and then altered to their real definition. Rows link upward from MuPayKala
 * through GMuPayMahmooleID to MuPayMahmoole, and from there through GMuOrderID to MuOrder. The
 * lookup view built by LoockupMuOrder joins MuPayMahmoole and MuPayKala, so those tables must
 * already exist when it runs.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates MuOrder, gives its key a default, and adds the later link columns before
        /// View_MuOrder and the procedures, because the altered view and both procedures name those
        /// columns.
        /// </summary>
        private void MuOrder()
        {
            // The clustered primary key is the GUID GMuOrderID, not the identity MuOrderID, so
            // links from other tables and the update procedure's filter all use the GUID.
            string strSql = @"CREATE TABLE [dbo].[MuOrder](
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
            ExecuteCommand(strSql);
            // The NEWID default applies only when an insert leaves GMuOrderID out;
            // usp_MuOrderInsert generates and supplies its own value.
            strSql = @"ALTER TABLE [dbo].[MuOrder] ADD  CONSTRAINT [DF_MuOrder_GMuOrderID]  DEFAULT (newid()) FOR [GMuOrderID]";
            ExecuteCommand(strSql);
            // The added columns are nullable so that rows already in the table stay valid when the
            // columns appear.
            strSql = @"ALTER TABLE dbo.MuOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE dbo.MuOrder ADD GSalePreFactorMasterID uniqueidentifier NULL";
            ExecuteCommand(strSql);
            // The SELECT * body only makes the view exist; the ALTER below carries the real
            // definition, so changes to the view belong there.
            strSql = @"CREATE VIEW [dbo].[View_MuOrder]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(strSql);

            // Every join is LEFT OUTER, so an order still appears when a link is NULL or points at
            // no row, with the joined columns NULL. View_PreFactorMaster is joined twice: pfm
            // through GPreFactorMasterID exposes CustName as VendorName, and pfs through
            // GSalePreFactorMasterID gives SalePreFactorNo. View_CenterProjects is likewise joined
            // once per project column, with outputs suffixed 1 and 2.
            strSql = @"ALTER VIEW [dbo].[View_MuOrder]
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
            ExecuteCommand(strSql);

            // Same stub-then-ALTER pattern; the placeholder body is replaced by the parameterised
            // insert that follows.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuOrderInsert]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(strSql);

            // The procedure makes the key with NEWID itself and returns it as a one-row GMuOrderID
            // result, so a caller reads the new key from that SELECT rather than from the identity
            // column. SET NOCOUNT ON keeps the INSERT's row-count message out of the results. The
            // last four parameters default to NULL, so callers that do not pass them still succeed
            // and leave those columns empty.
            strSql = @"ALTER PROCEDURE [dbo].[usp_MuOrderInsert] (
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
            ExecuteCommand(strSql);

            // Stub for the update procedure, given its real body by the ALTER below.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuOrderUpdate]
AS
SELECT *
FROM  dbo.MuOrder ";
            ExecuteCommand(strSql);

            // Overwrites every column, including CreatedBy and CreatedDate, so callers must pass
            // the stored values back to keep them. The four defaulted parameters become NULL when
            // omitted, which clears a value already saved; for example, an update that skips
            // @MasrafUnitId empties that column. An @GMuOrderID that matches no row updates
            // nothing and raises no error.
            strSql = @"ALTER PROCEDURE [dbo].[usp_MuOrderUpdate]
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
            ExecuteCommand(strSql);
        }

        /// <summary>
        /// Builds the lookup view for orders, one row per MuPayKala line under each MuPayMahmoole
        /// row of an order, with received and remaining quantities.
        /// </summary>
        private void LoockupMuOrder()
        {
            string strSql = @"CREATE VIEW [dbo].[View_LovMuOrder]
AS
SELECT *
FROM  dbo.MuOrder";
            ExecuteCommand(strSql);

            // LEFT OUTER joins keep orders that have no MuPayMahmoole or MuPayKala rows; such rows
            // have NULL goods columns and a NULL RemainQty because QuantityV1 is NULL. OUTER APPLY
            // computes the receipt sum per row and keeps the row when no receipt matches, where
            // SUM yields NULL and ISNULL turns it into 0. Example: QuantityV1 10 with receipts of
            // 4 and 3 gives RecQuantity 7 and RemainQty 3, and with no receipts 0 and 10. The sum
            // is keyed on order and GKalaID only, so two MuPayMahmoole rows carrying the same
            // goods on one order each show the same order-wide total.
            strSql = @"ALTER VIEW [dbo].[View_LovMuOrder]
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
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates KalaToMuOrder, rows that tie a GKalaID to a MuOrder with amount and price
        /// columns, plus its view and insert and update procedures.
        /// </summary>
        private void KalaToMuOrder()
        {
            // Amount keeps two decimals, while TotalPrice and both cost columns are decimal(18,
            // 0), so SQL Server rounds stored prices to whole numbers; for example, 1250.6 is
            // stored as 1251. GMuOrderID is nullable, so a row can exist without an order.
            string strSql = @"CREATE TABLE [dbo].[KalaToMuOrder](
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
            ExecuteCommand(strSql);
            strSql = @"ALTER TABLE [dbo].[KalaToMuOrder] ADD  CONSTRAINT [DF_KalaToMuOrder_GKalaToMuOrderID]  DEFAULT (newid()) FOR [GKalaToMuOrderID]";
            ExecuteCommand(strSql);

            // The same nullable link columns as MuOrder, added before View_KalaToMuOrder and the
            // procedures that name them.
            strSql = @"ALTER TABLE dbo.KalaToMuOrder ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strSql);

            // The view and both procedures are first created as stubs and only get their real
            // bodies from the ALTER statements further down.
            strSql = @"CREATE VIEW [dbo].[View_KalaToMuOrder]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(strSql);

            strSql = @"CREATE PROCEDURE [dbo].[usp_KalaToMuOrderInsert]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(strSql);

            strSql = @"CREATE PROCEDURE [dbo].[usp_KalaToMuOrderUpdate]
AS
SELECT *
FROM   dbo.KalaToMuOrder";
            ExecuteCommand(strSql);

            // The INNER JOIN to View_KalaServiceWithGroup drops any row whose GKalaID has no match
            // there, while the other links are LEFT OUTER and only leave their columns NULL when
            // missing.
            strSql = @"ALTER VIEW [dbo].[View_KalaToMuOrder]
AS
SELECT Ktmo.*, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.KalaToMuOrder AS Ktmo INNER JOIN dbo.View_KalaServiceWithGroup AS Kala ON Ktmo.GKalaID = Kala.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Ktmo.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Ktmo.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Ktmo.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Ktmo.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(strSql);

            // Generates the row key with NEWID and returns it as GKalaToMuOrderID, the same
            // pattern as usp_MuOrderInsert. @GCompanyID has no default, so it must be passed, even
            // if only as NULL.
            strSql = @"ALTER PROCEDURE [dbo].[usp_KalaToMuOrderInsert]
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
            ExecuteCommand(strSql);

            // Replaces every column of the row matched by @GKalaToMuOrderID, so omitted defaulted
            // parameters clear their columns, and passing a different @GMuOrderID moves the row to
            // another order.
            strSql = @"ALTER PROCEDURE [dbo].[usp_KalaToMuOrderUpdate]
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
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates only the MuPayToKala table and its key default; no view or procedure is built
        /// for it in this method.
        /// </summary>
        private void MuPayToKala()
        {
            string strSql = @"CREATE TABLE [dbo].[MuPayToKala](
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
            ExecuteCommand(strSql);
            strSql = @"ALTER TABLE [dbo].[MuPayToKala] ADD  CONSTRAINT [DF_MuPayToKala_GMuPayToKalaId]  DEFAULT (newid()) FOR [GMuPayToKalaId]";
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates MuPayMahmoole and its delete, insert and update procedures directly with CREATE,
        /// without the stub-then-ALTER step used by the methods above.
        /// </summary>
        private void MuPayMahmoole()
        {
            // The key column is named MuPayMahmooleID, without the G prefix, and
            // MuPayKala.GMuPayMahmooleID and the lookup view join on that name. MahmooleSendDate
            // is nchar(10), so shorter values are padded with spaces to ten characters when
            // stored.
            string strSql = @"CREATE TABLE [dbo].[MuPayMahmoole](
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
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE [dbo].[MuPayMahmoole] ADD  CONSTRAINT [DF_MuPayMahmoole_MuPayMahmooleID]  DEFAULT (newid()) FOR [MuPayMahmooleID]";
            ExecuteCommand(strSql);

            // Deletes by key only; MuPayKala rows that point at the removed row through
            // GMuPayMahmooleID are left as they are by this procedure.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleDelete] (
	@MuPayMahmooleID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MuPayMahmoole]
WHERE
	[MuPayMahmooleID] = @MuPayMahmooleID";
            ExecuteCommand(strSql);

            // Returns the generated key as MuPayMahmooleID from the final SELECT, which is the
            // value callers receive as the insert result.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleInsert] (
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
            ExecuteCommand(strSql);

            // Rewrites all fields of the matched row; passing another @GMuOrderID moves the row,
            // and the MuPayKala lines under it, to that order.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayMahmooleUpdate] (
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
            ExecuteCommand(strSql);
        }
        /// <summary>
        /// Creates MuPayKala with its view and its delete, insert, select and update procedures;
        /// both select procedures read the view rather than the table.
        /// </summary>
        private void MuPayKala()
        {
            // QuantityV1 and Quantity differ in scale, (18, 2) against (18, 4), and TotalPrice
            // keeps six decimals while UnitPrice and OtherCost hold whole numbers. Quantity,
            // UnitPrice and OtherCost are NOT NULL with no default, so every INSERT must supply
            // them.
            string strSql = @"CREATE TABLE [dbo].[MuPayKala](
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
            ExecuteCommand(strSql);

            strSql = @"ALTER TABLE [dbo].[MuPayKala] ADD  CONSTRAINT [DF_MuPayKala_GMuPayKalaID]  DEFAULT (newid()) FOR [GMuPayKalaID]";
            ExecuteCommand(strSql);

            // Both joins are INNER, so a MuPayKala row whose GKalaID is absent from tblKala, or
            // whose parent MuPayMahmoole row is gone, is missing from the view and from both
            // select procedures. GMuOrderID comes from the parent row, so callers can filter goods
            // by order.
            strSql = @"CREATE VIEW [dbo].[View_MuPayKala]
AS
SELECT  dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.MuPayKala.GMuPayKalaID, dbo.MuPayKala.GMuPayMahmooleID,
        dbo.MuPayKala.GKalaID, dbo.MuPayKala.QuantityV1, dbo.MuPayKala.TotalPrice, dbo.MuPayKala.Descript, dbo.MuPayMahmoole.GMuOrderID,
        dbo.MuPayKala.GReceiptStockID, dbo.MuPayKala.GReceiptStockItemID, dbo.MuPayKala.Quantity, dbo.MuPayKala.UnitPrice, dbo.MuPayKala.OtherCost
FROM  dbo.MuPayKala INNER JOIN dbo.tblKala ON dbo.MuPayKala.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.MuPayMahmoole ON dbo.MuPayKala.GMuPayMahmooleID = dbo.MuPayMahmoole.MuPayMahmooleID";
            ExecuteCommand(strSql);

            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaDelete] (
	@GMuPayKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[MuPayKala]
WHERE
	[GMuPayKalaID] = @GMuPayKalaID";
            ExecuteCommand(strSql);

            // The caller supplies only the link, goods, quantity, total and text. UnitPrice,
            // OtherCost and Quantity are written as 0 and both receipt links as NULL, which
            // satisfies the NOT NULL columns until a later update sets them. The new key comes
            // back as GMuPayKalaID.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaInsert] (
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
            ExecuteCommand(strSql);

            // Reads through View_MuPayKala, so a row that exists but is excluded by the view's
            // inner joins returns an empty result.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaSelect] (
	@GMuPayKalaID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM View_MuPayKala
WHERE [GMuPayKalaID] = @GMuPayKalaID";
            ExecuteCommand(strSql);

            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaSelectAll] AS
SET NOCOUNT ON
SELECT * FROM View_MuPayKala";
            ExecuteCommand(strSql);

            // Every call sets UnitPrice and OtherCost to 0, whatever they held, and writes the
            // receipt links and Quantity from the parameters, so a caller must pass the current
            // receipt IDs to keep them. @Quantity is decimal(18, 4), matching the column's four
            // decimals, so a value such as 1.2345 is stored as given.
            strSql = @"CREATE PROCEDURE [dbo].[usp_MuPayKalaUpdate] (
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
            ExecuteCommand(strSql);
        }
    }
}
