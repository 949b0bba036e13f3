/*
 * Upgrades the TransferRequest header table and the TransferRequestItems line table to a newer
 * schema by sending a fixed run of T-SQL batches to SQL Server, one per ExecuteCommand call, in
 * the order they appear. Each method first adds nullable columns, then fixes or indexes data, and
 * only then redefines the views and stored procedures, because SQL Server checks the column names
 * of an existing table when it compiles a procedure or view. Apart from the ApproveAmount step, no
 * result is checked, so each later batch is attempted whatever earlier ones reported.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Upgrades the header table in this order: new reference columns, a renumbering pass when
        /// request numbers repeat, an index on the number, RegTime, and then the insert procedure,
        /// the view, and the select, select-all and update procedures. ExecuteCommand's result is
        /// ignored throughout.
        /// </summary>
        private void TransferRequest()
        {
            // Each ALTER TABLE runs as its own command, so a column that already exists fails only
            // its own statement and the other groups can still be added.
            string sql =
            "ALTER TABLE dbo.TransferRequest ADD\r\n" +
            "	GTafzilID uniqueidentifier NULL,\r\n" +
            "	GTafzilID5 uniqueidentifier NULL,\r\n" +
            "	GTafzilID6 uniqueidentifier NULL";
            // All three GTafzilID columns are in one statement, so if any one of them already
            // exists SQL Server rejects the statement and none of the three is added here. Because
            // they are nullable, existing rows need no value.
            ExecuteCommand(sql);

            // This second group is what the view joins to View_SaleRequestMaster,
            // View_CenterProjects (twice) and MasrafUnit. The insert and update procedures give
            // each of these columns a NULL-defaulted parameter.
            sql =
            "ALTER TABLE dbo.TransferRequest ADD\r\n" +
            "	GSaleRequestId uniqueidentifier NULL,\r\n" +
            "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
            "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
            "	MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            // The renumbering only runs when at least one financial year holds a repeated
            // TransferRequestNo, so a database without duplicates keeps its numbers.
            sql =
            "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[TransferRequest] GROUP BY FinancialYear, TransferRequestNo HAVING COUNT(*) > 1)\r\n" +
            "BEGIN\r\n" +
            "	UPDATE TransferRequest SET [TransferRequestNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
            "	FROM TransferRequest INNER JOIN (\r\n" +
            "		SELECT GTransferRequestID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY TransferRequestDate, TransferRequestNo, TransferRequestID) AS NID\r\n" +
            "		FROM TransferRequest) AS PPT ON TransferRequest.GTransferRequestID = PPT.GTransferRequestID\r\n" +
            "END";
            // When a repeat is found, every row in every financial year is renumbered, not only
            // the repeated rows. ROW_NUMBER restarts at 1 for each FinancialYear and orders by
            // TransferRequestDate, then the old number, then TransferRequestID to break ties. The
            // join on GTransferRequestID gives each row its own rank. The rank is then padded: 42
            // becomes '00000042', and RIGHT keeps '000042'.
            ExecuteCommand(sql);
            
            // This runs after the renumbering. The index is not UNIQUE, so any duplicates left
            // over would not stop it from being created.
            sql =
            "CREATE NONCLUSTERED INDEX IX_TransferRequestNo ON dbo.TransferRequest\r\n" +
            "	(\r\n" +
            "	TransferRequestNo,\r\n" +
            "	FinancialYear\r\n" +
            "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]"; ;
            // The key order is TransferRequestNo and then FinancialYear, so lookups by number
            // alone, or by number and year, can use it. If an index with this name already exists,
            // the CREATE fails and the existing index stays as it is.
            ExecuteCommand(sql);
            
            // RegTime must exist before usp_TransferRequestInsert is altered, because the
            // procedure names it as an insert column.
            sql =
            "ALTER TABLE TransferRequest ADD RegTime nvarchar(5) NULL";
            // The column is nullable, so existing rows keep a NULL RegTime. The update procedure
            // below never writes it, so only the insert sets it.
            ExecuteCommand(sql);
            
            // This comes after every ALTER TABLE above, because ALTER PROCEDURE checks the column
            // names of an existing table. It would fail if any of the new columns were missing.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestInsert]\r\n" +
            "(\r\n" +
            "    @TransferRequestNo nvarchar(10),\r\n" +
            "    @TransferRequestDate nvarchar(10),\r\n" +
            "    @Description nvarchar(500),\r\n" +
            "    @RegDate nvarchar(10),\r\n" +
            "    @RegTime nvarchar(5),\r\n" +
            "    @CreatedBy nvarchar(50),\r\n" +
            "    @CreatedDate nvarchar(10),\r\n" +
            "    @LastUpdatedBy nvarchar(50),\r\n" +
            "    @LastUpdatedDate nvarchar(10),\r\n" +
            "    @OkBy nvarchar(50),\r\n" +
            "    @OkDate nvarchar(10),\r\n" +
            "    @FinalStatusCode tinyint,\r\n" +
            "    @FinancialYear int,\r\n" +
            "    @AtfNo nvarchar(10),\r\n" +
            "    @GCompanyID uniqueidentifier,\r\n" +
            "    @GFromInvID uniqueidentifier,\r\n" +
            "    @GToInvID uniqueidentifier,\r\n" +
            "    @GSaleRequestId uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID5 uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID6 uniqueidentifier = NULL\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DECLARE @GTransferRequestID uniqueidentifier\r\n" +
            "SET @GTransferRequestID = NEWID()\r\n" +
            "INSERT INTO [TransferRequest] (\r\n" +
            "    [TransferRequestNo],\r\n" +
            "    [TransferRequestDate],\r\n" +
            "    [Description],\r\n" +
            "    [RegDate],\r\n" +
            "    [RegTime],\r\n" +
            "    [CreatedBy],\r\n" +
            "    [CreatedDate],\r\n" +
            "    [LastUpdatedBy],\r\n" +
            "    [LastUpdatedDate],\r\n" +
            "    [OkBy],\r\n" +
            "    [OkDate],\r\n" +
            "    [FinalStatusCode],\r\n" +
            "    [FinancialYear],\r\n" +
            "    [AtfNo],\r\n" +
            "    [GTransferRequestID],\r\n" +
            "    [GCompanyID],\r\n" +
            "    [GFromInvID],\r\n" +
            "    [GToInvID],\r\n" +
            "    [GSaleRequestId],\r\n" +
            "    [CenterProjectId1],\r\n" +
            "    [CenterProjectId2],\r\n" +
            "    [MasrafUnitId],\r\n" +
            "    [GTafzilID],\r\n" +
            "    [GTafzilID5],\r\n" +
            "    [GTafzilID6]\r\n" +
            ") VALUES (\r\n" +
            "    @TransferRequestNo,\r\n" +
            "    @TransferRequestDate,\r\n" +
            "    @Description,\r\n" +
            "    @RegDate,\r\n" +
            "    @RegTime,\r\n" +
            "    @CreatedBy,\r\n" +
            "    @CreatedDate,\r\n" +
            "    @LastUpdatedBy,\r\n" +
            "    @LastUpdatedDate,\r\n" +
            "    @OkBy,\r\n" +
            "    @OkDate,\r\n" +
            "    @FinalStatusCode,\r\n" +
            "    @FinancialYear,\r\n" +
            "    @AtfNo,\r\n" +
            "    @GTransferRequestID,\r\n" +
            "    @GCompanyID,\r\n" +
            "    @GFromInvID,\r\n" +
            "    @GToInvID,\r\n" +
            "    @GSaleRequestId,\r\n" +
            "    @CenterProjectId1,\r\n" +
            "    @CenterProjectId2,\r\n" +
            "    @MasrafUnitId,\r\n" +
            "    @GTafzilID,\r\n" +
            "    @GTafzilID5,\r\n" +
            "    @GTafzilID6\r\n" +
            ")\r\n" +
            "SELECT @GTransferRequestID AS GTransferRequestID";
            // The procedure makes the key itself with NEWID and returns it as a one-row result
            // column named GTransferRequestID, so a caller reads the new id from that result
            // instead of passing one. SET NOCOUNT ON keeps the INSERT's row-count message out of
            // the results. A caller may omit any NULL-defaulted parameter, and that column is then
            // stored as NULL.
            ExecuteCommand(sql);
            
            // This CREATE is there so the ALTER below has a view to change on a database that
            // lacks it. Where the view already exists, only the ALTER changes its definition.
            sql =
            "CREATE VIEW [dbo].[View_TransferRequest]\r\n" +
            "AS\r\n" +
            "SELECT * FROM dbo.TransferRequest";
            // On a database that already has View_TransferRequest, this CREATE fails and changes
            // nothing. The body it would create is replaced by the ALTER that follows in either
            // case.
            ExecuteCommand(sql);

            // Every lookup is a LEFT OUTER JOIN, so a request with NULL or unmatched references
            // still appears, with NULL codes and names.
            sql =
            "ALTER VIEW [dbo].[View_TransferRequest]\r\n" +
            "AS\r\n" +
            "SELECT  OSI.TransferRequestID, OSI.TransferRequestNo, OSI.TransferRequestDate, OSI.[Description], OSI.RegDate, OSI.RegTime,\r\n" +
            "	OSI.CreatedBy, OSI.CreatedDate, OSI.LastUpdatedBy, OSI.LastUpdatedDate, OSI.OkBy, OSI.OkDate, OSI.FinalStatusCode,\r\n" +
            "    OSI.FinancialYear, OSI.AtfNo, dbo.tblInv.InvCode AS FromInvCode, dbo.tblInv.InvName AS FromInvName,\r\n" +
            "    tblInv_1.InvCode AS ToInvCode, tblInv_1.InvName AS ToInvName, OSI.GTransferRequestID,\r\n" +
            "    OSI.GCompanyID, OSI.GFromInvID, OSI.GToInvID, OSI.GSaleRequestId, Sr.SaleRequestNo, Sr.CustName AS SaleRequestCustName,\r\n" +
            "	OSI.CenterProjectId1, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, OSI.CenterProjectId2,\r\n" +
            "	Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, OSI.MasrafUnitId, Mu.MasrafUnitCode, Mu.MasrafUnitName,\r\n" +
            "	sdg.SubDetailName as SubDetailName  ,\r\n" +
            "    sdg5.SubDetailName as SubDetailName5 ,\r\n" +
            "    sdg6.SubDetailName as SubDetailName6,\r\n" +
            "    sdg.SubDetailCode as  SubDetailCode  ,\r\n" +
            "    sdg5.SubDetailCode as SubDetailCode5 ,\r\n" +
            "    sdg6.SubDetailCode as SubDetailCode6,\r\n" +
            "    OSI.GTafzilID  ,\r\n" +
            "    OSI.GTafzilID5 ,\r\n" +
            "    OSI.GTafzilID6\r\n" +
            "FROM  dbo.TransferRequest AS OSI LEFT OUTER JOIN\r\n" +
            "    dbo.tblInv ON OSI.GFromInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
            "    dbo.tblInv AS tblInv_1 ON OSI.GToInvID = tblInv_1.GInvID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp1 ON OSI.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp2 ON OSI.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "    dbo.MasrafUnit AS Mu ON OSI.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "    dbo.View_SaleRequestMaster AS Sr ON OSI.GSaleRequestId = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            "	tblSubDetailGroup sdg on  sdg.GSubDetailID = OSI.GTafzilID LEFT OUTER JOIN\r\n" +
            "	tblSubDetailGroup sdg5 on sdg5.GSubDetailID = OSI.GTafzilID5 LEFT OUTER JOIN\r\n" +
            "	tblSubDetailGroup sdg6 on sdg6.GSubDetailID = OSI.GTafzilID6";
            // tblInv is joined twice. The unaliased copy supplies FromInvCode and FromInvName
            // through GFromInvID, and tblInv_1 supplies ToInvCode and ToInvName through GToInvID.
            // tblSubDetailGroup is joined three times, as sdg, sdg5 and sdg6, one for each
            // GTafzilID column, and its codes and names carry the matching suffix 5 or 6.
            ExecuteCommand(sql);
            
            // This selects from the view, so callers receive the joined code and name columns as
            // well as the table columns.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestSelect]\r\n" +
            "(\r\n" +
            "    @GTransferRequestID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT * FROM [dbo].[View_TransferRequest]\r\n" +
            "WHERE [GTransferRequestID] = @GTransferRequestID";
            // Returns an empty result when no request has that GTransferRequestID. Because it
            // selects *, a change to the view's column list changes what callers receive.
            ExecuteCommand(sql);
            
            // Only requests in the given financial year are returned.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestSelectAll]\r\n" +
            "(\r\n" +
            "    @FinancialYear int\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT  * FROM [dbo].[View_TransferRequest]\r\n" +
            "WHERE [FinancialYear] = @FinancialYear";
            // There is no ORDER BY, so the order of the returned requests is not fixed. A caller
            // that needs an order has to sort the rows itself.
            ExecuteCommand(sql);
            
            // RegDate and RegTime are not parameters here, so an update keeps the values written
            // at insert time.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestUpdate]\r\n" +
            "(\r\n" +
            "    @TransferRequestNo nvarchar(10),\r\n" +
            "    @TransferRequestDate nvarchar(10),\r\n" +
            "    @Description nvarchar(500),\r\n" +
            "    @CreatedBy nvarchar(50),\r\n" +
            "    @CreatedDate nvarchar(10),\r\n" +
            "    @LastUpdatedBy nvarchar(50),\r\n" +
            "    @LastUpdatedDate nvarchar(10),\r\n" +
            "    @OkBy nvarchar(50),\r\n" +
            "    @OkDate nvarchar(10),\r\n" +
            "    @FinalStatusCode tinyint,\r\n" +
            "    @FinancialYear int,\r\n" +
            "    @AtfNo nvarchar(10),\r\n" +
            "    @GTransferRequestID uniqueidentifier,\r\n" +
            "    @GCompanyID uniqueidentifier,\r\n" +
            "    @GFromInvID uniqueidentifier,\r\n" +
            "    @GToInvID uniqueidentifier,\r\n" +
            "    @GSaleRequestId uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID5 uniqueidentifier = NULL,\r\n" +
            "	@GTafzilID6 uniqueidentifier = NULL\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "UPDATE\r\n" +
            "    [TransferRequest]\r\n" +
            "SET\r\n" +
            "    [TransferRequestNo] = @TransferRequestNo,\r\n" +
            "    [TransferRequestDate] = @TransferRequestDate,\r\n" +
            "    [Description] = @Description,\r\n" +
            "    [CreatedBy] = @CreatedBy,\r\n" +
            "    [CreatedDate] = @CreatedDate,\r\n" +
            "    [LastUpdatedBy] = @LastUpdatedBy,\r\n" +
            "    [LastUpdatedDate] = @LastUpdatedDate,\r\n" +
            "    [OkBy] = @OkBy,\r\n" +
            "    [OkDate] = @OkDate,\r\n" +
            "    [FinalStatusCode] = @FinalStatusCode,\r\n" +
            "    [FinancialYear] = @FinancialYear,\r\n" +
            "    [AtfNo] = @AtfNo,\r\n" +
            "    [GCompanyID] = @GCompanyID,\r\n" +
            "    [GFromInvID] = @GFromInvID,\r\n" +
            "    [GToInvID] = @GToInvID,\r\n" +
            "    [GSaleRequestId] = @GSaleRequestId,\r\n" +
            "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
            "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
            "    [MasrafUnitId] = @MasrafUnitId,\r\n" +
            "	[GTafzilID] = @GTafzilID  ,\r\n" +
            "	[GTafzilID5] = @GTafzilID5 ,\r\n" +
            "	[GTafzilID6] = @GTafzilID6\r\n" +
            "WHERE\r\n" +
            "    [GTransferRequestID] = @GTransferRequestID";
            // Every listed column is set from its parameter, so a caller must pass the current
            // values of fields it does not mean to change. Omitting a NULL-defaulted parameter
            // clears that column. An unknown GTransferRequestID matches no row and changes
            // nothing.
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Upgrades the line table. It adds reference, basis, warehouse and quantity columns,
        /// copies Quantityv1 into ApproveAmount only on the call whose ADD succeeds, and then
        /// redefines the line view, the insert procedure and the per-request select.
        /// </summary>
        private void TransferRequestItems()
        {
            // These columns mirror the header-level references, so each item can carry its own
            // sale request, cost centres and MasrafUnit.
            string sql =
            "ALTER TABLE dbo.TransferRequestItems ADD\r\n" +
            "	GSaleRequestId uniqueidentifier NULL,\r\n" +
            "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
            "	CenterProjectId2 uniqueidentifier NULL,\r\n" +
            "	MasrafUnitId uniqueidentifier NULL,\r\n" +
            "    TransferItemsDesc nvarchar(500) NULL";
            // The five columns share one ALTER, so if any one of them already exists SQL Server
            // rejects the whole group.
            ExecuteCommand(sql);
            
            // From here on each column gets its own ALTER, so a column that already exists is
            // rejected alone and the following ones are still attempted.
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD GBasisTransferID uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD BasisTransferType int NULL";
            ExecuteCommand(sql);
            
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD BasisTransferCode nvarchar(50) NULL";
            ExecuteCommand(sql);
            
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD GInvId uniqueidentifier NULL";
            // GInvId gives each line its own warehouse. The view joins it to tblInv, and the
            // per-request select sorts lines by it.
            ExecuteCommand(sql);
            
            // The copy from Quantityv1 runs only when ExecuteCommand reports that the column was
            // just added. On later runs the column already exists, so approved amounts already
            // stored are not overwritten.
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD ApproveAmount decimal(18, 2) NULL";
            // The guard depends on ExecuteCommand returning false when the ADD is rejected. If the
            // ADD succeeds but the UPDATE below does not, ApproveAmount stays NULL, and a later
            // call does not retry the copy because its ADD is then rejected.
            if (ExecuteCommand(sql))
            {
                sql =
                "UPDATE dbo.TransferRequestItems SET ApproveAmount = Quantityv1";
                // There is no WHERE clause, so every existing line gets ApproveAmount equal to its
                // Quantityv1: a line for 12.50 gets 12.50, and a NULL Quantityv1 gives a NULL
                // ApproveAmount.
                ExecuteCommand(sql);
            }
            
            // SecUnitQuantity uses decimal(20, 8), more scale than Quantityv1's decimal(18, 2), so
            // a secondary-unit quantity keeps up to eight decimal places.
            sql =
            "ALTER TABLE dbo.TransferRequestItems ADD\r\n" +
            "	GKalaSecUnitID uniqueidentifier NULL,\r\n" +
            "	SecUnitQuantity decimal(20, 8) NULL";
            // GKalaSecUnitID and SecUnitQuantity share one ALTER, so they are added or rejected
            // together. The view joins GKalaSecUnitID to tblSecondaryUnits.
            ExecuteCommand(sql);

            // As with the header view, the CREATE only ensures the view exists. The ALTER below
            // sets the definition used by the procedures.
            sql =
            "CREATE VIEW [dbo].[View_TransferRequestItems]\r\n" +
            "AS\r\n" +
            "SELECT *\r\n" +
            "FROM  dbo.tblTransferItems";
            // If View_TransferRequestItems already exists, this CREATE fails and leaves the view
            // as it is. The ALTER that follows sets the body in both cases.
            ExecuteCommand(sql);

            // Only LEFT OUTER JOINs are used, so a line with a NULL or unmatched reference is
            // still listed, with NULL lookups. The warehouse columns come from the line's own
            // GInvId, not from the header's source or destination. SecUnitName and
            // TransferItemsDesc have no alias prefix, so SQL Server accepts them only if exactly
            // one joined source has a column of that name.
            sql =
            "ALTER VIEW [dbo].[View_TransferRequestItems]\r\n" +
            "AS\r\n" +
            "SELECT tfi.Quantityv1, tfi.QualityCode, tfi.RadyabiNo, tfi.SefareshNo, tfi.GTransferRequestItemID, tfi.GCompanyID, tfi.GTransferRequestID,\r\n" +
            "    tfi.GKalaID, Kl.KalaNo, Kl.KalaName, Kl.vahed1, Kl.FaniNo, Kl.KalaDesc, Kl.KalaDesc2, Kl.KalaDesc3, Kl.KalaDesc4, Kl.code1,\r\n" +
            "    Kl.name1, Kl.code2, Kl.name2, Kl.code3, Kl.name3, Kl.code4, Kl.name4, Kl.code5, Kl.name5, Kl.code6, Kl.name6, tfi.GSaleRequestID,\r\n" +
            "    tfi.CenterProjectId1, tfi.CenterProjectId2, tfi.MasrafUnitId, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, TransferItemsDesc,\r\n" +
            "	Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2,\r\n" +
            "	Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, tfi.GInvId, tblInv.InvCode, tblInv.InvName, tfi.ApproveAmount, tfi.GBasisTransferID,\r\n" +
            "	tfi.BasisTransferType, tfi.BasisTransferCode, tfi.GKalaSecUnitID, SecUnitName, tfi.SecUnitQuantity\r\n" +
            "FROM  dbo.TransferRequestItems AS tfi LEFT OUTER JOIN\r\n" +
            "    dbo.View_KalaServiceWithGroup AS Kl ON tfi.GKalaID = Kl.GKalaID LEFT OUTER JOIN\r\n" +
            "    dbo.tblInv ON tfi.GInvId = tblInv.GInvId LEFT OUTER JOIN\r\n" +
            "    dbo.View_SaleRequestMaster AS Sr ON tfi.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp1 ON tfi.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
            "    dbo.View_CenterProjects AS Vcp2 ON tfi.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
            "    dbo.MasrafUnit AS Mu ON tfi.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
            "    dbo.tblSecondaryUnits AS Su ON tfi.GKalaSecUnitID = Su.GSecUnitID";
            ExecuteCommand(sql);
            
            // This runs after the item columns are added, because the insert names ApproveAmount,
            // GInvId, the Basis columns and the secondary-unit columns.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestItemsInsert]\r\n" +
            "(\r\n" +
            "	@Quantityv1 decimal(18, 2),\r\n" +
            "	@ApproveAmount decimal(18, 2),\r\n" +
            "	@QualityCode tinyint,\r\n" +
            "	@RadyabiNo nvarchar(20),\r\n" +
            "	@SefareshNo nvarchar(20),\r\n" +
            "	@GInvId uniqueidentifier,\r\n" +
            "	@GCompanyID uniqueidentifier,\r\n" +
            "	@GTransferRequestID uniqueidentifier,\r\n" +
            "	@GKalaID uniqueidentifier,\r\n" +
            "    @TransferItemsDesc nvarchar(500),\r\n" +
            "    @GSaleRequestID uniqueidentifier = null,\r\n" +
            "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
            "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
            "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
            "    @GBasisTransferID uniqueidentifier = NULL,\r\n" +
            "    @BasisTransferCode nvarchar(50) = NULL,\r\n" +
            "    @BasisTransferType int = 0,\r\n" +
            "    @GKalaSecUnitID uniqueidentifier = NULL,\r\n" +
            "    @SecUnitQuantity decimal(20, 8) = 0\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DECLARE @GTransferRequestItemID uniqueidentifier\r\n" +
            "SET @GTransferRequestItemID = NEWID()\r\n" +
            "INSERT INTO [TransferRequestItems]\r\n" +
            "(\r\n" +
            "	[Quantityv1],\r\n" +
            "	[ApproveAmount],\r\n" +
            "	[QualityCode],\r\n" +
            "	[RadyabiNo],\r\n" +
            "	[SefareshNo],\r\n" +
            "	[GTransferRequestItemID],\r\n" +
            "	[GInvId],\r\n" +
            "	[GCompanyID],\r\n" +
            "	[GTransferRequestID],\r\n" +
            "	[GKalaID],\r\n" +
            "	[TransferItemsDesc],\r\n" +
            "    [GSaleRequestID],\r\n" +
            "    [CenterProjectId1],\r\n" +
            "    [CenterProjectId2],\r\n" +
            "    [MasrafUnitId],\r\n" +
            "	[GBasisTransferID],\r\n" +
            "	[BasisTransferType],\r\n" +
            "	[BasisTransferCode],\r\n" +
            "	[GKalaSecUnitID],\r\n" +
            "	[SecUnitQuantity]\r\n" +
            ") VALUES (\r\n" +
            "	@Quantityv1,\r\n" +
            "	@ApproveAmount,\r\n" +
            "	@QualityCode,\r\n" +
            "	@RadyabiNo,\r\n" +
            "	@SefareshNo,\r\n" +
            "	@GTransferRequestItemID,\r\n" +
            "	@GInvId,\r\n" +
            "	@GCompanyID,\r\n" +
            "	@GTransferRequestID,\r\n" +
            "	@GKalaID,\r\n" +
            "    @TransferItemsDesc,\r\n" +
            "    @GSaleRequestID,\r\n" +
            "    @CenterProjectId1,\r\n" +
            "    @CenterProjectId2,\r\n" +
            "    @MasrafUnitId,\r\n" +
            "	@GBasisTransferID,\r\n" +
            "	@BasisTransferType,\r\n" +
            "	@BasisTransferCode,\r\n" +
            "	@GKalaSecUnitID,\r\n" +
            "	@SecUnitQuantity\r\n" +
            ")\r\n" +
            "SELECT @GTransferRequestItemID AS GTransferRequestItemID";
            // As in the header insert, the key is made with NEWID and returned as a one-row result
            // column named GTransferRequestItemID. @TransferItemsDesc has no default, so callers
            // must pass it, though NULL is accepted as its value. BasisTransferType and
            // SecUnitQuantity default to 0 rather than NULL, so an omitted value stores zero.
            ExecuteCommand(sql);
            
            // Ordering by GInvId returns a request's items grouped by inventory. Items with a NULL
            // GInvId sort first.
            sql =
            "ALTER PROCEDURE [dbo].[usp_TransferRequestItemsSelectByGTransferRequestID]\r\n" +
            "(\r\n" +
            "	@GTransferRequestID uniqueidentifier\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "SET NOCOUNT ON\r\n" +
            "SELECT *\r\n" +
            "FROM  dbo.View_TransferRequestItems\r\n" +
            "WHERE [GTransferRequestID] = @GTransferRequestID\r\n" +
            "ORDER BY GInvId";
            // The procedure selects * from View_TransferRequestItems, so its columns follow the
            // view as redefined above. Lines that share a GInvId come back in no fixed order among
            // themselves.
            ExecuteCommand(sql);
        }
    }
}
