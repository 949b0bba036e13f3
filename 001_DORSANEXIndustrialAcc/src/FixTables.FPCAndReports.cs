/*
 * Updates the database schema for the FPC master and detail tables, the IndustrySanad table and
 * three production report procedures by sending fixed SQL statements one at a time through
 * ExecuteCommand. Alter_FPC adds uniqueidentifier key and optional link columns, makes the old int
 * key columns nullable, and then rewrites the FPC stored procedures to use the new columns.
 * Alter_Reports rewrites the production report procedures, and AlterTable_IndustrySanad makes the
 * same column change on IndustrySanad. ExecuteCommand opens the shared SqlCon connection, runs one
 * statement and closes it again. It catches any error, so a failing statement does not stop the
 * ones after it.
 */
using System.Data;
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAcc
{
    /// <summary>
    /// Summary description for FixTables.
    /// </summary>
    public partial class FixTables
    {
        #region private Methods

        /// <summary>
        /// Runs its statements in a fixed order: table columns first, then the procedures that name
        /// them. SQL Server rejects an ALTER PROCEDURE that names a column missing from an existing
        /// table, so moving a procedure above its column change would make that procedure fail. On
        /// a second run the ADD statements fail because the columns already exist, and that error
        /// is swallowed. The ALTER PROCEDURE statements succeed again, so running this more than
        /// once leaves the same end state.
        /// </summary>
        private void Alter_FPC()
		{
			// Reused for every statement; each assignment replaces the previous text before it is
			// executed.
			string SqlStr;
            // Added as NULL so existing FPCMaster rows need no value. usp_FPCMasterInsert and
            // usp_FPCMasterSelect below rely on this GUID column.
            SqlStr = "ALTER TABLE dbo.FPCMaster ADD GkalaID uniqueidentifier NULL";
            ExecuteCommand(SqlStr);
            // The rewritten usp_FPCMasterInsert no longer supplies kalaID. The old int column must
            // accept NULL, or new master rows would be rejected by a NOT NULL constraint.
            SqlStr = "ALTER TABLE dbo.FPCMaster ALTER COLUMN kalaID int NULL";
            ExecuteCommand(SqlStr);

            // Both columns are added in one statement. If either one already exists, the whole
            // statement fails and neither is added.
            SqlStr = "ALTER TABLE dbo.FPCDetail ADD GFPCMasterID uniqueidentifier NULL,\r\n" +
                                                 "\t                                                 GFormulaID uniqueidentifier NULL";
            ExecuteCommand(SqlStr);
            // Made nullable for the same reason as kalaID: usp_FPCDetailInsert fills only
            // GFPCMasterID, not the int FPCMasterID.
            SqlStr = "ALTER TABLE dbo.FPCDetail ALTER COLUMN FPCMasterID int NULL";
            ExecuteCommand(SqlStr);

            // Deletes a single detail row by its GUID key. It affects nothing when no row matches,
            // and it does not error.
            SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailDelete] (\r\n" +
                                                "\t@GFPCDetailID uniqueidentifier\r\n" +
                                                ")\r\n" +
                                                "AS\r\n\r\n" +
                                                "SET NOCOUNT ON\r\n\r\n" +
                                                "DELETE FROM\r\n" +
                                                "\t[FPCDetail]\r\n" +
                                                "WHERE\r\n" +
                                                "\t[GFPCDetailID] = @GFPCDetailID";
            ExecuteCommand(SqlStr);

            // Four optional link columns for the master. They are nullable, so existing rows keep
            // NULL until a value is saved through usp_FPCMasterUpdate.
            SqlStr = "ALTER TABLE dbo.FPCMaster ADD\r\n" +
                                                 "\tGSaleRequestID uniqueidentifier NULL,\r\n" +
                                                 "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                                                 "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                                                 "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(SqlStr);

            // The same four link columns on FPCDetail, so a detail row can carry its own links
            // separately from its master.
            SqlStr = "ALTER TABLE dbo.FPCDetail ADD\r\n" +
                                                 "\tGSaleRequestID uniqueidentifier NULL,\r\n" +
                                                 "\tCenterProjectId1 uniqueidentifier NULL,\r\n" +
                                                 "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                                                 "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(SqlStr);

            // Removes every detail row of one master. usp_FPCMasterDelete removes only the
            // FPCMaster row, so both procedures are needed to clear a master and its details.
            SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailDeleteByMasterID] (\r\n" +
                                                "\t@GFPCMasterID uniqueidentifier\r\n" +
                                                ")\r\n" +
                                                "AS\r\n\r\n" +
                                                "SET NOCOUNT ON\r\n\r\n" +
                                                "DELETE FROM\r\n" +
                                                "\t[FPCDetail]\r\n" +
                                                "WHERE\r\n" +
                                                "\t[GFPCMasterID] = @GFPCMasterID";
            ExecuteCommand(SqlStr);

            // decimal(20, 8) holds 12 digits before the point and 8 after, for example
            // 123456789012.12345678. The insert and update procedures declare @DisplacmentAmount
            // with the same precision, so values are not rounded when passed in.
            SqlStr = "ALTER TABLE FPCDetail ALTER COLUMN DisplacmentAmount decimal(20, 8) ";
            ExecuteCommand(SqlStr);

            // The procedure creates the detail key with NEWID() and returns it by selecting it
            // back as a one-row, one-column result, so the caller reads the new GFPCDetailID from
            // that result. The four trailing parameters default to NULL, so a call that omits them
            // stores NULL in those columns.
            SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailInsert] (\r\n" +
                	"\t@GFPCMasterID uniqueidentifier,\r\n" +
                	"\t@OperationNo nvarchar(10),\r\n" +
                	"\t@OperationTypeCode tinyint,\r\n" +
                	"\t@Description nvarchar(50),\r\n" +
                	"\t@GFormulaID uniqueidentifier,\r\n" +
                	"\t@ExecuteTime nvarchar(8),\r\n" +
                	"\t@DisplacmentAmount decimal(20, 8),\r\n" +
                	"\t@DisplacmentType tinyint,\r\n" +
                    "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                    "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                    "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                    "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "DECLARE @GFPCDetailID Uniqueidentifier\r\n" +
                    "SET @GFPCDetailID = NEWID()\r\n" +
                    "\r\n" +
                    "INSERT INTO [FPCDetail] (\r\n" +
                	"\t[GFPCDetailID],\r\n" +
                	"\t[GFPCMasterID],\r\n" +
                	"\t[OperationNo],\r\n" +
                	"\t[OperationTypeCode],\r\n" +
                	"\t[Description],\r\n" +
                	"\t[GFormulaID],\r\n" +
                	"\t[ExecuteTime],\r\n" +
                	"\t[DisplacmentAmount],\r\n" +
                	"\t[DisplacmentType],\r\n" +
                    "    [GSaleRequestID],\r\n" +
                    "    [CenterProjectId1],\r\n" +
                    "    [CenterProjectId2],\r\n" +
                    "    [MasrafUnitId]\r\n" +
                    ") VALUES (\r\n" +
                	"\t@GFPCDetailID,\r\n" +
                	"\t@GFPCMasterID,\r\n" +
                	"\t@OperationNo,\r\n" +
                	"\t@OperationTypeCode,\r\n" +
                	"\t@Description,\r\n" +
                	"\t@GFormulaID,\r\n" +
                	"\t@ExecuteTime,\r\n" +
                	"\t@DisplacmentAmount,\r\n" +
                	"\t@DisplacmentType,\r\n" +
                    "    @GSaleRequestID,\r\n" +
                    "    @CenterProjectId1,\r\n" +
                    "    @CenterProjectId2,\r\n" +
                    "    @MasrafUnitId\r\n" +
                    ")\r\n" +
                    "\r\n" +
                    "SELECT @GFPCDetailID AS GFPCDetailID";
            ExecuteCommand(SqlStr);

            // The INNER JOIN to OperationType drops any detail whose OperationTypeCode has no
            // OperationType row. The LEFT OUTER JOINs keep the detail and return NULL codes and
            // names when a formula, sale request, center project or MasrafUnit id is unset or has
            // no match. View_CenterProjects is joined twice under the aliases Vcp1 and Vcp2, so
            // CenterProjectId1 and CenterProjectId2 each resolve to their own code and name
            // columns.
            SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailSelect] (\r\n" +
                	"\t@GFPCDetailID uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "\r\n" +
                    "SELECT     dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName, \r\n" +
                    "          Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, \r\n" +
                    "          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                    "FROM         dbo.FPCDetail INNER JOIN\r\n" +
                    "          dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN\r\n" +
                    "          dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN\r\n" +
                    "     dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                    "     dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                    "     dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                    "     dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                    "WHERE\r\n" +
                	"\t[GFPCDetailID] = @GFPCDetailID";
            ExecuteCommand(SqlStr);

			// The same column list and joins as usp_FPCDetailSelect, without a filter, so every
			// detail that has a matching OperationType is returned.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailSelectAll]\r\n" +
                " AS\r\n" +
                "\r\n" +
                "SET NOCOUNT ON\r\n" +
                "\r\n" +
                "SELECT      dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName, \r\n" +
                "          Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, \r\n" +
                "          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM         dbo.FPCDetail INNER JOIN\r\n" +
                "          dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN\r\n" +
                "          dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN\r\n" +
                "     dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "     dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "     dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "     dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId";
			ExecuteCommand(SqlStr);
            
			// The same projection, limited to the details of one master by GFPCMasterID. If the
			// master has no details, or a GUID that matches nothing is passed, the result is an
			// empty set.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailSelectAllByFPCMasterID](\r\n" +
               	"\t\t@GFPCMasterID uniqueidentifier\r\n" +
               	")\r\n" +
               	" AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName, \r\n" +
               	"    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, \r\n" +
               	"    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
               	"FROM   dbo.FPCDetail INNER JOIN\r\n" +
               	"    dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN\r\n" +
               	"    dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN\r\n" +
               	"    dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
               	"    dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
               	"    dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
               	"    dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId\r\n" +
               	"WHERE     (dbo.FPCDetail.GFPCMasterID = @GFPCMasterID)";
			ExecuteCommand(SqlStr);
            
			// Every column is overwritten. Because the last four parameters default to NULL, a
			// call that leaves them out clears any stored links on that row instead of keeping
			// them.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCDetailUpdate] (\r\n" +
               	"\t@GFPCDetailID uniqueidentifier,\r\n" +
               	"\t@GFPCMasterID uniqueidentifier,\r\n" +
               	"\t@OperationNo nvarchar(10),\r\n" +
               	"\t@OperationTypeCode tinyint,\r\n" +
               	"\t@Description nvarchar(50),\r\n" +
               	"\t@GFormulaID uniqueidentifier,\r\n" +
               	"\t@ExecuteTime nvarchar(8),\r\n" +
               	"\t@DisplacmentAmount decimal(20, 8),\r\n" +
               	"\t@DisplacmentType tinyint,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "\r\n" +
                "SET NOCOUNT ON\r\n" +
                "\r\n" +
                "UPDATE\r\n" +
               "\t[FPCDetail]\r\n" +
               "SET\r\n" +
               "\t[GFPCMasterID] = @GFPCMasterID,\r\n" +
               "\t[OperationNo] = @OperationNo,\r\n" +
               "\t[OperationTypeCode] = @OperationTypeCode,\r\n" +
               "\t[Description] = @Description,\r\n" +
               "\t[GFormulaID] = @GFormulaID,\r\n" +
               "\t[ExecuteTime] = @ExecuteTime,\r\n" +
               "\t[DisplacmentAmount] = @DisplacmentAmount,\r\n" +
               "\t[DisplacmentType] = @DisplacmentType,\r\n" +
               "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
               "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
               "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
               "    [MasrafUnitId] = @MasrafUnitId\r\n" +
               "WHERE\r\n" +
               "\t[GFPCDetailID] = @GFPCDetailID";
			ExecuteCommand(SqlStr);
			
			// Deletes only the master row. Its detail rows are removed through
			// usp_FPCDetailDeleteByMasterID.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCMasterDelete] (\r\n" +
               	"\t@GFPCMasterID uniqueidentifier\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"DELETE FROM\r\n" +
               	"\t[FPCMaster]\r\n" +
               	"WHERE\r\n" +
               	"\t[GFPCMasterID] = @GFPCMasterID";
			ExecuteCommand(SqlStr);

			// Creates the master key with NEWID() and returns it as a one-row result. The int
			// kalaID is not set here, which is why that column was made nullable above.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCMasterInsert] (\r\n" +
                "\t@DiagramNo nvarchar(10),\r\n" +
                "\t@Title nvarchar(100),\r\n" +
                "\t@GKalaID uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
            ")\r\n" +
            "AS\r\n" +
            "\r\n" +
            "SET NOCOUNT ON\r\n" +
            "DECLARE @GFPCMasterID uniqueidentifier\r\n" +
            "SET @GFPCMasterID = NEWID()\r\n" +
            "\r\n" +
            "INSERT INTO [FPCMaster] (\r\n" +
                "\t[GFPCMasterID],\r\n" +
                "\t[DiagramNo],\r\n" +
                "\t[Title],\r\n" +
                "\t[GKalaID],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "\t@GFPCMasterID,\r\n" +
                "\t@DiagramNo,\r\n" +
                "\t@Title,\r\n" +
                "\t@GKalaID,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "\r\n" +
                "SELECT @GFPCMasterID AS GFPCMasterID";
			ExecuteCommand(SqlStr);
			
			// The INNER JOIN on GKalaID means a master whose GKalaID is NULL or matches no tblKala
			// row is not returned, even though the row exists. The optional links are left-joined
			// the same way as in the detail selects.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCMasterSelect] (\r\n" +
               	"\t@GFPCMasterID uniqueidentifier\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT dbo.FPCMaster.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,\r\n" +
               	"     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, \r\n" +
               	"          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
               	"FROM   dbo.FPCMaster INNER JOIN dbo.tblKala ON dbo.FPCMaster.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_SaleRequestMaster AS Sr ON FPCMaster.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_CenterProjects AS Vcp1 ON FPCMaster.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_CenterProjects AS Vcp2 ON FPCMaster.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
               	"     dbo.MasrafUnit AS Mu ON FPCMaster.MasrafUnitId = Mu.MasrafUnitId\r\n" +
               	"WHERE\r\n" +
               	"\t[GFPCMasterID] = @GFPCMasterID";
			ExecuteCommand(SqlStr);
			
			// The same joins as usp_FPCMasterSelect without the key filter, so masters lacking a
			// matching tblKala row are left out here too.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCMasterSelectAll] AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT dbo.FPCMaster.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,\r\n" +
               	"     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, \r\n" +
               	"     Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
               	"FROM   dbo.FPCMaster INNER JOIN dbo.tblKala ON dbo.FPCMaster.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_SaleRequestMaster AS Sr ON FPCMaster.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_CenterProjects AS Vcp1 ON FPCMaster.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
               	"     dbo.View_CenterProjects AS Vcp2 ON FPCMaster.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
               	"     dbo.MasrafUnit AS Mu ON FPCMaster.MasrafUnitId = Mu.MasrafUnitId";
			ExecuteCommand(SqlStr);
			
			// As with usp_FPCDetailUpdate, omitting the four optional parameters writes NULL over
			// the stored links.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_FPCMasterUpdate] \r\n" +
               	"(\r\n" +
               	"\t@GFPCMasterID uniqueidentifier,\r\n" +
               	"\t@DiagramNo nvarchar(10),\r\n" +
               	"\t@Title nvarchar(100),\r\n" +
               	"\t@GKalaID uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"UPDATE\r\n" +
               	"\t[FPCMaster]\r\n" +
               	"SET\r\n" +
               	"\t[DiagramNo] = @DiagramNo,\r\n" +
               	"\t[Title] = @Title,\r\n" +
               	"\t[GKalaID] = @GKalaID,\r\n" +
                "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
                "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                "    [MasrafUnitId] = @MasrafUnitId\r\n" +
               	"WHERE\r\n" +
               	"\t[GFPCMasterID] = @GFPCMasterID";
			ExecuteCommand(SqlStr);
		}
  
		/// <summary>
		/// Rewrites the report procedures. The detail report is first created, then altered, so it
		/// ends up with the final body whether or not it already existed.
		/// </summary>
		private void Alter_Reports()
		{
			string SqlStr;
			
			// Rows are grouped by warehouse, formula and product attributes, and Amount, scaled
			// amount, cost and secondary quantity are summed. AmountScale multiplies each Amount
			// by the product's SCALE before summing: amounts 10 and 4 with SCALE 2.5 give 35.
			// InvKalaMix joins the two codes with an underscore, for example InvCode 01 and KalaNo
			// 123 give 01_123. The optional filters sit in HAVING and work because GInvID and
			// GKalaID are grouping columns. Passing NULL for @GInvId or @GKalaId drops that
			// filter, while BETWEEN includes both date bounds.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_ProductionSelectReport] \r\n" +
               "(\r\n" +
               	"\t@FromDate datetime,\r\n" +
               	"\t@ToDate datetime,\r\n" +
               	"\t@GKalaId uniqueidentifier,\r\n" +
               	"\t@GInvId uniqueidentifier\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT  dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, SUM(dbo.Production.Amount) AS Amount, dbo.tblInv.InvCode + '_' + kala.KalaNo AS InvKalaMix,\r\n" +
               "        kala.KalaNo AS ProductCode, kala.KalaName AS ProductName, kala.vahed1 AS ProductUnit, dbo.Production.GInvID, kala.GKalaID, SUM(dbo.Production.Amount * Kala.SCALE) AS AmountScale, \r\n" +
               "        SUM(dbo.View_SanadKala.VaredePrice) AS FinalizeCost, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1, \r\n" +
               "        kala.name1, kala.code2, kala.name2, kala.code3, kala.name3, kala.code4, kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(dbo.Production.SecUnitQuantity) AS SecUnitQuantity\r\n" +
               "FROM  dbo.Production LEFT OUTER JOIN \r\n" +
               "        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
               "        dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN\r\n" +
               "        dbo.View_KalaServiceWithGroup AS kala ON dbo.Production.GProductId = kala.GKalaID LEFT OUTER JOIN\r\n" +
               "        dbo.View_SanadKala ON dbo.Production.GProductionId = dbo.View_SanadKala.GOperID AND \r\n" +
               "        dbo.Production.GProductId = dbo.View_SanadKala.GKalaID LEFT OUTER JOIN\r\n" +
               "        dbo.tblSecondaryUnits ON dbo.Production.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID\r\n" +
               "WHERE  (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate)\r\n" +
               "GROUP BY dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, kala.KalaNo, kala.KalaName, kala.vahed1, dbo.Production.GInvID, \r\n" +
               "        kala.GKalaID, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1, kala.name1, kala.code2, kala.name2, \r\n" +
               "        kala.code3, kala.name3, kala.code4, kala.name4, dbo.tblSecondaryUnits.SecUnitName, kala.SCALE\r\n" +
               "HAVING      \r\n" +
               	"\t(dbo.Production.GInvID = @GInvId OR @GInvId IS NULL) \r\n" +
               	"\tAND \r\n" +
               	"\t(Kala.GKalaID = @GKalaID OR @GKalaID IS NULL)";
			ExecuteCommand(SqlStr);
			
			// Sums ingredient amounts and their SaderePrice for one product and one warehouse in a
			// date range. Unlike the report above, @GKalaId and @GInvId are compared with plain
			// equality, so passing NULL for either matches no rows. The INNER JOINs also drop any
			// ingredient that has no matching View_SanadKala row.
			SqlStr = "ALTER PROCEDURE [dbo].[usp_ProductionIngredientsSelectReportByData] \r\n" +
               "(\r\n" +
               	"\t@FromDate datetime,\r\n" +
               	"\t@ToDate datetime,\r\n" +
               	"\t@GKalaId uniqueidentifier,\r\n" +
               	"\t@GInvId uniqueidentifier\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT SUM(PIS.Amount) AS Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, \r\n" +
               	"       SUM(dbo.View_SanadKala.SaderePrice) AS ArzeshTaghribi\r\n" +
               	"FROM   dbo.Production INNER JOIN\r\n" +
               	"    dbo.ProductionIngredients AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN\r\n" +
               	"    dbo.tblKala ON PIS.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n" +
               	"    dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
               	"    dbo.View_SanadKala ON PIS.GProductionId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID\r\n" +
               	"WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID) AND (dbo.Production.GInvID = @GInvId)\r\n" +
               	"GROUP BY dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName";
			ExecuteCommand(SqlStr);
			
			// CREATE succeeds only when the procedure does not exist yet. If it does exist, the
			// error is swallowed by ExecuteCommand, and the ALTER below sets the body in both
			// cases.
			SqlStr = "CREATE PROCEDURE [dbo].[usp_ProductionSelectDetailReport] \r\n" +
               	"(\r\n" +
               	"\t@FromDate datetime,\r\n" +
               	"\t@ToDate datetime,\r\n" +
               	"\t@GKalaId uniqueidentifier,\r\n" +
               	"\t@GInvId uniqueidentifier\r\n" +
               	")\r\n" +
               	"AS\r\n" +
               	"\r\n" +
               	"SET NOCOUNT ON\r\n" +
               	"\r\n" +
               	"SELECT * FROM dbo.View_Production";
			ExecuteCommand(SqlStr);

            // OUTER APPLY keeps every View_Production row in range. FinalizeCost is NULL when no
            // View_SanadKala row matches on all six conditions, and the production row repeats
            // once per match when several do. The warehouse and product filters are optional in
            // the same way as in usp_ProductionSelectReport: NULL disables them.
            SqlStr = "ALTER PROCEDURE [dbo].[usp_ProductionSelectDetailReport] \r\n" +
                "(\r\n" +
                    "\t@FromDate datetime,\r\n" +
                    "\t@ToDate datetime,\r\n" +
                    "\t@GKalaId uniqueidentifier,\r\n" +
                    "\t@GInvId uniqueidentifier\r\n" +
                    ")\r\n" +
                    "AS\r\n" +
                    "\r\n" +
                    "SET NOCOUNT ON\r\n" +
                    "\r\n" +
                    "SELECT GProductionId, ProductionId, GOperId, [ProductionType], ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount, FinancialYear, RadyabiNo, SefareshNo, \r\n" +
                    "\tGFormulaId, GInvID, GProductId, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, RealAmount, StatusCode, GKartSefareshId, GLastProductId, \r\n" +
                    "\tGAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, KalaNo, KalaName, vahed1, FaniNo, FormulaCode, FormulaName, InvCode, SecUnitName, InvName, WorkShiftTitle, CustNo, \r\n" +
                    "\tCustName, KartSefareshNo, LastProductCode, LastProductName, LastProductVahed, LastProductFaniNo, AccCode, AccName, SubDetailCode, SubDetailName, SubDetailCode5, SubDetailName5, \r\n" +
                    "\tSubDetailCode6, SubDetailName6, WorkStationCode, WorkStationName, MachineCode, MachineName, SetupTime, wFunction, CenterBaseCode, CenterBaseName, OperatorNames,\r\n" +
                    "\tCode1, Name1, Code2, Name2, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6, Scale, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4, barCode, FinalizeCost\r\n" +
                    "FROM  dbo.View_Production AS Wpd OUTER APPLY \r\n" +
                    "\t(SELECT VaredePrice AS FinalizeCost FROM dbo.View_SanadKala AS Snk WHERE Wpd.GOperID = Snk.GOperID AND GProductId = Snk.GKalaID \r\n" +
                    "\t\t\tAND Wpd.GInvID = Snk.GInvID AND Wpd.SefareshNo = Snk.SefareshNo AND Wpd.RadyabiNo = Snk.RadyabiNo AND Wpd.FinancialYear = Snk.FinancialYear) AS Sndk\r\n" +
                    "WHERE  ProductionDate BETWEEN @FromDate AND @ToDate\r\n" +
                    "    AND (Wpd.GInvID = @GInvId OR @GInvId IS NULL) \r\n" +
                    "\tAND (Wpd.GProductId = @GKalaID OR @GKalaID IS NULL)";
            ExecuteCommand(SqlStr);
        }
        /// <summary>
        /// Makes the same key change on IndustrySanad as on FPCMaster: it adds a GUID column, then
        /// lets the old int column accept NULL. On a repeated run the ADD fails quietly and the
        /// nullability change runs again without harm.
        /// </summary>
        private void AlterTable_IndustrySanad()
		{
			string SqlStr;
			// Nullable, so existing IndustrySanad rows stay valid without a value.
			SqlStr = "ALTER TABLE IndustrySanad ADD GSanadId uniqueidentifier NULL";
			ExecuteCommand(SqlStr);
			// Rows written with only GSanadId would otherwise break a NOT NULL rule on the int
			// SanadId.
			SqlStr = "ALTER TABLE IndustrySanad ALTER COLUMN SanadId int NULL";
			ExecuteCommand(SqlStr);
		}

        /// <summary>
        /// Runs one statement on the shared SqlCon connection. It returns true on success and false
        /// when anything fails, including opening the connection. No exception escapes, and the
        /// connection is closed after every call, so each statement opens it again.
        /// </summary>
        private bool ExecuteCommand(string Command)
        {
            // Starts as true and is turned false only in the catch block.
            bool returnvalue = true;
            try
            {
                // ExecuteNonQuery runs the whole text as one batch. Each CREATE or ALTER PROCEDURE
                // is sent alone, since SQL Server requires such a statement to be the first in its
                // batch.
                SqlCommand sqlcom = new SqlCommand(Command, SqlCon);
                // Opens the connection only when it is not already open, so a caller that left it
                // open is not made to fail on a second Open.
                if (SqlCon.State != ConnectionState.Open) SqlCon.Open();
                sqlcom.ExecuteNonQuery();
            }
            catch
            {
                // Any error, such as adding a column that already exists, becomes false here. The
                // next statement in the calling method still runs.
                returnvalue = false;
            }
            finally
            {
                // Closes the connection after success or failure, so SqlCon is left closed when
                // this returns.
                if (SqlCon.State != ConnectionState.Closed) SqlCon.Close();
            }
            // Reports whether this single statement ran without error.
            return returnvalue;

        }

        #endregion private Methods

    }
}
