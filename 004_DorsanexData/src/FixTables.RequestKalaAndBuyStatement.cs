/*
 * Applies a series of SQL Server schema changes to the request-goods and buy-statement tables,
 * sending each statement one at a time through ExecuteCommand. Several methods move a table from
 * INT links to GUID links. They add nullable uniqueidentifier columns, fill them by joining on the
 * old INT keys, then drop or relax the INT columns and rewrite the stored procedures to take GUID
 * parameters. Inside each method the order matters: a backfill must run while the INT columns
 * still exist, and a procedure naming a new column follows the ALTER TABLE that adds it. The
 * methods share no state except the database itself.
 */
namespace Dorsanex.Data
{
    /// <summary>
    /// دسترسی به داده ها
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Converts RequestKalaToOrderStock from INT links to GUID links, then rewrites the
        /// procedure that lists a request detail's stock orders so it reads only the GUID columns.
        /// </summary>
        private void RequestKalaToOrderStock()
        {
            // The GUID columns are added first and filled from the INT links, which are dropped
            // afterwards.
            var sql = @"ALTER TABLE dbo.RequestKalaToOrderStock ADD
	GOrderStockID uniqueidentifier NULL,
	GRequestKalaDetailID uniqueidentifier NULL";
            ExecuteCommand(sql);
            // The inner join leaves GOrderStockID NULL for any link row whose OrderStockID has no
            // matching tblOrderStock row; such rows keep no usable order link once the INT column
            // is dropped.
            sql = @"UPDATE l SET l.GOrderStockID = o.GOrderStockID
FROM dbo.RequestKalaToOrderStock AS l INNER JOIN dbo.tblOrderStock AS o ON o.OrderStockID = l.OrderStockID";
            ExecuteCommand(sql);
            // Same backfill for the request-detail side, matched on RequestKalaDetailID, with the
            // same NULL result for unmatched rows.
            sql = @"UPDATE l SET l.GRequestKalaDetailID = d.GRequestKalaDetailID
FROM dbo.RequestKalaToOrderStock AS l INNER JOIN dbo.RequestKalaDetail AS d ON d.RequestKalaDetailID = l.RequestKalaDetailID";
            ExecuteCommand(sql);

            // Must follow both UPDATEs, because they read OrderStockID and RequestKalaDetailID.
            // Running this earlier would leave the new GUID columns unfilled.
            sql = @"ALTER TABLE dbo.RequestKalaToOrderStock
	DROP COLUMN OrderStockID, RequestKalaDetailID";
            ExecuteCommand(sql);

            // Every join is INNER, so a link row is returned only when its order, items, goods
            // row, request detail and Structures row all exist. The join through
            // tblOrderStockItems gives one row per item: a stock order with 3 items yields 3 rows
            // for one link.
            sql = @"ALTER PROCEDURE [dbo].[usp_RequestKalaToOrderStockSelectByRequestKalaDetailID]
(
	@GRequestKalaDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.RequestKalaDetail.RequestAmount, dbo.RequestKalaToOrderStock.RequestKalaToOrderStockID, dbo.RequestKalaToOrderStock.GOrderStockID,
    dbo.RequestKalaToOrderStock.GRequestKalaDetailID, dbo.tblOrderStock.OrderStockNo, dbo.tblOrderStock.OrderStockDate, dbo.tblOrderStockItems.Quantityv1,
    dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.Structures.stName, dbo.Structures.stCode
FROM  dbo.tblOrderStock INNER JOIN
    dbo.tblOrderStockItems ON dbo.tblOrderStock.GOrderStockID = dbo.tblOrderStockItems.GOrderStockID INNER JOIN
    dbo.tblKala ON dbo.tblOrderStockItems.GKalaID = dbo.tblKala.GKalaID INNER JOIN
    dbo.RequestKalaToOrderStock ON dbo.tblOrderStock.GOrderStockID = dbo.RequestKalaToOrderStock.GOrderStockID INNER JOIN
    dbo.RequestKalaDetail ON dbo.RequestKalaToOrderStock.GRequestKalaDetailID = dbo.RequestKalaDetail.GRequestKalaDetailID INNER JOIN
    dbo.Structures ON dbo.RequestKalaDetail.GUseStructureID = dbo.Structures.GstID
WHERE dbo.RequestKalaToOrderStock.GRequestKalaDetailID = @GRequestKalaDetailID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Only rewrites the procedure. The RequestKalaToBuyRequest table is not altered here.
        /// </summary>
        private void RequestKalaToBuyRequest()
        {
            // Rows are filtered and returned by the GUID columns, but the joins still follow the
            // INT keys BuyRequestId, KalaId, StructureId and RequestKalaDetailID. Those INT
            // columns therefore have to stay filled for rows to appear. Joining BuyRequestDetail
            // yields one row per detail line of the buy request.
            var sql = @"ALTER PROCEDURE [dbo].[usp_RequestKalaToBuyRequestSelectByRequestKalaDetailID]
(
	@GRequestKalaDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.BuyRequest.RequestNumber, dbo.BuyRequest.RequestDate, dbo.Structures.stCode, dbo.Structures.stName, dbo.BuyRequest.[Description],
        dbo.BuyRequestDetail.Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.RequestKalaDetail.RequestAmount,
        dbo.RequestKalaToBuyRequest.GRequestKalaToBuyRequestID, dbo.RequestKalaToBuyRequest.GRequestKalaDetailID,
        dbo.RequestKalaToBuyRequest.GBuyRequestId
FROM  dbo.RequestKalaToBuyRequest INNER JOIN
        dbo.BuyRequest ON dbo.RequestKalaToBuyRequest.BuyRequestId = dbo.BuyRequest.BuyRequestId INNER JOIN
        dbo.BuyRequestDetail ON dbo.BuyRequest.BuyRequestId = dbo.BuyRequestDetail.BuyRequestId INNER JOIN
        dbo.tblKala ON dbo.BuyRequestDetail.KalaId = dbo.tblKala.KalaID INNER JOIN
        dbo.Structures ON dbo.BuyRequest.StructureId = dbo.Structures.stID INNER JOIN
        dbo.RequestKalaDetail ON dbo.RequestKalaToBuyRequest.RequestKalaDetailID = dbo.RequestKalaDetail.RequestKalaDetailID
WHERE dbo.RequestKalaToBuyRequest.GRequestKalaDetailID = @GRequestKalaDetailID";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Creates the CustVendor table, keyed by GCustVendorID.
        /// </summary>
        private void CustVendor()
        {
            // The UNIQUE constraint on GCustomerID allows at most one CustVendor row per customer,
            // so a second insert for the same customer fails. StartRequestNumber is required and
            // limited to 10 characters.
            var sql = @"CREATE TABLE [dbo].[CustVendor](
	[GCustVendorID] [uniqueidentifier] NOT NULL,
	[GCustomerID] [uniqueidentifier] NOT NULL,
	[StartRequestNumber] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_CustVendor] PRIMARY KEY CLUSTERED
(
	[GCustVendorID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY],
 CONSTRAINT [IX_CustVendor] UNIQUE NONCLUSTERED
(
	[GCustomerID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// The GUID columns are added as nullable and filled from the matching BuyStatement and
        /// tblKala rows, so this step also runs when BuyStatementDetail already holds rows.
        /// </summary>
        private void BuyStatementDetail()
        {
            var sql =
                "ALTER TABLE BuyStatementDetail ADD GBuyStatementId uniqueidentifier NULL";
            ExecuteCommand(sql);
            sql =
                "ALTER TABLE BuyStatementDetail ADD GKalaID uniqueidentifier NULL";
            ExecuteCommand(sql);
            // The backfill must run before the procedures below take over, since they read and
            // write only the GUID columns. Rows with no matching BuyStatement keep a NULL
            // GBuyStatementId.
            sql =
                "UPDATE d SET d.GBuyStatementId = b.GBuyStatementId FROM BuyStatementDetail AS d INNER JOIN BuyStatement AS b ON d.BuyStatementId = b.BuyStatementId";
            ExecuteCommand(sql);
            // Rows whose KalaID has no tblKala match keep a NULL GKalaID. The select procedures
            // below join tblKala with INNER JOIN, so they do not return those rows.
            sql =
                "UPDATE d SET d.GKalaID = k.GKalaID FROM BuyStatementDetail AS d INNER JOIN tblKala AS k ON d.KalaID = k.KalaID";
            ExecuteCommand(sql);
            // The insert procedure below fills only the GUID links, so this INT column and KalaID
            // are made nullable for new rows that carry no INT values.
            sql =
                "ALTER TABLE BuyStatementDetail ALTER COLUMN BuyStatementId INT NULL";
            ExecuteCommand(sql);
            sql =
                "ALTER TABLE BuyStatementDetail ALTER COLUMN KalaID INT NULL";
            ExecuteCommand(sql);
            // Deletion is now addressed by the GUID row key. The next procedure deletes every
            // detail row of a statement through GBuyStatementId.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailDelete] (
	@GBuyStatementDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyStatementDetail]
WHERE
	[GBuyStatementDetailId] = @GBuyStatementDetailId";
            ExecuteCommand(sql);
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailDeleteByBuyStatementId] (
	@GBuyStatementId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyStatementDetail]
WHERE
	[GBuyStatementId] = @GBuyStatementId";
            ExecuteCommand(sql);
            // The row key is generated here with newid() and returned as a one-row result set, so
            // the caller reads GBuyStatementDetailId from that result. The amount and price
            // parameters are decimal(18, 0), so no fractional part is kept.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailInsert] (
	@GBuyStatementId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@FromAmount decimal(18, 0),
	@ToAmount decimal(18, 0),
	@Price decimal(18, 0),
	@PriceKindCode tinyint
)
AS
SET NOCOUNT ON
DECLARE @GBuyStatementDetailId uniqueidentifier
SET @GBuyStatementDetailId=newid()
INSERT INTO [BuyStatementDetail] (
	[GBuyStatementDetailId],
	[GBuyStatementId],
	[GKalaId],
	[FromAmount],
	[ToAmount],
	[Price],
	[PriceKindCode]
) VALUES (
	@GBuyStatementDetailId,
	@GBuyStatementId,
	@GKalaId,
	@FromAmount,
	@ToAmount,
	@Price,
	@PriceKindCode
)
SELECT @GBuyStatementDetailId AS GBuyStatementDetailId";
            ExecuteCommand(sql);
            // The INNER JOINs to tblKala on GKalaId and to PriceType on PriceKindCode mean a
            // detail row is returned only when both matches exist. The same joins are used by the
            // SelectAll and SelectByBuyStatementId procedures that follow.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailSelect] (
	@GBuyStatementDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.BuyStatementDetail.GBuyStatementDetailId,dbo.BuyStatementDetail.BuyStatementDetailId, dbo.BuyStatementDetail.GBuyStatementId, dbo.BuyStatementDetail.GKalaId, dbo.BuyStatementDetail.FromAmount,
                      dbo.BuyStatementDetail.ToAmount, dbo.BuyStatementDetail.Price, dbo.BuyStatementDetail.PriceKindCode, dbo.PriceType.PriceTypeName, dbo.tblKala.KalaNo,
                      dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM         dbo.BuyStatementDetail INNER JOIN
                      dbo.tblKala ON dbo.BuyStatementDetail.GKalaId = dbo.tblKala.GKalaID INNER JOIN
                      dbo.PriceType ON dbo.BuyStatementDetail.PriceKindCode = dbo.PriceType.PriceTypeCode
WHERE
	[GBuyStatementDetailId] = @GBuyStatementDetailId";
            ExecuteCommand(sql);
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailSelectAll] AS
SET NOCOUNT ON
SELECT     dbo.BuyStatementDetail.GBuyStatementDetailId,dbo.BuyStatementDetail.BuyStatementDetailId, dbo.BuyStatementDetail.GBuyStatementId, dbo.BuyStatementDetail.GKalaId, dbo.BuyStatementDetail.FromAmount,
                      dbo.BuyStatementDetail.ToAmount, dbo.BuyStatementDetail.Price, dbo.BuyStatementDetail.PriceKindCode, dbo.PriceType.PriceTypeName, dbo.tblKala.KalaNo,
                      dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM         dbo.BuyStatementDetail INNER JOIN
                      dbo.tblKala ON dbo.BuyStatementDetail.GKalaId = dbo.tblKala.GKalaID INNER JOIN
                      dbo.PriceType ON dbo.BuyStatementDetail.PriceKindCode = dbo.PriceType.PriceTypeCode";
            ExecuteCommand(sql);
            // Returns all detail lines of one statement, matched on the GUID link filled by the
            // backfill above.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailSelectByBuyStatementId] (
	@GBuyStatementId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.BuyStatementDetail.GBuyStatementDetailId,dbo.BuyStatementDetail.BuyStatementDetailId, dbo.BuyStatementDetail.GBuyStatementId, dbo.BuyStatementDetail.GKalaId, dbo.BuyStatementDetail.FromAmount,
                      dbo.BuyStatementDetail.ToAmount, dbo.BuyStatementDetail.Price, dbo.BuyStatementDetail.PriceKindCode, dbo.PriceType.PriceTypeName, dbo.tblKala.KalaNo,
                      dbo.tblKala.KalaName, dbo.tblKala.vahed1
FROM         dbo.BuyStatementDetail INNER JOIN
                      dbo.tblKala ON dbo.BuyStatementDetail.GKalaId = dbo.tblKala.GKalaID INNER JOIN
                      dbo.PriceType ON dbo.BuyStatementDetail.PriceKindCode = dbo.PriceType.PriceTypeCode
WHERE
	[GBuyStatementId] = @GBuyStatementId";
            ExecuteCommand(sql);
            // Every listed column is overwritten, including GBuyStatementId, so a caller must pass
            // the current values for fields it does not mean to change.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailUpdate] (
	@GBuyStatementDetailId uniqueidentifier,
	@GBuyStatementId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@FromAmount decimal(18, 0),
	@ToAmount decimal(18, 0),
	@Price decimal(18, 0),
	@PriceKindCode tinyint
)
AS
SET NOCOUNT ON
UPDATE
	[BuyStatementDetail]
SET
	[GBuyStatementId] = @GBuyStatementId,
	[GKalaId] = @GKalaId,
	[FromAmount] = @FromAmount,
	[ToAmount] = @ToAmount,
	[Price] = @Price,
	[PriceKindCode] = @PriceKindCode
WHERE
	[GBuyStatementDetailId] = @GBuyStatementDetailId";
            ExecuteCommand(sql);


        }

        /// <summary>
        /// Moves the BuyStatement procedures to the GUID key and adds an optional description of up
        /// to 200 characters.
        /// </summary>
        private void BuyStatement()
        {
            var sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementDelete] (
	@GBuyStatementId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyStatement]
WHERE
	[GBuyStatementId] = @GBuyStatementId";
            ExecuteCommand(sql);
            // Must run before the insert, select and update procedures below, all of which name
            // BuyStatementDesc.
            sql = @"ALTER TABLE dbo.BuyStatement ADD BuyStatementDesc nvarchar(200) NULL";
            ExecuteCommand(sql);
            // Generates GBuyStatementId with newid() and returns it as a single-column result set,
            // in the same way as the detail insert.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementInsert]
(
	@StatementNumber nvarchar(10),
	@StartDate datetime,
	@StatementTypeCode tinyint,
	@PriceTypeCode tinyint,
	@BuyStatementDesc nvarchar(200)
)
AS
SET NOCOUNT ON
DECLARE @GBuyStatementId uniqueidentifier
SET @GBuyStatementId =newid()
INSERT INTO [BuyStatement] (
	[GBuyStatementId],
	[StatementNumber],
	[StartDate],
	[StatementTypeCode],
	[PriceTypeCode],
	[BuyStatementDesc]
) VALUES (
	@GBuyStatementId,
	@StatementNumber,
	@StartDate,
	@StatementTypeCode,
	@PriceTypeCode,
	@BuyStatementDesc
)
SELECT @GBuyStatementId AS GBuyStatementId";
            ExecuteCommand(sql);
            // INNER JOINs to StatementType and PriceType drop any statement whose type or price
            // code has no match.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementSelect]
(
	@GBuyStatementId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.BuyStatement.GBuyStatementId,dbo.BuyStatement.BuyStatementId, dbo.BuyStatement.StatementNumber, dbo.BuyStatement.StartDate, dbo.BuyStatement.StatementTypeCode,
       dbo.BuyStatement.PriceTypeCode, dbo.StatementType.StatementTypeName, dbo.PriceType.PriceTypeName, BuyStatementDesc
FROM   dbo.BuyStatement INNER JOIN
       dbo.StatementType ON dbo.BuyStatement.StatementTypeCode = dbo.StatementType.StatementTypeCode INNER JOIN
       dbo.PriceType ON dbo.BuyStatement.PriceTypeCode = dbo.PriceType.PriceTypeCode
WHERE [GBuyStatementId] = @GBuyStatementId";
            ExecuteCommand(sql);
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementSelectAll] AS
SET NOCOUNT ON
SELECT dbo.BuyStatement.GBuyStatementId,dbo.BuyStatement.BuyStatementId, dbo.BuyStatement.StatementNumber, dbo.BuyStatement.StartDate, dbo.BuyStatement.StatementTypeCode,
       dbo.BuyStatement.PriceTypeCode, dbo.StatementType.StatementTypeName, dbo.PriceType.PriceTypeName, BuyStatementDesc
FROM   dbo.BuyStatement INNER JOIN
       dbo.StatementType ON dbo.BuyStatement.StatementTypeCode = dbo.StatementType.StatementTypeCode INNER JOIN
       dbo.PriceType ON dbo.BuyStatement.PriceTypeCode = dbo.PriceType.PriceTypeCode";


            ExecuteCommand(sql);
            // The GUID key is used only in the WHERE clause. The other five columns are
            // overwritten with the passed values.
            sql =
                @"ALTER PROCEDURE [dbo].[usp_BuyStatementUpdate]
(
	@GBuyStatementId uniqueidentifier,
	@StatementNumber nvarchar(10),
	@StartDate datetime,
	@StatementTypeCode tinyint,
	@PriceTypeCode tinyint,
	@BuyStatementDesc nvarchar(200)
)
AS
SET NOCOUNT ON
UPDATE
	[BuyStatement]
SET
	[StatementNumber] = @StatementNumber,
	[StartDate] = @StartDate,
	[StatementTypeCode] = @StatementTypeCode,
	[PriceTypeCode] = @PriceTypeCode,
	[BuyStatementDesc] = @BuyStatementDesc
WHERE
	[GBuyStatementId] = @GBuyStatementId";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Extends RequestKalaMaster with links, audit and time columns, adds two status rows, and
        /// builds a view plus insert and update procedures over the new columns.
        /// </summary>
        private void RequestKala()
        {
            var sql = "ALTER TABLE [RequestKalaMaster] Add GInvID uniqueidentifier";
            ExecuteCommand(sql);
            sql = "ALTER TABLE [RequestKalaMaster] Add GCbID uniqueidentifier";
            ExecuteCommand(sql);
            // ReqStructureID and GReqStructureID are dropped in separate statements, one column
            // per command.
            sql = "ALTER TABLE [RequestKalaMaster] Drop Column ReqStructureID ";
            ExecuteCommand(sql);
            sql = "ALTER TABLE [RequestKalaMaster] Drop Column GReqStructureID ";
            ExecuteCommand(sql);
            // RequestTime is limited to 5 characters and nullable, so existing rows get NULL.
            sql = "ALTER TABLE dbo.RequestKalaMaster ADD RequestTime nvarchar(5) NULL";
            ExecuteCommand(sql);
            // The IF NOT EXISTS checks keep codes 3 and 4 from being inserted twice when this runs
            // against a table that already holds them.
            sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM RequestKalaStatus WHERE RequestKalaStatusCode = 3)
	INSERT INTO RequestKalaStatus (RequestKalaStatusCode, RequestKalaStatusName) VALUES (3, N'تخصیص تائید')
IF NOT EXISTS (SELECT TOP 1 1 FROM RequestKalaStatus WHERE RequestKalaStatusCode = 4)
	INSERT INTO RequestKalaStatus (RequestKalaStatusCode, RequestKalaStatusName) VALUES (4, N'بهره برداری')";
            ExecuteCommand(sql);
            // The audit columns come in pairs, a user GUID and a date string of up to 10
            // characters. The view below resolves each user GUID to a name.
            sql = @"ALTER TABLE dbo.RequestKalaMaster ADD
	GCreatedBy uniqueidentifier NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	GOKBy uniqueidentifier NULL,
	GApprovedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	LastUpdatedDate nvarchar(10) NULL,
	OKDate nvarchar(10) NULL,
	ApprovedDate nvarchar(10) NULL";
            ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.RequestKalaMaster ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);
            // A minimal view is created first, so the following ALTER VIEW has an existing object
            // to change.
            sql = @"CREATE VIEW [dbo].[View_RequestKalaMaster]
AS
SELECT *
FROM   dbo.RequestKalaMaster";
            ExecuteCommand(sql);

            // Every join is LEFT OUTER, so each master row appears even when its links are NULL;
            // for example, a row with no GSaleRequestID shows NULL for SaleRequestNo. TUA_User is
            // joined four times under separate aliases, one for each audit user column.
            sql = @"ALTER VIEW [dbo].[View_RequestKalaMaster]
AS
SELECT rkm.*, Iv.InvCode, Iv.InvName, Sg.SubDetailCode, Sg.SubDetailName, rkk.RequestKalaKindName, rks.RequestKalaStatusName, cr.uName AS CreatedByName,
    lu.uName AS LastUpdatedByName, ob.uName AS OKByName, ap.uName AS ApprovedByName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
    Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.RequestKalaMaster AS rkm LEFT OUTER JOIN
	dbo.RequestKalaKind AS rkk ON rkk.RequestKalaKindCode = rkm.RequestKindCode LEFT OUTER JOIN
	dbo.RequestKalaStatus AS rks ON rks.RequestKalaStatusCode = rkm.RequestStatus LEFT OUTER JOIN
	dbo.tblInv AS Iv ON Iv.GInvID = rkm.GInvID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS Sg ON Sg.GSubDetailID = rkm.GCbID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON rkm.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON rkm.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON rkm.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON rkm.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
	dbo.TUA_User AS cr ON cr.GuCode = rkm.GCreatedBy LEFT OUTER JOIN
    dbo.TUA_User AS ob ON rkm.GOKBy = ob.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS lu ON rkm.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    dbo.TUA_User AS ap ON rkm.GApprovedBy = ap.GuCode ";
            ExecuteCommand(sql);
            // A placeholder procedure is created so the full definition can be applied with ALTER
            // PROCEDURE. The view and update procedure use the same two-step pattern.
            sql = @"CREATE PROCEDURE [dbo].[usp_RequestKalaMasterInsert]
AS
SELECT TOP 1 1 AS ID FROM [RequestKalaMaster]";
            ExecuteCommand(sql);
            // The last four parameters default to NULL, so callers can omit them. The new key
            // comes from newid() and is returned as GRequestKalaMasterID. Only the creation audit
            // pair is written here; the update procedure sets the last-updated pair.
            sql = @"ALTER PROCEDURE [dbo].[usp_RequestKalaMasterInsert]
(
	@RequestNo nvarchar(10),
	@RequestDate nvarchar(10),
	@RequestTime nvarchar(5),
	@GInvID uniqueidentifier,
	@GCbID uniqueidentifier,
	@AtfNumber nvarchar(50),
	@RequestKindCode tinyint,
	@RequestStatus tinyint,
	@ReqDesc nvarchar(500),
    @GCreatedBy uniqueidentifier,
    @CreatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GRequestKalaMasterID uniqueidentifier
SET @GRequestKalaMasterID = newid()
INSERT INTO [RequestKalaMaster]
(
	[GRequestKalaMasterID],
	[RequestNo],
	[RequestDate],
	[RequestTime],
	[GInvID],
	[GCbID],
	[AtfNumber],
	[RequestKindCode],
	[RequestStatus],
	[ReqDesc],
	[GCreatedBy],
	[CreatedDate],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GRequestKalaMasterID,
	@RequestNo,
	@RequestDate,
	@RequestTime,
	@GInvID,
	@GCbID,
	@AtfNumber,
	@RequestKindCode,
	@RequestStatus,
	@ReqDesc,
    @GCreatedBy,
    @CreatedDate,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GRequestKalaMasterID AS GRequestKalaMasterID ";
            ExecuteCommand(sql);
            sql = @"CREATE PROCEDURE [dbo].[usp_RequestKalaMasterUpdate]
AS
SELECT TOP 1 1 AS ID FROM [RequestKalaMaster]";
            ExecuteCommand(sql);

            // The four optional parameters also default to NULL here, but they are always
            // assigned. An update call that omits MasrafUnitId therefore clears a stored value
            // instead of keeping it.
            sql = @"ALTER PROCEDURE [dbo].[usp_RequestKalaMasterUpdate]
(
	@GRequestKalaMasterID uniqueidentifier,
	@RequestNo nvarchar(10),
	@RequestDate nvarchar(10),
	@RequestTime nvarchar(5),
	@GInvID uniqueidentifier,
	@GCbID uniqueidentifier,
	@AtfNumber nvarchar(50),
	@RequestKindCode tinyint,
	@RequestStatus tinyint,
	@ReqDesc nvarchar(500),
    @GLastUpdatedBy uniqueidentifier,
    @LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[RequestKalaMaster]
SET
	[RequestNo] = @RequestNo,
	[RequestDate] = @RequestDate,
	[RequestTime] = @RequestTime,
	[GInvID] = @GInvID,
	[GCbID] = @GCbID,
	[AtfNumber] = @AtfNumber,
	[RequestKindCode] = @RequestKindCode,
	[RequestStatus] = @RequestStatus,
	[ReqDesc] = @ReqDesc,
    [GLastUpdatedBy] = @GLastUpdatedBy,
    [LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GRequestKalaMasterID] = @GRequestKalaMasterID ";
            ExecuteCommand(sql);
        }
    }



}
