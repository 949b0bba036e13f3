/*
 * Brings the BuyRequest and BuyRequestDetail tables of an existing SQL Server database to a new
 * column layout, then redefines the stored procedures and the view that read and write them. Each
 * of the two methods sends a fixed series of T-SQL batches through ExecuteCommand, one batch per
 * call. Only one result per method is checked: whether a column drop went through, which decides
 * if its replacement columns are added. The other results are ignored, so the sequence never
 * branches on them. Procedures and the view are written as a throwaway CREATE followed by the real
 * ALTER, so the final definition is in place whether or not the object already existed.
 */
using System.Data.SqlClient;
using DORSANEX;
using Dorsanex.Data;

namespace Dorsanex.Data
{
	public partial class FixTables
    {
        /// <summary>
        /// Reshapes dbo.BuyRequest and redefines its insert, select and update procedures and
        /// View_BuyRequest. Later batches refer to columns that the earlier ADD batches create, so
        /// the order of the batches matters.
        /// </summary>
        private void BuyRequest()
        {
            // The old RequestDate is dropped here along with three other columns because the next
            // batch adds a new RequestDate of type nvarchar(10). Adding it while the old column
            // still stands would clash on the name.
            string Sql =
                "ALTER TABLE dbo.BuyRequest DROP COLUMN RequestDate, StructureId, IssuanceTypeCode, GStructureId";
            // The replacement and audit columns are added only when ExecuteCommand returns true
            // for the drop. On a database where the drop is not reported as done, this block
            // leaves the table as it is.
            if (this.ExecuteCommand(Sql))
            {
                Sql =
                    @"ALTER TABLE dbo.BuyRequest ADD
	MiladiRequestDate datetime NULL,
	RequestDate nvarchar(10) NULL,
	GSubDetailId uniqueidentifier NULL,
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
                ExecuteCommand(Sql);
            }
            // This and the following single-column ADD batches run whatever the drop reported.
            // Every new column is NULL-able, so existing rows take NULL and no default constraint
            // is needed.
            Sql = @"ALTER TABLE dbo.BuyRequest ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE dbo.BuyRequest ADD GKargozarId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE dbo.BuyRequest ADD GPreFactorMasterId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            // Renumbers every row, not just the duplicates, but only when at least one
            // RequestNumber value occurs more than once. ROW_NUMBER orders rows by RegisterDate,
            // then BuyRequestNo, then BuyRequestID. The number is left-padded with zeros and cut
            // to its last six characters, so row 7 becomes '0000007' and then '000007'. Rows are
            // matched back to the table through GBuyRequestID.
            Sql = @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[BuyRequest] GROUP BY RequestNumber HAVING COUNT(*) > 1)
BEGIN
	UPDATE BuyRequest SET RequestNumber = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM BuyRequest INNER JOIN (
		SELECT GBuyRequestID, ROW_NUMBER() OVER (ORDER BY RegisterDate, BuyRequestNo, BuyRequestID) AS NID
		FROM BuyRequest) AS PPT ON BuyRequest.GBuyRequestID = PPT.GBuyRequestID
END";
            ExecuteCommand(Sql);
            // Must run after the renumbering above, because a unique index cannot be built while
            // RequestNumber holds duplicates. With IGNORE_DUP_KEY OFF, any later insert or update
            // that repeats a number fails with an error.
            Sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_RequestNumber ON dbo.BuyRequest
	(
	RequestNumber
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Sql);
            // The status column is NOT NULL, which an ADD on a table that already has rows allows
            // only because of the DEFAULT 1 constraint. Existing rows receive 1, which matches the
            // default of @BuyRequestStatusCode in the insert procedure.
            Sql = @"ALTER TABLE dbo.BuyRequest ADD
	BuyRequestStatusCode int NOT NULL CONSTRAINT DF_BuyRequest_BuyRequestStatusCode DEFAULT 1,
	CancelBy uniqueidentifier NULL,
	CancelDate nvarchar(10) NULL";
            ExecuteCommand(Sql);
            // Generates the new key with newid() inside the procedure and returns it as a one-row
            // result named GBuyRequestId, so callers read the key from the result set instead of
            // passing it in. The trailing parameters default to NULL, and status defaults to 1, so
            // callers can omit them. CancelBy, CancelDate and the last-updated columns are not set
            // here and stay NULL.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestInsert]
(
	@RequestNumber nvarchar(10),
	@RequestDate  nvarchar(10),
	@GSubDetailId uniqueidentifier,
	@GKargozarId uniqueidentifier,
	@Description nvarchar(250),
	@Atf nvarchar(10),
	@MiladiRequestDate datetime,
	@GCreatedBy uniqueidentifier,
	@CreatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GPreFactorMasterId uniqueidentifier = NULL,
    @BuyRequestStatusCode int = 1
)
AS
SET NOCOUNT ON
DECLARE @GBuyRequestId uniqueidentifier
SET @GBuyRequestId =newid()
INSERT INTO [BuyRequest] (
	[GBuyRequestId],
	[RequestNumber],
	[RequestDate],
	[Description],
	[Atf],
	[MiladiRequestDate],
	[GSubDetailId],
	[GKargozarId],
	[GPreFactorMasterId],
	[GCreatedBy],
	[CreatedDate],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [BuyRequestStatusCode]
) VALUES (
	@GBuyRequestId,
	@RequestNumber,
	@RequestDate,
	@Description,
	@Atf,
	@MiladiRequestDate,
	@GSubDetailId,
	@GKargozarId,
	@GPreFactorMasterId,
	@GCreatedBy,
	@CreatedDate,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
	@BuyRequestStatusCode
)
SELECT @GBuyRequestId AS GBuyRequestId";
            ExecuteCommand(Sql);
            // Returns one request by key, with display names joined in. Every join is LEFT OUTER,
            // so a request whose reference columns are NULL or unmatched still comes back, with
            // NULL in the matching name columns. The aliases cr, lu and cb are three joins to
            // TUA_User, for the creator, the last updater and the canceller.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestSelect]
(
	@GBuyRequestId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT br.*, sdt.SubDetailCode, sdt.SubDetailName, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName, kgz.SubDetailName AS KargozarName,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, VP.PreFactorNo, VP.CustName AS PreFactorCustName, cb.uName AS CancelByName
FROM  dbo.BuyRequest AS br LEFT OUTER JOIN
    dbo.TUA_User AS lu ON br.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdt ON br.GSubDetailId = sdt.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS kgz ON br.GKargozarId = kgz.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS cr ON br.GCreatedBy = cr.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON br.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON br.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON br.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON br.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS VP ON br.GPreFactorMasterId = VP.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy
WHERE [GBuyRequestId] = @GBuyRequestId";
            ExecuteCommand(Sql);
            // A minimal body whose only purpose is to make the procedure exist, so that the ALTER
            // that follows has something to change.
            Sql = @"CREATE PROCEDURE [dbo].[usp_BuyRequestSelectByPreFactor]
(
	@GPreFactorMasterId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.BuyRequest";
            ExecuteCommand(Sql);
            // Uses the same column list and joins as usp_BuyRequestSelect but filters by
            // pre-factor instead of by request key, so it can return zero, one or many requests.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestSelectByPreFactor]
(
	@GPreFactorMasterId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT br.*, sdt.SubDetailCode, sdt.SubDetailName, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName, kgz.SubDetailName AS KargozarName,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, VP.PreFactorNo, VP.CustName AS PreFactorCustName, cb.uName AS CancelByName
FROM  dbo.BuyRequest AS br LEFT OUTER JOIN
    dbo.TUA_User AS lu ON br.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdt ON br.GSubDetailId = sdt.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS kgz ON br.GKargozarId = kgz.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS cr ON br.GCreatedBy = cr.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON br.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON br.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON br.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON br.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS VP ON br.GPreFactorMasterId = VP.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy
WHERE br.[GPreFactorMasterId] = @GPreFactorMasterId";
            ExecuteCommand(Sql);
            // Lists requests whose creator appears in TUA_ChildUser under the given parent with
            // CanView = 1. A request with a NULL GCreatedBy never matches the IN list.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestSelectAll]
(
    @ParentGuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT br.*, sdt.SubDetailCode, sdt.SubDetailName, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName, kgz.SubDetailName AS KargozarName,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, VP.PreFactorNo, VP.CustName AS PreFactorCustName, cb.uName AS CancelByName
FROM  dbo.BuyRequest AS br LEFT OUTER JOIN
    dbo.TUA_User AS lu ON br.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS sdt ON br.GSubDetailId = sdt.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS kgz ON br.GKargozarId = kgz.GSubDetailID LEFT OUTER JOIN
    dbo.TUA_User AS cr ON br.GCreatedBy = cr.GuCode LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON br.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON br.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON br.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON br.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.View_PreFactorMaster AS VP ON br.GPreFactorMasterId = VP.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy
WHERE br.GCreatedBy IN (SELECT GuCode FROM dbo.TUA_ChildUser WHERE ParentGuCode = @ParentGuCode AND CanView = 1)";
            ExecuteCommand(Sql);
            // Overwrites every listed column, so an omitted optional parameter sets its column to
            // NULL instead of keeping the old value. GCreatedBy, CreatedDate,
            // BuyRequestStatusCode, CancelBy and CancelDate are not in the SET list, so this
            // procedure never changes status or cancellation.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestUpdate]
(
	@GBuyRequestId uniqueidentifier,
	@RequestNumber nvarchar(10),
	@RequestDate  nvarchar(10),
	@GSubDetailId uniqueidentifier,
	@GKargozarId uniqueidentifier,
	@Description nvarchar(250),
	@Atf nvarchar(10),
	@MiladiRequestDate datetime,
	@GLastUpdatedBy uniqueidentifier,
	@LastUpdatedDate nvarchar(10),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GPreFactorMasterId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[BuyRequest]
SET
	[RequestNumber] = @RequestNumber,
	[RequestDate] = @RequestDate,
	[GSubDetailId] = @GSubDetailId,
	[GKargozarId] = @GKargozarId,
	[Description] = @Description,
	[Atf] = @Atf,
	[MiladiRequestDate] = @MiladiRequestDate,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [GPreFactorMasterId] = @GPreFactorMasterId
WHERE
	[GBuyRequestId] = @GBuyRequestId";
            ExecuteCommand(Sql);
            // Creates a placeholder view so that the ALTER VIEW below always has a target.
            // usp_BuyRequestDetailSelectForLookup reads from this view.
            Sql = @"Create View [View_BuyRequest] AS Select 1 AS Id";
            ExecuteCommand(Sql);
            // SQL Server expands br.* in a view to the table's columns at the moment the view is
            // defined. This ALTER therefore runs after all the ADD batches above, so the new
            // columns are included. The lookup procedure depends on this view's
            // BuyRequestStatusCode, SubDetailCode and SubDetailName columns.
            Sql = @"ALTER VIEW [dbo].[View_BuyRequest]
AS
SELECT br.* , sdt.SubDetailCode, sdt.SubDetailName, cr.uName AS CreatedByName, lu.uName AS LastUpdatedByName,
	kgz.SubDetailName AS KargozarName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
	Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, VP.PreFactorNo, VP.CustName AS PreFactorCustName, cb.uName AS CancelByName
FROM dbo.BuyRequest AS br LEFT OUTER JOIN
	dbo.TUA_User AS lu ON br.GLastUpdatedBy = lu.GuCode LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS sdt ON br.GSubDetailId = sdt.GSubDetailID LEFT OUTER JOIN
	dbo.tblSubDetailGroup AS kgz ON br.GKargozarId = kgz.GSubDetailID LEFT OUTER JOIN
	dbo.TUA_User AS cr ON br.GCreatedBy = cr.GuCode LEFT OUTER JOIN
	dbo.View_SaleRequestMaster AS Sr ON br.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp1 ON br.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp2 ON br.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
	dbo.MasrafUnit AS Mu ON br.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
	dbo.View_PreFactorMaster AS VP ON br.GPreFactorMasterId = VP.GPreFactorMasterID LEFT OUTER JOIN
    dbo.TUA_User AS cb ON cb.GuCode = br.CancelBy ";
            ExecuteCommand(Sql);
        }
        /// <summary>
        /// Reshapes dbo.BuyRequestDetail and redefines its insert, per-request select and lookup
        /// procedures. It follows the same order as BuyRequest: drop, conditional add,
        /// unconditional adds, then procedures.
        /// </summary>
        private void BuyRequestDetail()
        {
            string Sql =
                "ALTER TABLE dbo.BuyRequestDetail DROP COLUMN BuyRequestId, KalaId";
            // The five replacement columns are added only when the drop of BuyRequestId and KalaId
            // is reported as done.
            if (this.ExecuteCommand(Sql))
            {
                Sql =
                    @"ALTER TABLE dbo.BuyRequestDetail ADD
	GSecUnitID uniqueidentifier NULL,
	SecUnitAmount decimal(18, 4) NULL,
	GRequestKalaDetailID uniqueidentifier NULL,
	InvAmount decimal(18, 4) NULL,
	RequestKalaRemain decimal(18, 4) NULL";
                ExecuteCommand(Sql);
            }
            // Runs on every database, whatever the drop reported.
            Sql = @"ALTER TABLE BuyRequestDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE BuyRequestDetail ADD KalaDescript Nvarchar(500) NULL";
            ExecuteCommand(Sql);
            // Repeats the InvAmount column from the conditional block above, so a database where
            // that block was skipped still gets the column. Where the column already exists, SQL
            // Server rejects a second column of the same name, and the result here is ignored.
            Sql = @"ALTER TABLE BuyRequestDetail ADD InvAmount decimal(18, 4) NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE BuyRequestDetail ADD StAmount decimal(18, 4) NULL";
            ExecuteCommand(Sql);
            Sql = @"ALTER TABLE BuyRequestDetail ADD StName Nvarchar(500) NULL";
            ExecuteCommand(Sql);
            // Uses the same NOT NULL plus DEFAULT 1 pattern as the request status, so existing
            // detail rows start at 1. The lookup procedure further down excludes details whose
            // status is 4.
            Sql = @"ALTER TABLE dbo.BuyRequestDetail ADD
	BuyRequestDetailStatusCode int NOT NULL CONSTRAINT DF_BuyRequestDetail_BuyRequestDetailStatusCode DEFAULT 1,
	CancelBy uniqueidentifier NULL,
	CancelDate nvarchar(10) NULL";
            ExecuteCommand(Sql);
            // Creates the detail key with NEWID() and returns it as a single-row result. @StAmount
            // defaults to 0 rather than NULL, and the optional grouping and text parameters
            // default to NULL. The status column is not in the insert list, so a new detail takes
            // its default of 1.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestDetailInsert]
(
	@GBuyRequestId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(18, 4),
	@GSecUnitID	uniqueidentifier,
	@SecUnitAmount decimal(18, 4),
	@GRequestKalaDetailID uniqueidentifier,
	@InvAmount decimal(18, 4),
	@StAmount decimal(18, 4) = 0,
	@RequestKalaRemain decimal(18, 4),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @KalaDescript Nvarchar(500) = NULL,
    @StName Nvarchar(500) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GBuyRequestDetailId uniqueidentifier
SET @GBuyRequestDetailId = NEWID()
INSERT INTO [BuyRequestDetail] (
	[GBuyRequestDetailId],
	[GBuyRequestId],
	[GKalaId],
	[Amount],
	[GSecUnitID],
	[SecUnitAmount],
	[GRequestKalaDetailID],
	[RequestKalaRemain],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [KalaDescript],
    [InvAmount],
    [StAmount],
    [StName]
) VALUES (
	@GBuyRequestDetailId,
	@GBuyRequestId,
	@GKalaId,
	@Amount,
	@GSecUnitID,
	@SecUnitAmount,
	@GRequestKalaDetailID,
	@RequestKalaRemain,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @KalaDescript,
    @InvAmount,
    @StAmount,
    @StName
)
SELECT @GBuyRequestDetailId AS GBuyRequestDetailId";
            ExecuteCommand(Sql);
            // Joins each detail of one request to its tblKala row, its secondary unit, its
            // RequestKala rows and the grouping lookups. The OUTER APPLY looks for a unit price in
            // PreFactorDetail for the same GKalaId under the header's pre-factor. When the header
            // has no pre-factor, or no row matches, ISNULL returns a price of 0. The INNER JOIN to
            // BuyRequest drops any detail whose header row is missing.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestDetailSelectByBuyRequestId]
(
	@GBuyRequestId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT brd.*, kl.KalaNo, kl.KalaName, kl.vahed1, FaniNo, su.SecUnitName, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, Sr.SaleRequestNo,
    Sr.CustName AS SaleReqCustName, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitCode, Mu.MasrafUnitName, ISNULL(PreFactorUnitPrice, 0) AS PreFactorUnitPrice,
	kl.KalaDesc, kl.KalaDesc2, kl.KalaDesc3, kl.KalaDesc4, cu.uName AS CancelByName
FROM dbo.BuyRequest AS br INNER JOIN dbo.BuyRequestDetail AS brd ON br.GBuyRequestId = brd.GBuyRequestId LEFT OUTER JOIN
    dbo.RequestKalaDetail AS rkd ON brd.GRequestKalaDetailID = rkd.GRequestKalaDetailID LEFT OUTER JOIN
    dbo.RequestKalaMaster AS rkm ON rkd.GRequestKalaMasterID = rkm.GRequestKalaMasterID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON brd.GSecUnitID = su.GSecUnitID LEFT OUTER JOIN
    dbo.tblKala AS kl ON brd.GKalaId = kl.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON brd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON brd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON brd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON brd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.TUA_User AS cu ON brd.CancelBy = cu.GuCode OUTER APPLY
	(SELECT TOP 1 UnitPrice AS PreFactorUnitPrice FROM dbo.PreFactorDetail
	 WHERE GPreFactorMasterId = br.GPreFactorMasterId AND GKalaId = brd.GKalaId) AS Pf
WHERE br.GBuyRequestId = @GBuyRequestId";
            ExecuteCommand(Sql);
            // Returns only detail lines whose Amount is not yet covered by BuyFactureItem
            // quantities. MMM sums Quantityv1 per detail key, and a line is kept when Amount minus
            // that sum is above zero. With Amount 10 and items of 4 and 6, the remainder is 0 and
            // the line is dropped. With a single item of 3, the line stays. With no items, ISNULL
            // counts 0, so any positive Amount stays.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestDetailSelectRemainKalaByBuyRequestId]
(
	@GBuyRequestId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT brd.*, kl.KalaNo, kl.KalaName, kl.vahed1, FaniNo, su.SecUnitName, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, Sr.SaleRequestNo,
    Sr.CustName AS SaleReqCustName, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,
	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitCode, Mu.MasrafUnitName, ISNULL(PreFactorUnitPrice, 0) AS PreFactorUnitPrice,
	kl.KalaDesc, kl.KalaDesc2, kl.KalaDesc3, kl.KalaDesc4, cu.uName AS CancelByName
FROM dbo.BuyRequest AS br INNER JOIN dbo.BuyRequestDetail AS brd ON br.GBuyRequestId = brd.GBuyRequestId LEFT OUTER JOIN
    dbo.RequestKalaDetail AS rkd ON brd.GRequestKalaDetailID = rkd.GRequestKalaDetailID LEFT OUTER JOIN
    dbo.RequestKalaMaster AS rkm ON rkd.GRequestKalaMasterID = rkm.GRequestKalaMasterID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON brd.GSecUnitID = su.GSecUnitID LEFT OUTER JOIN
    dbo.tblKala AS kl ON brd.GKalaId = kl.GKalaID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON brd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON brd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON brd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON brd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
    dbo.TUA_User AS cu ON brd.CancelBy = cu.GuCode LEFT OUTER JOIN
    (SELECT SUM(Quantityv1) AS SumBuy, GBuyRequestDetailId
     FROM   dbo.BuyFactureItem
     GROUP BY GBuyRequestDetailId) AS MMM ON MMM.GBuyRequestDetailId = Brd.GBuyRequestDetailId
WHERE
	br.GBuyRequestId = @GBuyRequestId
	AND
	Brd.Amount - ISNULL(MMM.SumBuy, 0) > 0";
            ExecuteCommand(Sql);
            // Placeholder so the ALTER below has a procedure to change. The ALTER replaces both
            // this body and its parameter list.
            Sql = @"CREATE PROCEDURE [dbo].[usp_BuyRequestDetailSelectForLookup]
(
	@GBuyRequestId uniqueidentifier
)
AS
SET NOCOUNT ON
BEGIN
	SELECT * FROM dbo.BuyRequest
END";
            ExecuteCommand(Sql);
            // Takes no parameters and lists open detail lines across all requests. It first totals
            // receipt quantities into #Resid for each request and GKalaID, keeping only receipts
            // that are tied to a request. It then returns lines whose header status is 2, whose
            // own status is not 4, and whose Amount exceeds the received total. RemainAmount
            // carries that difference: Amount 12 with receipts totalling 5 gives 7.
            // PreFactorUnitPrice is a constant 0 in this procedure.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestDetailSelectForLookup]
AS
SET NOCOUNT ON
BEGIN
	SELECT Rs.GBuyRequestId, Rsi.GKalaID, SUM(Rsi.Quantityv1) AS SumQty
	INTO #Resid
	FROM dbo.tblReceiptStock AS Rs INNER JOIN dbo.tblReceiptStockItem AS Rsi ON Rs.GReceiptStockID = Rsi.GReceiptStockID
	GROUP BY Rs.GBuyRequestId, Rsi.GKalaID
	HAVING Rs.GBuyRequestId IS NOT NULL
	SELECT brd.*, br.Atf, br.RequestNumber, br.RequestDate, br.GSubDetailId, br.SubDetailCode, br.SubDetailName, kl.KalaNo, kl.KalaName,
		kl.vahed1, FaniNo, su.SecUnitName, rkm.RequestNo, rkm.RequestDate, rkm.AtfNumber, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName,
		Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2,
		Mu.MasrafUnitCode, Mu.MasrafUnitName, 0 AS PreFactorUnitPrice, kl.KalaDesc, kl.KalaDesc2, kl.KalaDesc3, kl.KalaDesc4,
		Brd.Amount - ISNULL(#Resid.SumQty, 0) AS RemainAmount, cu.uName AS CancelByName
	FROM dbo.View_BuyRequest AS br INNER JOIN dbo.BuyRequestDetail AS brd ON br.GBuyRequestId = brd.GBuyRequestId LEFT OUTER JOIN
		dbo.RequestKalaDetail AS rkd ON brd.GRequestKalaDetailID = rkd.GRequestKalaDetailID LEFT OUTER JOIN
		dbo.RequestKalaMaster AS rkm ON rkd.GRequestKalaMasterID = rkm.GRequestKalaMasterID LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS su ON brd.GSecUnitID = su.GSecUnitID LEFT OUTER JOIN
		dbo.tblKala AS kl ON brd.GKalaId = kl.GKalaID LEFT OUTER JOIN
		dbo.View_SaleRequestMaster AS Sr ON brd.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp1 ON brd.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
		dbo.View_CenterProjects AS Vcp2 ON brd.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
		dbo.MasrafUnit AS Mu ON brd.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
		dbo.TUA_User AS cu ON brd.CancelBy = cu.GuCode LEFT OUTER JOIN
		#Resid ON #Resid.GBuyRequestId = Brd.GBuyRequestId AND #Resid.GKalaID = Brd.GKalaID
	WHERE br.BuyRequestStatusCode = 2 AND Brd.Amount - ISNULL(#Resid.SumQty, 0) > 0
		AND brd.BuyRequestDetailStatusCode <> 4
END";
            ExecuteCommand(Sql);
        }
    }
}
