/*
 * Applies schema upgrades to a SQL Server database, passing each statement to ExecuteCommand as
 * its own call. Each method covers one area: link tables, purchase statements and their detail
 * lines, a customer–vendor table, and item-request masters. Most methods add uniqueidentifier
 * columns with a G prefix, then redefine the procedures and views to read and write those columns.
 * Within a method the steps must stay in order: a column is added before any procedure or view
 * that names it is altered, and a placeholder object is created before the ALTER that gives it its
 * real body. The methods share no state besides the ExecuteCommand call.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
   public partial class FixTables
   {
       /// <summary>
       /// Moves the link between request-detail lines and stock orders onto uniqueidentifier keys,
       /// then redefines the procedure that reads those links.
       /// </summary>
       private void RequestKalaToOrderStock()
       {
           // Both columns allow NULL, so the ADD succeeds on a table that already has rows; every
           // existing row gets NULL in them.
           var sql = @"ALTER TABLE dbo.RequestKalaToOrderStock ADD
	GOrderStockID uniqueidentifier NULL,
	GRequestKalaDetailID uniqueidentifier NULL";
           ExecuteCommand(sql);

           sql = @"UPDATE l SET l.GOrderStockID = o.GOrderStockID
FROM dbo.RequestKalaToOrderStock AS l INNER JOIN dbo.tblOrderStock AS o ON o.OrderStockID = l.OrderStockID
UPDATE l SET l.GRequestKalaDetailID = d.GRequestKalaDetailID
FROM dbo.RequestKalaToOrderStock AS l INNER JOIN dbo.RequestKalaDetail AS d ON d.RequestKalaDetailID = l.RequestKalaDetailID";
           ExecuteCommand(sql);

           // After this drop, only the G columns hold the links. The procedure below refers to no
           // dropped column.
           sql = @"ALTER TABLE dbo.RequestKalaToOrderStock
	DROP COLUMN OrderStockID, RequestKalaDetailID";
           ExecuteCommand(sql);

           // SQL Server checks the columns of existing tables when it compiles a procedure, so
           // this ALTER must run after the ADD above. The joins are all inner, so one call returns
           // one row per item line of each linked order. For example, a detail linked to one order
           // with three item lines returns three rows. Each of those rows repeats the detail's
           // RequestAmount next to that line's Quantityv1.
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
       /// Rewrites only the procedure that lists purchase requests linked to one request-detail
       /// line. No table changes happen here.
       /// </summary>
       private void RequestKalaToBuyRequest()
       {
           // Joining BuyRequest to BuyRequestDetail fans out the result: a linked purchase request
           // with four detail lines yields four rows. All four carry the same RequestAmount. The
           // inner joins to Structures and tblKala drop any row with no match in those tables.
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
       /// Creates the table that holds one starting request number per customer.
       /// </summary>
       private void CustVendor()
       {
           // The unique constraint on GCustomerID allows at most one row per customer, so a second
           // insert for the same customer is rejected. GCustVendorID has no default, so every
           // insert must supply it.
           string sql = @"CREATE TABLE [dbo].[CustVendor](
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
       /// Moves purchase statement detail lines onto uniqueidentifier keys, then redefines their
       /// delete, insert, select and update procedures to use only the G columns.
       /// </summary>
       private void BuyStatementDetail()
       {
           var sql =
               @"ALTER TABLE BuyStatementDetail ADD GBuyStatementId uniqueidentifier NULL";
           ExecuteCommand(sql);

           sql =
               @"ALTER TABLE BuyStatementDetail ADD GKalaID uniqueidentifier NULL";
           ExecuteCommand(sql);

           // The insert procedure below fills only the G columns, so the old BuyStatementId and
           // KalaID columns must accept NULL for its INSERT to succeed.
           sql =
               @"ALTER TABLE BuyStatementDetail ALTER COLUMN BuyStatementId INT NULL";
           ExecuteCommand(sql);

           sql =
               @"ALTER TABLE BuyStatementDetail ALTER COLUMN KalaID INT NULL";
           ExecuteCommand(sql);



           // Deletes a single detail line, matched by its G key.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailDelete] (
	@GBuyStatementDetailId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyStatementDetail]
WHERE
	[GBuyStatementDetailId] = @GBuyStatementDetailId";
           ExecuteCommand(sql);


           // Removes every detail line that belongs to one statement, matched by the statement's G
           // key.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailDeleteByBuyStatementId] (
	@GBuyStatementId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[BuyStatementDetail]
WHERE
	[GBuyStatementId] = @GBuyStatementId";
           ExecuteCommand(sql);


           // The key is made on the server with newid() and returned as a one-row, one-column
           // result set, so the caller reads it from the result rather than from an output
           // parameter. Amounts and price are decimal(18, 0), so they hold whole numbers only.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailInsert] (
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

           // The inner joins to tblKala on GKalaId and to PriceType on PriceKindCode mean a line
           // whose item or price kind has no match is not returned. The result carries both the G
           // key and the older BuyStatementDetailId.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailSelect] (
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

           // Returns the same columns as the single-row select with no filter, so it is subject to
           // the same inner-join omissions.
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


           // Lists the lines of one statement, with the same columns and joins as the other two
           // selects.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailSelectByBuyStatementId] (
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

           // Every column except the key is overwritten, so callers must send the full row, not
           // just the changed values. Changing GBuyStatementId moves the line to another
           // statement.
           sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementDetailUpdate] (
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
	    /// Adds a description to purchase statement headers and redefines their procedures to read
	    /// and write it.
	    /// </summary>
	    private void BuyStatement()
	    {
		// Deletes only the header row named by its G key. Detail lines have their own
		// delete-by-statement procedure.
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

		// The new column must exist before the insert, select and update procedures that name it
		// are altered.
		sql = @"ALTER TABLE dbo.BuyStatement ADD BuyStatementDesc nvarchar(200) NULL";
		ExecuteCommand(sql);

		// As with detail lines, the new key comes from newid() and is returned as a one-row result
		// set.
		sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementInsert]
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

		// Inner joins to StatementType and PriceType mean a statement whose type code or price
		// code has no match returns no row.
		sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementSelect]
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

		sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementSelectAll] AS
SET NOCOUNT ON
SELECT dbo.BuyStatement.GBuyStatementId,dbo.BuyStatement.BuyStatementId, dbo.BuyStatement.StatementNumber, dbo.BuyStatement.StartDate, dbo.BuyStatement.StatementTypeCode,
       dbo.BuyStatement.PriceTypeCode, dbo.StatementType.StatementTypeName, dbo.PriceType.PriceTypeName, BuyStatementDesc
FROM   dbo.BuyStatement INNER JOIN
       dbo.StatementType ON dbo.BuyStatement.StatementTypeCode = dbo.StatementType.StatementTypeCode INNER JOIN
       dbo.PriceType ON dbo.BuyStatement.PriceTypeCode = dbo.PriceType.PriceTypeCode";
		ExecuteCommand(sql);

		// The key itself is never changed, and all other columns, including the description, are
		// overwritten on every call.
		sql = @"ALTER PROCEDURE [dbo].[usp_BuyStatementUpdate]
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
      /// Reshapes the item-request master table, adds two status codes, and then builds the view
      /// and the insert and update procedures over the new columns.
      /// </summary>
      private void RequestKala()
       {
           // Added without NOT NULL, so existing rows get NULL for this column and for GCbID
           // below.
           var sql = @"ALTER TABLE [RequestKalaMaster] Add GInvID uniqueidentifier";
           ExecuteCommand(sql);

           sql = @"ALTER TABLE [RequestKalaMaster] Add GCbID uniqueidentifier";
           ExecuteCommand(sql);

           // Once these columns are dropped, rkm.* in the view below no longer returns them.
           sql = @"ALTER TABLE [RequestKalaMaster] Drop Column ReqStructureID ";
           ExecuteCommand(sql);

           sql = @"ALTER TABLE [RequestKalaMaster] Drop Column GReqStructureID ";
           ExecuteCommand(sql);

           // Time is kept as text of up to five characters, for example 14:30.
           sql = @"ALTER TABLE dbo.RequestKalaMaster ADD RequestTime nvarchar(5) NULL";
           ExecuteCommand(sql);

           // Each IF NOT EXISTS guard skips a code that is already present, so rerunning this step
           // adds no duplicate status rows.
           sql = @"IF NOT EXISTS (SELECT TOP 1 1 FROM RequestKalaStatus WHERE RequestKalaStatusCode = 3)
	INSERT INTO RequestKalaStatus (RequestKalaStatusCode, RequestKalaStatusName) VALUES (3, N'تخصیص تائید')
IF NOT EXISTS (SELECT TOP 1 1 FROM RequestKalaStatus WHERE RequestKalaStatusCode = 4)
	INSERT INTO RequestKalaStatus (RequestKalaStatusCode, RequestKalaStatusName) VALUES (4, N'بهره برداری')";
           ExecuteCommand(sql);


           // These are audit columns, each holding a user key and a date kept as text of up to ten
           // characters. The insert procedure fills only the created pair, and the update
           // procedure fills only the last-updated pair.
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


           // All four links allow NULL, and the procedures below default them to NULL.
           sql = @"ALTER TABLE dbo.RequestKalaMaster ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
           ExecuteCommand(sql);


           // CREATE VIEW must be the only statement in its batch, so this placeholder runs as its
           // own command. Its job is to give the ALTER below an existing view to change.
           sql = @"CREATE VIEW [dbo].[View_RequestKalaMaster]
AS
SELECT *
FROM   dbo.RequestKalaMaster";
           ExecuteCommand(sql);

           // Every join is LEFT OUTER, so a master row appears even when its stock location, user,
           // sale request or project link is NULL or unmatched. TUA_User is joined four times
           // under separate aliases, one for each audit column. SQL Server fixes the column list
           // of a SELECT * view when the view is created or altered, so columns added to
           // RequestKalaMaster later appear here only after the view is altered or refreshed.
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

           // A placeholder body that exists only so the ALTER below has a procedure to change.
           sql = @"CREATE PROCEDURE [dbo].[usp_RequestKalaMasterInsert]
AS
SELECT TOP 1 1 AS ID FROM [RequestKalaMaster]";
           ExecuteCommand(sql);

           // The last four parameters default to NULL, so callers may omit them. The last-updated,
           // OK and approved columns are not written, so they stay NULL on a new row. The new key
           // is returned as a one-row result set.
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

           // Another placeholder, created so the next ALTER has a target.
           sql = @"CREATE PROCEDURE [dbo].[usp_RequestKalaMasterUpdate]
AS
SELECT TOP 1 1 AS ID FROM [RequestKalaMaster]";
           ExecuteCommand(sql);

           // The optional links are always assigned, so a caller that omits them writes NULL over
           // any stored value. GCreatedBy and CreatedDate are left untouched.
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
