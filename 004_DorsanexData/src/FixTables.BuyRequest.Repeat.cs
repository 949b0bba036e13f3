/*
 * Brings the BuyRequest and BuyRequestDetail tables, with their stored procedures and one view, to
 * a new column layout by sending a fixed sequence of DDL and DML strings through ExecuteCommand.
 * Each private method works on one table. Column drops and adds come first, then data renumbering
 * and indexing, then procedure and view bodies that select the new columns. Apart from the two
 * drop statements, the value ExecuteCommand returns is not inspected. The lookup procedure in
 * BuyRequestDetail reads View_BuyRequest, which BuyRequest defines, so that view has to exist
 * before that ALTER runs.
 */
using System.Data.SqlClient;
using Core.Core.Repostitory;
using Core.DBUtility;
using DORSANEX.Core.Security;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes dbo.BuyRequest, then rewrites every procedure and the view that read it so they
        /// return the cancellation, linking and audit columns added here. Order matters: columns
        /// must exist before the renumbering and index refer to them. SQL Server also rejects a
        /// procedure body that names a missing column of an existing table.
        /// </summary>
        private void BuyRequest()
        {
            // The drop acts as a gate for the first batch of new columns. The RequestDate and
            // audit columns below are sent only when ExecuteCommand returns true for this drop.
            string Sql = "ALTER TABLE dbo.BuyRequest DROP COLUMN RequestDate, StructureId, IssuanceTypeCode, GStructureId";
            if (ExecuteCommand(Sql))
            {
                // RequestDate returns as nvarchar(10) text, while MiladiRequestDate is a separate
                // datetime column. The insert and update procedures write each one from its own
                // parameter.
                Sql = @"ALTER TABLE dbo.BuyRequest ADD
	MiladiRequestDate datetime NULL,
	RequestDate nvarchar(10) NULL,
	GSubDetailId uniqueidentifier NULL,
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
                ExecuteCommand(Sql);
            }
            // These linking columns, and the GKargozarId and GPreFactorMasterId adds that follow,
            // sit outside the gate, so they are sent whatever the drop returned. Each is nullable,
            // so existing rows get NULL.
            Sql = @"ALTER TABLE dbo.BuyRequest ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE dbo.BuyRequest ADD GKargozarId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE dbo.BuyRequest ADD GPreFactorMasterId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            // Renumbering happens only when some RequestNumber is shared by two or more rows, but
            // then every row is renumbered, not just the duplicates. ROW_NUMBER orders rows by
            // RegisterDate, then BuyRequestNo, then BuyRequestID. The result is padded by taking
            // the right six characters of '000000' plus the number: row 7 gives '0000007', whose
            // right six are '000007'. The join on GBuyRequestID ties each row to its own position.
            Sql =
                @"IF EXISTS (SELECT TOP 1 1 FROM [dbo].[BuyRequest] GROUP BY RequestNumber HAVING COUNT(*) > 1)
BEGIN
	UPDATE BuyRequest SET RequestNumber = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)
	FROM BuyRequest INNER JOIN (
		SELECT GBuyRequestID, ROW_NUMBER() OVER (ORDER BY RegisterDate, BuyRequestNo, BuyRequestID) AS NID
		FROM BuyRequest) AS PPT ON BuyRequest.GBuyRequestID = PPT.GBuyRequestID
