/*
 * Brings dbo.tblTransfer to its new shape and then redefines the SQL objects built on it, passing
 * each statement to ExecuteCommand in a fixed order. Column adds and drops come first. Duplicate
 * transfer numbers are then renumbered, and only after that is the unique index on TransferNo and
 * FinancialYear created, because it cannot be built while duplicates remain. The insert,
 * insert-with-id and update procedures and View_Transfer come last because they name the new
 * columns, such as GTafzilID, SRFromInv and TahvilDate, which must already exist. Apart from this
 * order, the steps share no state: each query string is built and run on its own.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the tblTransfer changes as a sequence of separate commands. No step here reads the
        /// return value of ExecuteCommand, so no step is made conditional on the one before it.
        /// </summary>
        private void Transfer()
        {
            // The three GTafzil columns are nullable, so existing rows get NULL. View_Transfer
            // later joins each of them to tblSubDetailGroup to show a code and a name.
            string query = "ALTER TABLE dbo.tblTransfer ADD\r\n" +
                            "\tGTafzilID uniqueidentifier NULL,\r\n" +
                            "\tGTafzilID5 uniqueidentifier NULL,\r\n" +
                            "\tGTafzilID6 uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // When SQL Server adds a NOT NULL column with a default, it fills every existing row
            // with that default, so both flags start at 1 for old transfers. The procedures below
            // give their matching parameters the same default of 1.
            query = "ALTER TABLE dbo.tblTransfer ADD\r\n" +
                    "\tSRFromInv bit NOT NULL CONSTRAINT DF_tblTransfer_SRFromInv DEFAULT 1,\r\n" +
                    "\tSRToInv bit NOT NULL CONSTRAINT DF_tblTransfer_SRToInv DEFAULT 1";
            this.ExecuteCommand(query);

            // SQL Server applies a multi-column drop all or nothing, so one missing column stops
            // all six from being dropped. The procedures below write GFromInvID, GToInvID,
            // GSanadID, GCreatedBy, GLastUpDatedBy and GOkBy in place of these columns.
            query = "ALTER TABLE dbo.tblTransfer DROP COLUMN FromInv, ToInv, SanadID, CreatedBy, LastUpdatedBy, OkBy";
            this.ExecuteCommand(query);

            // This is a separate statement, so it succeeds or fails independently of the
            // six-column drop above.
            query = "ALTER TABLE dbo.tblTransfer DROP COLUMN GFinalStatusCode";
            this.ExecuteCommand(query);

            // These are nullable links that View_Transfer resolves: GSaleRequestID to
            // View_SaleRequestMaster, the two CenterProjectId columns to View_CenterProjects, and
            // MasrafUnitId to MasrafUnit.
            query = "ALTER TABLE tblTransfer ADD\r\n" +
                    "\tGSaleRequestID uniqueidentifier NULL,\r\n" +
                    "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                    "\tCenterProjectId2 uniqueidentifier NULL,\r\n" +
                    "\tMasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // Date and time are stored as nvarchar(10) and nvarchar(5) text, in the same text form
            // as TransferDate nchar(10). Nothing here checks their format.
            query = "ALTER TABLE tblTransfer ADD\r\n" +
                    "\tTahvilGirande nvarchar(200) NULL,\r\n" +
                    "\tTahvilDate nvarchar(10) NULL,\r\n" +
                    "\tTahvilTime nvarchar(5) NULL,\r\n" +
                    "\tTahvilDesc nvarchar(500) NULL";
            this.ExecuteCommand(query);

            // GTransferRequestID is nullable, and View_Transfer exposes it directly without a
            // join.
            query = "ALTER TABLE tblTransfer ADD GTransferRequestID uniqueidentifier NULL";
            this.ExecuteCommand(query);

            // Renumbering runs only if some financial year holds a TransferNo more than once. The
            // UPDATE itself has no year filter, so every transfer in every year is then
            // renumbered. ROW_NUMBER restarts at 1 in each FinancialYear and orders rows by
            // TransferDate, then the old TransferNo, then TransferID. Each number is left-padded
            // with zeros and cut to its last six characters, so row 7 becomes '000007', row 1234
            // becomes '001234', and numbers above 999999 keep only their last six digits. The join
            // on GTransferID ties each computed number back to its own row.
            query = "IF EXISTS (SELECT TOP 1 1 FROM [dbo].[tblTransfer] GROUP BY FinancialYear, TransferNo HAVING COUNT(*) > 1)\r\n" +
                    "BEGIN\r\n" +
                    "\tUPDATE tblTransfer SET [TransferNo] = RIGHT('000000' + CAST(NID AS nvarchar(10)), 6)\r\n" +
                    "\tFROM tblTransfer INNER JOIN (\r\n" +
                    "\t\tSELECT GTransferID, ROW_NUMBER() OVER (PARTITION BY FinancialYear ORDER BY TransferDate, TransferNo, TransferID) AS NID\r\n" +
                    "\t\tFROM tblTransfer) AS PPT ON tblTransfer.GTransferID = PPT.GTransferID\r\n" +
                    "END";
            this.ExecuteCommand(query);

            // This index comes after the renumbering because a unique index cannot be built over
            // duplicate TransferNo and FinancialYear pairs. From here on, any insert or update
            // that reuses a number within the same year fails. IGNORE_DUP_KEY = OFF makes such a
            // statement raise an error instead of silently skipping the row.
            query = "CREATE UNIQUE NONCLUSTERED INDEX IX_TransferNo ON dbo.tblTransfer\r\n" +
                    "\t(\r\n" +
                    "\tTransferNo,\r\n" +
                    "\tFinancialYear\r\n" +
                    "\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // This sizes the column to match the nvarchar(250) @Description parameter of the
            // procedures below, so a description of up to 250 characters fits the column.
            query = "ALTER TABLE tblTransfer ALTER COLUMN [Description] nvarchar(250)";
            this.ExecuteCommand(query);

            // The procedure generates GTransferID on the server with NEWID and returns it as a
            // one-row result set. SET NOCOUNT ON stops the insert's row-count message from coming
            // before that result. Every parameter from @SRFromInv onward has a default, so callers
            // may omit them: the two flags then become 1 and the links become NULL.
            query = "ALTER PROCEDURE [dbo].[usp_tblTransferInsert]\r\n" +
                    "(\r\n" +
                    "\t@TransferNo nchar(10),\r\n" +
                    "\t@TransferDate nchar(10),\r\n" +
                    "\t@Description nvarchar(250),\r\n" +
                    "\t@RegDate nchar(10),\r\n" +
                    "\t@CreatedDate char(10),\r\n" +
                    "\t@LastUpdatedDate char(10),\r\n" +
                    "\t@OkDate char(10),\r\n" +
                    "\t@FinalStatusCode tinyint,\r\n" +
                    "\t@FinancialYear int,\r\n" +
                    "\t@AtfNo nvarchar(10),\r\n" +
                    "\t@GCompanyID uniqueidentifier,\r\n" +
                    "\t@GFromInvID uniqueidentifier,\r\n" +
                    "\t@GToInvID uniqueidentifier,\r\n" +
                    "\t@GSanadID uniqueidentifier,\r\n" +
                    "\t@GCreatedBy uniqueidentifier,\r\n" +
                    "\t@GLastUpDatedBy uniqueidentifier,\r\n" +
                    "\t@GOkBy uniqueidentifier,\r\n" +
                    "    @SRFromInv bit = 1,\r\n" +
                    "    @SRToInv bit = 1,\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                    "    @GTransferRequestID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID5 uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID6 uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @GTransferID uniqueidentifier\r\n" +
                    "SET @GTransferID = NEWID()\r\n" +
                    "INSERT INTO [tblTransfer] (\r\n" +
                    "\t[TransferNo],\r\n" +
                    "\t[TransferDate],\r\n" +
                    "\t[Description],\r\n" +
                    "\t[RegDate],\r\n" +
                    "\t[CreatedDate],\r\n" +
                    "\t[LastUpdatedDate],\r\n" +
                    "\t[OkDate],\r\n" +
                    "\t[FinalStatusCode],\r\n" +
                    "\t[FinancialYear],\r\n" +
                    "\t[AtfNo],\r\n" +
                    "\t[GTransferID],\r\n" +
                    "\t[GCompanyID],\r\n" +
                    "\t[GFromInvID],\r\n" +
                    "\t[GToInvID],\r\n" +
                    "\t[GSanadID],\r\n" +
                    "\t[GCreatedBy],\r\n" +
                    "\t[GLastUpDatedBy],\r\n" +
                    "\t[GOkBy],\r\n" +
                    "\t[SRFromInv],\r\n" +
                    "\t[SRToInv],\r\n" +
                    "    [GSaleRequestID],\r\n" +
                    "    [CenterProjectId1],\r\n" +
                    "    [CenterProjectId2],\r\n" +
                    "    [MasrafUnitId],\r\n" +
                    "    [GTransferRequestID],\r\n" +
                    "\t[GTafzilID] ,\r\n" +
                    "\t[GTafzilID5] ,\r\n" +
                    "\t[GTafzilID6]\r\n" +
                    ") VALUES (\r\n" +
                    "\t@TransferNo,\r\n" +
                    "\t@TransferDate,\r\n" +
                    "\t@Description,\r\n" +
                    "\t@RegDate,\r\n" +
                    "\t@CreatedDate,\r\n" +
                    "\t@LastUpdatedDate,\r\n" +
                    "\t@OkDate,\r\n" +
                    "\t@FinalStatusCode,\r\n" +
                    "\t@FinancialYear,\r\n" +
                    "\t@AtfNo,\r\n" +
                    "\t@GTransferID,\r\n" +
                    "\t@GCompanyID,\r\n" +
                    "\t@GFromInvID,\r\n" +
                    "\t@GToInvID,\r\n" +
                    "\t@GSanadID,\r\n" +
                    "\t@GCreatedBy,\r\n" +
                    "\t@GLastUpDatedBy,\r\n" +
                    "\t@GOkBy,\r\n" +
                    "    @SRFromInv,\r\n" +
                    "    @SRToInv,\r\n" +
                    "    @GSaleRequestID,\r\n" +
                    "    @CenterProjectId1,\r\n" +
                    "    @CenterProjectId2,\r\n" +
                    "    @MasrafUnitId,\r\n" +
                    "    @GTransferRequestID,\r\n" +
                    "\t@GTafzilID ,\r\n" +
                    "\t@GTafzilID5 ,\r\n" +
                    "\t@GTafzilID6\r\n" +
                    ")\r\n" +
                    "SELECT @GTransferID AS GTransferID";
            this.ExecuteCommand(query);

            // This minimal stub gives the ALTER PROCEDURE that follows a procedure to redefine.
            // Its body is replaced at once.
            query = "CREATE PROCEDURE [dbo].[usp_tblTransferInsertWithId]\r\n" +
                    "AS\r\n" +
                    "SELECT Top 1 * FROM tblTransfer";
            this.ExecuteCommand(query);

            // This is the same insert as usp_tblTransferInsert, except that the caller supplies
            // @GTransferID instead of NEWID creating it. The final SELECT returns that caller's
            // id. The unique index on TransferNo and FinancialYear applies here too, so reusing a
            // number within a year fails.
            query = "ALTER PROCEDURE [dbo].[usp_tblTransferInsertWithId]\r\n" +
                    "(\r\n" +
                    "    @GTransferID uniqueidentifier,\r\n" +
                    "\t@TransferNo nchar(10),\r\n" +
                    "\t@TransferDate nchar(10),\r\n" +
                    "\t@Description nvarchar(250),\r\n" +
                    "\t@RegDate nchar(10),\r\n" +
                    "\t@CreatedDate char(10),\r\n" +
                    "\t@LastUpdatedDate char(10),\r\n" +
                    "\t@OkDate char(10),\r\n" +
                    "\t@FinalStatusCode tinyint,\r\n" +
                    "\t@FinancialYear int,\r\n" +
                    "\t@AtfNo nvarchar(10),\r\n" +
                    "\t@GCompanyID uniqueidentifier,\r\n" +
                    "\t@GFromInvID uniqueidentifier,\r\n" +
                    "\t@GToInvID uniqueidentifier,\r\n" +
                    "\t@GSanadID uniqueidentifier,\r\n" +
                    "\t@GCreatedBy uniqueidentifier,\r\n" +
                    "\t@GLastUpDatedBy uniqueidentifier,\r\n" +
                    "\t@GOkBy uniqueidentifier,\r\n" +
                    "    @SRFromInv bit = 1,\r\n" +
                    "    @SRToInv bit = 1,\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                    "    @GTransferRequestID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID5 uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID6 uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "INSERT INTO [tblTransfer] (\r\n" +
                    "\t[TransferNo],\r\n" +
                    "\t[TransferDate],\r\n" +
                    "\t[Description],\r\n" +
                    "\t[RegDate],\r\n" +
                    "\t[CreatedDate],\r\n" +
                    "\t[LastUpdatedDate],\r\n" +
                    "\t[OkDate],\r\n" +
                    "\t[FinalStatusCode],\r\n" +
                    "\t[FinancialYear],\r\n" +
                    "\t[AtfNo],\r\n" +
                    "\t[GTransferID],\r\n" +
                    "\t[GCompanyID],\r\n" +
                    "\t[GFromInvID],\r\n" +
                    "\t[GToInvID],\r\n" +
                    "\t[GSanadID],\r\n" +
                    "\t[GCreatedBy],\r\n" +
                    "\t[GLastUpDatedBy],\r\n" +
                    "\t[GOkBy],\r\n" +
                    "\t[SRFromInv],\r\n" +
                    "\t[SRToInv],\r\n" +
                    "    [GSaleRequestID],\r\n" +
                    "    [CenterProjectId1],\r\n" +
                    "    [CenterProjectId2],\r\n" +
                    "    [MasrafUnitId],\r\n" +
                    "    [GTransferRequestID],\r\n" +
                    "\t[GTafzilID] ,\r\n" +
                    "\t[GTafzilID5] ,\r\n" +
                    "\t[GTafzilID6]\r\n" +
                    ") VALUES (\r\n" +
                    "\t@TransferNo,\r\n" +
                    "\t@TransferDate,\r\n" +
                    "\t@Description,\r\n" +
                    "\t@RegDate,\r\n" +
                    "\t@CreatedDate,\r\n" +
                    "\t@LastUpdatedDate,\r\n" +
                    "\t@OkDate,\r\n" +
                    "\t@FinalStatusCode,\r\n" +
                    "\t@FinancialYear,\r\n" +
                    "\t@AtfNo,\r\n" +
                    "\t@GTransferID,\r\n" +
                    "\t@GCompanyID,\r\n" +
                    "\t@GFromInvID,\r\n" +
                    "\t@GToInvID,\r\n" +
                    "\t@GSanadID,\r\n" +
                    "\t@GCreatedBy,\r\n" +
                    "\t@GLastUpDatedBy,\r\n" +
                    "\t@GOkBy,\r\n" +
                    "    @SRFromInv,\r\n" +
                    "    @SRToInv,\r\n" +
                    "    @GSaleRequestID,\r\n" +
                    "    @CenterProjectId1,\r\n" +
                    "    @CenterProjectId2,\r\n" +
                    "    @MasrafUnitId,\r\n" +
                    "    @GTransferRequestID,\r\n" +
                    "\t@GTafzilID ,\r\n" +
                    "\t@GTafzilID5 ,\r\n" +
                    "\t@GTafzilID6\r\n" +
                    ")\r\n" +
                    "SELECT @GTransferID AS GTransferID";
            this.ExecuteCommand(query);

            // The procedure finds the row by GTransferID and overwrites every listed column, so an
            // omitted optional parameter does not keep the stored value. For example, leaving out
            // @GTafzilID5 sets GTafzilID5 to NULL, and leaving out @SRToInv sets SRToInv back to
            // 1. A GTransferID that matches no row updates nothing and raises no error.
            query = "ALTER PROCEDURE [dbo].[usp_tblTransferUpdate]\r\n" +
                    "(\r\n" +
                    "\t@TransferNo nchar(10),\r\n" +
                    "\t@TransferDate nchar(10),\r\n" +
                    "\t@Description nvarchar(250),\r\n" +
                    "\t@RegDate nchar(10),\r\n" +
                    "\t@CreatedDate char(10),\r\n" +
                    "\t@LastUpdatedDate char(10),\r\n" +
                    "\t@OkDate char(10),\r\n" +
                    "\t@FinalStatusCode tinyint,\r\n" +
                    "\t@FinancialYear int,\r\n" +
                    "\t@AtfNo nvarchar(10),\r\n" +
                    "\t@GTransferID uniqueidentifier,\r\n" +
                    "\t@GCompanyID uniqueidentifier,\r\n" +
                    "\t@GFromInvID uniqueidentifier,\r\n" +
                    "\t@GToInvID uniqueidentifier,\r\n" +
                    "\t@GSanadID uniqueidentifier,\r\n" +
                    "\t@GCreatedBy uniqueidentifier,\r\n" +
                    "\t@GLastUpDatedBy uniqueidentifier,\r\n" +
                    "\t@GOkBy uniqueidentifier,\r\n" +
                    "    @SRFromInv bit = 1,\r\n" +
                    "    @SRToInv bit = 1,\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                    "    @GTransferRequestID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID5 uniqueidentifier = NULL,\r\n" +
                    "\t@GTafzilID6 uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "UPDATE\r\n" +
                    "\t[tblTransfer]\r\n" +
                    "SET\r\n" +
                    "\t[TransferNo] = @TransferNo,\r\n" +
                    "\t[TransferDate] = @TransferDate,\r\n" +
                    "\t[Description] = @Description,\r\n" +
                    "\t[RegDate] = @RegDate,\r\n" +
                    "\t[CreatedDate] = @CreatedDate,\r\n" +
                    "\t[LastUpdatedDate] = @LastUpdatedDate,\r\n" +
                    "\t[OkDate] = @OkDate,\r\n" +
                    "\t[FinalStatusCode] = @FinalStatusCode,\r\n" +
                    "\t[FinancialYear] = @FinancialYear,\r\n" +
                    "\t[AtfNo] = @AtfNo,\r\n" +
                    "\t[GCompanyID] = @GCompanyID,\r\n" +
                    "\t[GFromInvID] = @GFromInvID,\r\n" +
                    "\t[GToInvID] = @GToInvID,\r\n" +
                    "\t[GSanadID] = @GSanadID,\r\n" +
                    "\t[GCreatedBy] = @GCreatedBy,\r\n" +
                    "\t[GLastUpDatedBy] = @GLastUpDatedBy,\r\n" +
                    "\t[GOkBy] = @GOkBy,\r\n" +
                    "\t[SRFromInv] = @SRFromInv,\r\n" +
                    "\t[SRToInv] = @SRToInv,\r\n" +
                    "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
                    "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                    "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                    "    [MasrafUnitId] = @MasrafUnitId,\r\n" +
                    "    [GTransferRequestID] = @GTransferRequestID,\r\n" +
                    "\t[GTafzilID] = @GTafzilID  ,\r\n" +
                    "\t[GTafzilID5] = @GTafzilID5 ,\r\n" +
                    "\t[GTafzilID6] = @GTafzilID6\r\n" +
                    "WHERE\r\n" +
                    "\t[GTransferID] = @GTransferID";
            this.ExecuteCommand(query);

            // Every join is LEFT OUTER, so a transfer still appears when its sanad, status,
            // inventories, creator, sale request, center projects, masraf unit or sub-details are
            // missing; the looked-up columns are then NULL. tblInv is joined twice, FIv for the
            // source and Iv for the destination inventory. tblSubDetailGroup is joined three
            // times, once per GTafzil column. uName comes from the user matched by GCreatedBy.
            query = "ALTER VIEW [dbo].[View_Transfer]\r\n" +
                    "AS\r\n" +
                    "SELECT Tr.TransferID, Tr.TransferNo, Tr.TransferDate, Tr.[Description], Tr.RegDate, SRFromInv, SRToInv, Tr.CreatedDate, Tr.LastUpdatedDate,\r\n" +
                    "    Tr.OkDate, Tr.FinalStatusCode, Tr.FinancialYear, Tr.AtfNo, Tr.GTransferID, Tr.GCompanyID, Tr.GFromInvID, Tr.GToInvID, Tr.GSanadID, tblSanad.SanadNo,\r\n" +
                    "    Tr.GCreatedBy, Tr.GLastUpDatedBy, Tr.GOkBy, FIv.InvCode AS FromInvCode, FIv.InvName AS FromInvName, Iv.InvCode AS ToInvCode, Iv.InvName AS ToInvName,\r\n" +
                    "\tdbo.FinalStatus.Title AS FinalStatusName, dbo.TUA_User.uName, Tr.GSaleRequestID, Tr.CenterProjectId1, Tr.CenterProjectId2, Tr.MasrafUnitId, Tr.GTransferRequestID,\r\n" +
                    "\tSr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                    "\tVcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, TahvilGirande, Tr.TahvilDate, TahvilTime, TahvilDesc,\r\n" +
                    "    sdg.SubDetailName as SubDetailName, sdg5.SubDetailName as SubDetailName5, sdg6.SubDetailName as SubDetailName6, sdg.SubDetailCode as  SubDetailCode,\r\n" +
                    "    sdg5.SubDetailCode as SubDetailCode5, sdg6.SubDetailCode as SubDetailCode6, Tr.GTafzilID, Tr.GTafzilID5, Tr.GTafzilID6\r\n" +
                    "FROM  dbo.tblTransfer AS Tr LEFT OUTER JOIN\r\n" +
                    "    dbo.tblSanad ON Tr.GSanadID = dbo.tblSanad.GSanadID LEFT OUTER JOIN\r\n" +
                    "    dbo.FinalStatus ON Tr.FinalStatusCode = dbo.FinalStatus.Code LEFT OUTER JOIN\r\n" +
                    "    dbo.tblInv AS Iv ON Tr.GToInvID = Iv.GInvID LEFT OUTER JOIN\r\n" +
                    "    dbo.tblInv AS FIv ON Tr.GFromInvID = FIv.GInvID LEFT OUTER JOIN\r\n" +
                    "    dbo.TUA_User ON Tr.GCreatedBy = dbo.TUA_User.GuCode LEFT OUTER JOIN\r\n" +
                    "    dbo.View_SaleRequestMaster AS Sr ON Tr.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_CenterProjects AS Vcp1 ON Tr.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                    "    dbo.View_CenterProjects AS Vcp2 ON Tr.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                    "    dbo.MasrafUnit AS Mu ON Tr.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN\r\n" +
                    "\ttblSubDetailGroup sdg on  sdg.GSubDetailID = Tr.GTafzilID LEFT OUTER JOIN\r\n" +
                    "\ttblSubDetailGroup sdg5 on sdg5.GSubDetailID = Tr.GTafzilID5 LEFT OUTER JOIN\r\n" +
                    "\ttblSubDetailGroup sdg6 on sdg6.GSubDetailID = Tr.GTafzilID6";
            this.ExecuteCommand(query);
        }
    }
}
