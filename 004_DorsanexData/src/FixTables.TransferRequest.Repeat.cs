/*
 * Brings the transfer request header and line tables up to the current schema by sending a fixed
 * series of SQL Server batches through ExecuteCommand. TransferRequest handles the header table:
 * it adds columns, renumbers request numbers when any financial year holds a repeat, indexes the
 * number, and then redefines the view and the insert, select and update procedures.
 * TransferRequestItems does the same for line items and backfills ApproveAmount. In each method,
 * columns are added before the procedures and views that name them, because SQL Server checks
 * column names against an existing table when it compiles a procedure or view.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Upgrades the header table. The bool from ExecuteCommand is not checked here, so every
        /// later step is attempted whatever an earlier one reports.
        /// </summary>
        private void TransferRequest()
        {
            // The three GTafzilID columns share one ALTER, so SQL Server adds all of them or none:
            // if any one already exists, the whole statement fails. They are nullable, so existing
            // rows need no value.
            string q = "ALTER TABLE dbo.TransferRequest ADD\r\n" +
                "	GTafzilID uniqueidentifier NULL,\r\n" +
                "	GTafzilID5 uniqueidentifier NULL,\r\n" +
                "	GTafzilID6 uniqueidentifier NULL";
            ExecuteCommand(q);

            // This ALTER is separate from the previous one, so a column that already exists in
            // either statement does not stop the other statement's columns from being added.
            q = "ALTER TABLE dbo.TransferRequest ADD\r\n	" +
                "GSaleRequestId uniqueidentifier NULL,\r\n	" +
                "CenterProjectId1 uniqueidentifier NULL,\r\n	" +
                "CenterProjectId2 uniqueidentifier NULL,\r\n	" +
                "MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(q);

            // The update runs only when at least one (FinancialYear, TransferRequestNo) pair
            // repeats, but it then renumbers every row of every year, not just the repeats.
            // ROW_NUMBER restarts at 1 in each financial year and orders by date, then old number,
            // then TransferRequestID to break ties. The join on GTransferRequestID gives each row
            // its own rank. RIGHT('000000' + ...) pads to six characters: rank 42 becomes
            // '00000042' and then '000042'.
            q = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[TransferRequest] GROUP BY FinancialYear, TransferRequestNo HAVING COUNT(*) > 1)\r\n" +
                "BEGIN\r\n" +
                "	UPDATE TransferRequest SET [TransferRequestNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
                "	FROM TransferRequest INNER JOIN (\r\n" +
                "		SELECT GTransferRequestID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY TransferRequestDate, TransferRequestNo, TransferRequestID) AS NID\r\n" +
                "		FROM TransferRequest) AS PPT ON TransferRequest.GTransferRequestID = PPT.GTransferRequestID\r\n" +
                "END";
            ExecuteCommand(q);

            // The index runs after the renumbering and is not UNIQUE, so it speeds lookups by
            // number and year but does not reject a repeated number.
            q = "CREATE NONCLUSTERED INDEX IX_TransferRequestNo ON dbo.TransferRequest\r\n" +
                "	(\r\n" +
                "	TransferRequestNo,\r\n" +
                "	FinancialYear\r\n" +
                "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF) ON [PRIMARY]";
            ExecuteCommand(q);

            // RegTime must exist before the insert procedure below, which names it. Its
            // nvarchar(5) matches @RegTime.
            q = "ALTER TABLE TransferRequest ADD RegTime nvarchar(5) NULL";
            ExecuteCommand(q);

            // The procedure makes the new key with NEWID and returns it as a one-row result named
            // GTransferRequestID. SET NOCOUNT ON keeps the INSERT's row-count message from coming
            // before that result. Parameters for the newer columns default to NULL, so callers
            // that omit them still insert and leave those columns empty.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestInsert]\r\n" +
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
            ExecuteCommand(q);

            // CREATE fails when the view already exists. Either way the ALTER that follows sets
            // the real definition, so the pair works on databases with and without the view.
            q = "CREATE VIEW [dbo].[View_TransferRequest]\r\n" +
                "AS\r\n" +
                "SELECT * FROM dbo.TransferRequest";
            ExecuteCommand(q);

            // Every join is LEFT OUTER, so a request still appears when any referenced id is NULL
            // or unmatched, and the looked-up codes and names are NULL. tblInv is joined twice,
            // for GFromInvID and GToInvID, and tblSubDetailGroup three times, once per GTafzilID
            // column. The aliases keep each copy's code and name columns apart.
            q = "ALTER VIEW [dbo].[View_TransferRequest]\r\n" +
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
            ExecuteCommand(q);

            // Returns the request whose GTransferRequestID matches. Because it selects *, its
            // columns follow the view definition above.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestSelect]\r\n" +
				"(\r\n    " +
                "@GTransferRequestID uniqueidentifier\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT * FROM [dbo].[View_TransferRequest]\r\n" +
				"WHERE [GTransferRequestID] = @GTransferRequestID";
            ExecuteCommand(q);

            // Lists every request of one financial year from the same view. There is no ORDER BY,
            // so row order is not fixed.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestSelectAll]\r\n" +
				"(\r\n    " +
                "@FinancialYear int\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"SELECT  * FROM [dbo].[View_TransferRequest]\r\n" +
				"WHERE [FinancialYear] = @FinancialYear";
            ExecuteCommand(q);

            // Every listed column is overwritten, so callers must send current values for fields
            // they do not mean to change. A caller that omits a NULL-defaulted parameter clears
            // that column. RegDate and RegTime are not parameters, so they keep the values the
            // insert stored.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestUpdate]\r\n" +
				"(\r\n    " +
                "@TransferRequestNo nvarchar(10),\r\n    " +
                "@TransferRequestDate nvarchar(10),\r\n    " +
                "@Description nvarchar(500),\r\n    " +
                "@CreatedBy nvarchar(50),\r\n    " +
                "@CreatedDate nvarchar(10),\r\n    " +
                "@LastUpdatedBy nvarchar(50),\r\n    " +
                "@LastUpdatedDate nvarchar(10),\r\n    " +
                "@OkBy nvarchar(50),\r\n    " +
                "@OkDate nvarchar(10),\r\n    " +
                "@FinalStatusCode tinyint,\r\n    " +
                "@FinancialYear int,\r\n    " +
                "@AtfNo nvarchar(10),\r\n    " +
                "@GTransferRequestID uniqueidentifier,\r\n    " +
                "@GCompanyID uniqueidentifier,\r\n    " +
                "@GFromInvID uniqueidentifier,\r\n    " +
                "@GToInvID uniqueidentifier,\r\n    " +
                "@GSaleRequestId uniqueidentifier = NULL,\r\n    " +
                "@CenterProjectId1 uniqueidentifier = NULL,\r\n    " +
                "@CenterProjectId2 uniqueidentifier = NULL,\r\n    " +
                "@MasrafUnitId uniqueidentifier = NULL,\r\n	" +
				"@GTafzilID uniqueidentifier = NULL,\r\n	" +
				"@GTafzilID5 uniqueidentifier = NULL,\r\n	" +
				"@GTafzilID6 uniqueidentifier = NULL\r\n" +
				")\r\n" +
				"AS\r\n" +
				"SET NOCOUNT ON\r\n" +
				"UPDATE\r\n    " +
                "[TransferRequest]\r\n" +
				"SET\r\n    " +
                "[TransferRequestNo] = @TransferRequestNo,\r\n    " +
                "[TransferRequestDate] = @TransferRequestDate,\r\n    " +
                "[Description] = @Description,\r\n    " +
                "[CreatedBy] = @CreatedBy,\r\n    " +
                "[CreatedDate] = @CreatedDate,\r\n    " +
                "[LastUpdatedBy] = @LastUpdatedBy,\r\n    " +
                "[LastUpdatedDate] = @LastUpdatedDate,\r\n    " +
                "[OkBy] = @OkBy,\r\n    " +
                "[OkDate] = @OkDate,\r\n    " +
                "[FinalStatusCode] = @FinalStatusCode,\r\n    " +
                "[FinancialYear] = @FinancialYear,\r\n    " +
                "[AtfNo] = @AtfNo,\r\n    " +
                "[GCompanyID] = @GCompanyID,\r\n    " +
                "[GFromInvID] = @GFromInvID,\r\n    " +
                "[GToInvID] = @GToInvID,\r\n    " +
                "[GSaleRequestId] = @GSaleRequestId,\r\n    " +
                "[CenterProjectId1] = @CenterProjectId1,\r\n    " +
                "[CenterProjectId2] = @CenterProjectId2,\r\n    " +
                "[MasrafUnitId] = @MasrafUnitId,\r\n	" +
				"[GTafzilID] = @GTafzilID  ,\r\n	" +
				"[GTafzilID5] = @GTafzilID5 ,\r\n	" +
				"[GTafzilID6] = @GTafzilID6\r\n" +
				"WHERE\r\n    " +
                "[GTransferRequestID] = @GTransferRequestID";
            ExecuteCommand(q);
		}

        /// <summary>
        /// Upgrades the line table in the same way as TransferRequest. Each batch stands alone, and
        /// only the ApproveAmount step looks at ExecuteCommand's result.
        /// </summary>
        private void TransferRequestItems()
        {
            // These five columns share one ALTER and are added or rejected together.
            string q = "ALTER TABLE dbo.TransferRequestItems ADD\r\n	" +
                "GSaleRequestId uniqueidentifier NULL,\r\n	" +
                "CenterProjectId1 uniqueidentifier NULL,\r\n	" +
                "CenterProjectId2 uniqueidentifier NULL,\r\n	" +
                "MasrafUnitId uniqueidentifier NULL,\r\n" +
                "    TransferItemsDesc nvarchar(500) NULL";
            ExecuteCommand(q);

            // Each remaining column gets its own ALTER, so one that already exists fails alone
            // without blocking the others.
            q = "ALTER TABLE dbo.TransferRequestItems ADD GBasisTransferID uniqueidentifier NULL";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.TransferRequestItems ADD BasisTransferType int NULL";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.TransferRequestItems ADD BasisTransferCode nvarchar(50) NULL";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.TransferRequestItems ADD GInvId uniqueidentifier NULL";
            ExecuteCommand(q);

            q = "ALTER TABLE dbo.TransferRequestItems ADD ApproveAmount decimal(18, 2) NULL";
            // The copy runs only when ExecuteCommand returns true for the ADD. SQL Server rejects
            // adding a column that already exists, so if ExecuteCommand reports that rejection as
            // false, a rerun does not overwrite approved amounts set later.
            if (ExecuteCommand(q))
            {
                // There is no WHERE clause, so every existing line starts with ApproveAmount equal
                // to its Quantityv1: a line for 12.50 gets 12.50.
                q = "UPDATE dbo.TransferRequestItems SET ApproveAmount = Quantityv1";
                ExecuteCommand(q);
            }

            // decimal(20, 8) keeps eight places after the point for the secondary-unit quantity,
            // where Quantityv1 and ApproveAmount keep two.
            q = "ALTER TABLE dbo.TransferRequestItems ADD\r\n" +
                "	GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                "	SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(q);

            // This is the same create-then-alter pair as for View_TransferRequest. The ALTER that
            // follows replaces this body.
            q = "CREATE VIEW [dbo].[View_TransferRequestItems]\r\n" +
                "AS\r\n" +
                "SELECT *\r\n" +
                "FROM  dbo.tblTransferItems";
            ExecuteCommand(q);

            // Only LEFT OUTER JOINs are used, so a line with a NULL or unmatched reference is
            // still listed with NULL lookups. The warehouse columns come from the line's own
            // GInvId, not from the header's source or destination. The two View_CenterProjects
            // copies are aliased Vcp1 and Vcp2 so their codes and names stay apart.
            q = "ALTER VIEW [dbo].[View_TransferRequestItems]\r\n" +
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
            ExecuteCommand(q);

            // As in the header insert, the procedure makes the line key with NEWID and returns it
            // as GTransferRequestItemID. BasisTransferType and SecUnitQuantity default to 0 rather
            // than NULL, so an omitted value stores zero. @TransferItemsDesc has no default and
            // must be passed.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestItemsInsert]\r\n" +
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
            ExecuteCommand(q);

            // Returns every line of one request, ordered by GInvId so lines with the same
            // warehouse come together. Order within one GInvId is not fixed.
            q = "ALTER PROCEDURE [dbo].[usp_TransferRequestItemsSelectByGTransferRequestID]\r\n" +
                "(\r\n" +
				"	@GTransferRequestID uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT *\r\n" +
                "FROM  dbo.View_TransferRequestItems\r\n" +
				"WHERE [GTransferRequestID] = @GTransferRequestID\r\n" +
				"ORDER BY GInvId";
            ExecuteCommand(q);
        }

    }
}