END";
            ExecuteCommand(Sql);
            // The unique index must follow the renumbering, because SQL Server refuses to build it
            // while duplicate values remain. Once it exists, with IGNORE_DUP_KEY off, any insert
            // or update that repeats a number fails.
            Sql = @"CREATE UNIQUE NONCLUSTERED INDEX IX_RequestNumber ON dbo.BuyRequest
	(
	RequestNumber
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(Sql);
            // Because the column is NOT NULL with a default of 1, adding it fills every existing
            // row with 1. The insert procedure also defaults its parameter to 1. The lookup
            // procedure in BuyRequestDetail returns lines only from headers whose code is 2.
            Sql = @"ALTER TABLE dbo.BuyRequest ADD
	BuyRequestStatusCode int NOT NULL CONSTRAINT DF_BuyRequest_BuyRequestStatusCode DEFAULT 1,
	CancelBy uniqueidentifier NULL,
	CancelDate nvarchar(10) NULL";
            ExecuteCommand(Sql);

            // The key is generated with NEWID inside the procedure and returned as a one-row
            // result set named GBuyRequestId, so callers read the new id from that row instead of
            // supplying it. The linking parameters and BuyRequestStatusCode have defaults and may
            // be omitted. CancelBy and CancelDate are not written here and stay NULL.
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
            // Every join is LEFT OUTER, so a request is still returned when a user, sub-detail,
            // sale request, project, MasrafUnit or pre-factor reference is NULL or unmatched; the
            // matching name and code columns then come back NULL. The same select list is repeated
            // in the by-pre-factor and select-all procedures and in View_BuyRequest.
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
            // The CREATE with a minimal body ensures the procedure exists, so the ALTER right
            // after it can set the real body. Where the procedure already exists, only the ALTER
            // has effect.
            Sql = @"CREATE PROCEDURE [dbo].[usp_BuyRequestSelectByPreFactor]
(
	@GPreFactorMasterId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  dbo.BuyRequest";
            ExecuteCommand(Sql);
            // Returns the same shape as usp_BuyRequestSelect, filtered on GPreFactorMasterId, so
            // it can return any number of rows, including none. A NULL argument matches nothing,
            // because equality with NULL never holds.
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
            // Returns only requests whose creator is listed in TUA_ChildUser under the given
            // parent with CanView = 1. A request with a NULL GCreatedBy never matches the IN list.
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
            // Every listed column is overwritten, so an optional parameter the caller leaves out
            // sets its column to NULL rather than keeping the stored value. A RequestNumber
            // already held by another row is rejected by the unique index. Status and cancel
            // columns are not in the SET list and keep their values.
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
            // The same create-then-alter pattern applies to the view. The one-column body only
            // makes the object exist, and the ALTER VIEW that follows replaces it.
            Sql = "Create View [View_BuyRequest] AS Select 1 AS Id";
            ExecuteCommand(Sql);
            // SQL Server expands br.* when the view is altered, so columns added to BuyRequest
            // later do not appear here until the view is altered again. The lookup procedure reads
            // RequestNumber, SubDetailCode and BuyRequestStatusCode through this view.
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
        /// Reshapes dbo.BuyRequestDetail with the same gate-then-add pattern, then rewrites its
        /// insert and select procedures. Each line links to its header through GBuyRequestId, which
        /// every select here joins on.
        /// </summary>
        private void BuyRequestDetail()
        {
            // The secondary-unit, request-link and remaining-quantity columns are added only when
            // ExecuteCommand returns true for this drop.
            string Sql = "ALTER TABLE dbo.BuyRequestDetail DROP COLUMN BuyRequestId, KalaId";
            if (ExecuteCommand(Sql))
            {
                Sql = @"ALTER TABLE dbo.BuyRequestDetail ADD
	GSecUnitID uniqueidentifier NULL,
	SecUnitAmount decimal(18, 4) NULL,
	GRequestKalaDetailID uniqueidentifier NULL,
	InvAmount decimal(18, 4) NULL,
	RequestKalaRemain decimal(18, 4) NULL";
                ExecuteCommand(Sql);
            }
            // These adds run whatever the gate returned. InvAmount also appears in the gated
            // batch, so its separate add below covers a table where that batch was not sent.
            Sql = @"ALTER TABLE BuyRequestDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
	CenterProjectId2 uniqueidentifier NULL,
	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE BuyRequestDetail ADD KalaDescript Nvarchar(500) NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE BuyRequestDetail ADD InvAmount decimal(18, 4) NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE BuyRequestDetail ADD StAmount decimal(18, 4) NULL";
            ExecuteCommand(Sql);
            Sql = "ALTER TABLE BuyRequestDetail ADD StName Nvarchar(500) NULL";
            ExecuteCommand(Sql);
            // Line status defaults to 1 for existing and new rows, like the header. The lookup
            // procedure excludes lines whose BuyRequestDetailStatusCode is 4.
            Sql = @"ALTER TABLE dbo.BuyRequestDetail ADD
	BuyRequestDetailStatusCode int NOT NULL CONSTRAINT DF_BuyRequestDetail_BuyRequestDetailStatusCode DEFAULT 1,
	CancelBy uniqueidentifier NULL,
	CancelDate nvarchar(10) NULL";
            ExecuteCommand(Sql);
            // As in the header insert, the line key comes from NEWID and is returned as a one-row
            // result named GBuyRequestDetailId. StAmount defaults to 0, and the linking and text
            // fields default to NULL. The status and cancel columns are left at their table
            // defaults.
            Sql = @"ALTER PROCEDURE [dbo].[usp_BuyRequestDetailInsert]
(
	@GBuyRequestId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(18, 0),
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
            // Returns all lines of one request with item, unit, upstream request and project
            // details. OUTER APPLY takes the UnitPrice of one PreFactorDetail row that matches
            // both the header's pre-factor and the line's item. When there is no pre-factor or no
            // matching row, ISNULL reports 0.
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
            // Keeps only lines with quantity still to buy: Quantityv1 from BuyFactureItem is
            // summed per line and subtracted from Amount. For Amount 10 with purchases of 4 and 3,
            // 10 − 7 = 3 keeps the line. Purchases totalling 10 give 0 and drop it. A line with no
            // purchase rows counts as nothing bought.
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
            // The ALTER that follows defines this procedure with no parameters, so callers invoke
            // it without arguments and get lines across all requests.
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
            // Received stock is first summed per request and item into #Resid, skipping receipts
            // whose GBuyRequestId is NULL. Each line's RemainAmount is Amount minus the amount
            // received for its request and item: Amount 20 with receipts of 5 and 8 gives 7. Only
            // headers at status 2, lines not at status 4, and positive remainders are returned.
            // PreFactorUnitPrice is the constant 0 here.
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
