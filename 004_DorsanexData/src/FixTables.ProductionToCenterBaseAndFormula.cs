/*
 * Brings existing production and formula tables up to a newer schema by sending fixed SQL batches
 * through ExecuteCommand, one step per call. Each method first reshapes its table by widening,
 * padding, dropping and adding columns, and then rewrites the stored procedures that insert,
 * update and read those rows so they match the new columns. ProductionToCenterBase,
 * ProductionToWorkStation, the new ProductionToOperator table and Formula all gain the same four
 * nullable links: a sale request, two center projects and a MasrafUnit. The read procedures
 * resolve these links through left outer joins, so a row whose links are null still comes back.
 * Within each method the order of calls matters, because later statements name columns or
 * constraints that earlier ones create or remove.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Widens the two function columns to twelve characters and left-pads the old ten-character
        /// values. It then replaces two price columns with the four link columns and redefines the
        /// select, insert and update procedures. Last, it deletes center rows that belong to
        /// productions flagged HavePeymankar.
        /// </summary>
        private void Alter_ProductionToCenterBase()
        {
            // The columns are widened in their own batch before any padding runs, because a
            // twelve-character value cannot be stored until the column allows it.
            string cmdText =
                "ALTER TABLE ProductionToCenterBase ALTER COLUMN PersonelFunction NVARCHAR(12)\r\n" +
                "ALTER TABLE ProductionToCenterBase ALTER COLUMN MachineFunction NVARCHAR(12)";
            ExecuteCommand(cmdText);

            // RIGHT of '0000' plus a ten-character value keeps the last twelve characters, which
            // adds exactly two leading zeros. For example, '0123456789' becomes '00000123456789'
            // (14 characters), and the right twelve are '000123456789'. Only values of length 10
            // are touched, so values that are already padded, or of another length, stay as they
            // are.
            cmdText =
                "UPDATE [ProductionToCenterBase] SET MachineFunction = RIGHT('0000' + MachineFunction, 12) WHERE LEN(MachineFunction) = 10\r\n" +
                "UPDATE [ProductionToCenterBase] SET PersonelFunction = RIGHT('0000' + PersonelFunction, 12) WHERE LEN(PersonelFunction) = 10";
            ExecuteCommand(cmdText);

            // SQL Server refuses to drop a column while a default constraint is bound to it, so
            // both defaults must go before the DROP COLUMN below.
            cmdText =
                "ALTER TABLE dbo.ProductionToCenterBase\r\n" +
                "	DROP CONSTRAINT DF_ProductionToCenterBase_SarbarPrice\r\n" +
                "ALTER TABLE dbo.ProductionToCenterBase\r\n" +
                "	DROP CONSTRAINT DF_ProductionToCenterBase_DastmozdPrice";
            ExecuteCommand(cmdText);

            // Runs only after the constraints above are gone. Both price columns are removed in
            // one statement.
            cmdText = "ALTER TABLE dbo.ProductionToCenterBase DROP COLUMN SarbarPrice, DastmozdPrice";
            ExecuteCommand(cmdText);

            // All four links are nullable, so existing rows get NULL in them and need no backfill.
            cmdText =
                "ALTER TABLE dbo.ProductionToCenterBase ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // ALTER PROCEDURE must be the first statement in its batch, which is why each
            // procedure gets its own ExecuteCommand call. The inner join on tblCenterBase drops
            // any row whose GCbId has no match there. The left outer joins keep rows whose
            // sale-request, project or MasrafUnit links are null, and return NULL for those
            // looked-up columns.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseSelectAllByProductionId]\r\n" +
                "	(@GProductionId uniqueidentifier)\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                " SELECT ProductionToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName,\r\n" +
                "     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM   dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GCbId LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON ProductionToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON ProductionToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON ProductionToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON ProductionToCenterBase.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "    WHERE  GProductionId = @GProductionId";
            ExecuteCommand(cmdText);

            // The new row's key is made with NEWID inside the procedure and returned by the final
            // SELECT as a one-row, one-column result. The four link parameters default to NULL, so
            // callers that pass only the original five arguments still work.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseInsert] (\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@GCbId uniqueidentifier,\r\n" +
                "	@PersonelFunction nvarchar(12),\r\n" +
                "	@MachineFunction nvarchar(12),\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GProductionToCenterBaseId uniqueidentifier\r\n" +
                "SET @GProductionToCenterBaseId = NEWID()\r\n" +
                "INSERT INTO [ProductionToCenterBase] (\r\n" +
                "	[GProductionToCenterBaseId],\r\n" +
                "	[GProductionId],\r\n" +
                "	[GCbId],\r\n" +
                "	[PersonelFunction],\r\n" +
                "	[MachineFunction],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionToCenterBaseId,\r\n" +
                "	@GProductionId,\r\n" +
                "	@GCbId,\r\n" +
                "	@PersonelFunction,\r\n" +
                "	@MachineFunction,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "SELECT @GProductionToCenterBaseId AS GProductionToCenterBaseId";
            ExecuteCommand(cmdText);

            // This update sets only the production, center and two function columns. The link
            // columns written by the insert procedure keep whatever value they already hold.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseUpdate] (\r\n" +
                "	@GProductionToCenterBaseId uniqueidentifier,\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@GCbId uniqueidentifier,\r\n" +
                "	@PersonelFunction nvarchar(12),\r\n" +
                "	@MachineFunction nvarchar(12)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "	[ProductionToCenterBase]\r\n" +
                "SET\r\n" +
                "	[GProductionId] = @GProductionId,\r\n" +
                "	[GCbId] = @GCbId,\r\n" +
                "	[PersonelFunction] = @PersonelFunction,\r\n" +
                "	[MachineFunction] = @MachineFunction\r\n" +
                "WHERE [GProductionToCenterBaseId] = @GProductionToCenterBaseId";
            ExecuteCommand(cmdText);

            // Runs last, after the schema changes. It removes every center row whose production
            // has HavePeymankar = 1, using a subquery on Production.
            cmdText = "DELETE FROM ProductionToCenterBase WHERE GProductionId IN (SELECT GProductionId FROM Production WHERE HavePeymankar = 1)";
            ExecuteCommand(cmdText);
        }
        /// <summary>
        /// Pads the workstation function and setup-time values to their new widths and adds the
        /// four link columns. It swaps three old id columns for service, time-range, amount and
        /// employee columns. Then it redefines the insert and select procedures and creates a
        /// delete-by-production procedure.
        /// </summary>
        private void Alter_ProductionToWorkStation()
        {
            // The widening must come before the padding in the next batch, or the padded values
            // would not fit.
            string cmdText =
                "ALTER TABLE ProductionToWorkStation ALTER COLUMN wFunction NVARCHAR(10)\r\n" +
                "ALTER TABLE ProductionToWorkStation ALTER COLUMN SetupTime NVARCHAR(7)";
            ExecuteCommand(cmdText);

            // '00' is put before the value only when it is exactly two characters short. For
            // example, an 8-character wFunction becomes 10 characters and a 5-character SetupTime
            // becomes 7. Values of any other length are left as they are.
            cmdText =
                "UPDATE [ProductionToWorkStation] SET [wFunction] = '00' + [wFunction] WHERE LEN([wFunction]) = 8\r\n" +
                "UPDATE [ProductionToWorkStation] SET [SetupTime] = '00' + [SetupTime] WHERE LEN([SetupTime]) = 5";
            ExecuteCommand(cmdText);

            // These nullable links match the ones added to ProductionToCenterBase, so both read
            // procedures join the same sale-request, project and MasrafUnit sources.
            cmdText =
                "ALTER TABLE dbo.ProductionToWorkStation ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // After this drop, rows reach the production, workstation and machine only through
            // GProductionId, GWorkStationId and GMachineId, which are the columns the procedures
            // below use.
            cmdText = "ALTER TABLE dbo.ProductionToWorkStation DROP COLUMN ProductionId, WorkStationId, MachineId";
            ExecuteCommand(cmdText);

            // Adds the service link, a from/to time pair as eight-character strings, and two
            // decimal(18, 2) amounts. All are nullable, so existing rows stay valid.
            cmdText =
                "ALTER TABLE dbo.ProductionToWorkStation ADD\r\n" +
                "	GServiceID uniqueidentifier NULL,\r\n" +
                "	FromTime nvarchar(8) NULL,\r\n" +
                "	ToTime nvarchar(8) NULL,\r\n" +
                "	StandardAmount decimal(18, 2) NULL,\r\n" +
                "	Amount decimal(18, 2) NULL";
            ExecuteCommand(cmdText);

            // This column is added in its own batch. The insert and select procedures below refer
            // to it, so it must exist before they are altered.
            cmdText = "ALTER TABLE dbo.ProductionToWorkStation ADD GEmpID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // Writes GEmpID and the service, time and amount columns added above. All the newer
            // parameters carry a default of NULL. Like the other insert
            // procedures, it makes the key with NEWID and returns it with a closing SELECT.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationInsert]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@GWorkStationId uniqueidentifier,\r\n" +
                "	@GMachineId uniqueidentifier,\r\n" +
                "	@wFunction nvarchar(10),\r\n" +
                "	@SetupTime nvarchar(7),\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL,\r\n" +
                "	@GServiceID uniqueidentifier = NULL,\r\n" +
                "	@FromTime nvarchar(8) = NULL,\r\n" +
                "	@ToTime nvarchar(8) = NULL,\r\n" +
                "	@StandardAmount decimal(18, 2) = NULL,\r\n" +
                "	@Amount decimal(18, 2) = NULL,\r\n" +
                "	@GEmpID uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GProductionToWorkStationId uniqueidentifier\r\n" +
                "SET @GProductionToWorkStationId = NEWID()\r\n" +
                "INSERT INTO [ProductionToWorkStation]\r\n" +
                "(\r\n" +
                "	[GProductionToWorkStationId],\r\n" +
                "	[GProductionId],\r\n" +
                "	[GWorkStationId],\r\n" +
                "	[GMachineId],\r\n" +
                "	[GEmpID],\r\n" +
                "	[wFunction],\r\n" +
                "	[SetupTime],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId],\r\n" +
                "	[GServiceID],\r\n" +
                "	[FromTime],\r\n" +
                "	[ToTime],\r\n" +
                "	[StandardAmount],\r\n" +
                "	[Amount]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionToWorkStationId,\r\n" +
                "	@GProductionId,\r\n" +
                "	@GWorkStationId,\r\n" +
                "	@GMachineId,\r\n" +
                "	@GEmpID,\r\n" +
                "	@wFunction,\r\n" +
                "	@SetupTime,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId,\r\n" +
                "	@GServiceID,\r\n" +
                "	@FromTime,\r\n" +
                "	@ToTime,\r\n" +
                "	@StandardAmount,\r\n" +
                "	@Amount\r\n" +
                ")\r\n" +
                "SELECT @GProductionToWorkStationId AS GProductionToWorkStationId";
            ExecuteCommand(cmdText);

            // Every lookup is a left outer join, so a workstation row is returned even when its
            // machine, workstation, employee, service or link is missing. EmpFullName joins name
            // and family with a space; if either is NULL, the result is NULL under the default
            // concatenation setting.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationSelectAllByProductionId]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT Pts.*, Mc.MachineCode, Mc.MachineName, Ws.WorkStationCode, Ws.WorkStationName, SI.ServiceCode, SI.ServiceName, SI.vahed1, SI.Barcode,\r\n" +
                "	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Emp.EmpCode, Emp.EmpName + N' ' + Emp.EmpFamily AS EmpFullName\r\n" +
                "FROM dbo.ProductionToWorkStation AS Pts LEFT OUTER JOIN\r\n" +
                "	dbo.WorkStation AS Ws ON Pts.GWorkStationId = Ws.GWorkStationId LEFT OUTER JOIN\r\n" +
                "	dbo.Machine AS Mc ON Pts.GMachineId = Mc.GMachineId LEFT OUTER JOIN\r\n" +
                "	dbo.tblEmploy AS Emp ON Pts.GEmpId = Emp.GEmpId LEFT OUTER JOIN\r\n" +
                "	dbo.ServiceInfo AS SI ON Pts.GServiceID = SI.GServiceID LEFT OUTER JOIN\r\n" +
                "	dbo.View_SaleRequestMaster AS Sr ON Pts.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "	dbo.View_CenterProjects AS Vcp1 ON Pts.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "	dbo.View_CenterProjects AS Vcp2 ON Pts.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "	dbo.MasrafUnit AS Mu ON Pts.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "WHERE  GProductionId = @GProductionId";
            ExecuteCommand(cmdText);

            // This uses CREATE rather than ALTER, so it succeeds only if no procedure of this name
            // exists yet. It removes all workstation rows of one production in a single call.
            cmdText =
                "CREATE PROCEDURE [dbo].[usp_ProductionToWorkStationDeleteByGProductionId]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM dbo.ProductionToWorkStation WHERE GProductionId = @GProductionId";
            ExecuteCommand(cmdText);
        }
        /// <summary>
        /// Creates the operator table with an int identity column and a uniqueidentifier clustered
        /// primary key. It gives the key a NEWID default, resets both quantity columns to
        /// decimal(20, 8), then drops LossQuantity and adds the four link columns. Each step is its
        /// own batch, so every step sees the table as the previous step left it.
        /// </summary>
        private void Create_ProductionToOperator()
        {
            // The clustered primary key is the uniqueidentifier column, not the identity column.
            // ProductQuantity and LossQuantity are created NOT NULL here.
            string cmdText =
                "CREATE TABLE [dbo].[ProductionToOperator](\r\n" +
                "	[ProductionToOperatorID] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GProductionToOperatorID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GProductionID] [uniqueidentifier] NOT NULL,\r\n" +
                "	[GEmployID] [uniqueidentifier] NOT NULL,\r\n" +
                "	[ProductQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                "	[LossQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ProductionToOperator] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GProductionToOperatorID] ASC\r\n" +
                ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(cmdText);

            // With this default, an insert that leaves GProductionToOperatorID out still gets a
            // key value from newid().
            cmdText = "ALTER TABLE [dbo].[ProductionToOperator] ADD  CONSTRAINT [DF_ProductionToOperator_GProductionToOperatorID]  DEFAULT (newid()) FOR [GProductionToOperatorID]";
            ExecuteCommand(cmdText);

            // This sets both quantity columns to decimal(20, 8), which allows up to twelve digits
            // before the decimal point and eight after.
            cmdText =
                "ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN ProductQuantity decimal(20, 8) NOT NULL\r\n" +
                "ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN LossQuantity decimal(20, 8)";
            ExecuteCommand(cmdText);

            // This must follow the ALTER COLUMN above, since that statement still names
            // LossQuantity. From here on, only ProductQuantity is kept.
            cmdText = "ALTER TABLE dbo.ProductionToOperator DROP COLUMN LossQuantity";
            ExecuteCommand(cmdText);

            // These are the same four nullable links given to the other production tables.
            cmdText =
                "ALTER TABLE dbo.ProductionToOperator ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cmdText);
        }
        /// <summary>
        /// Extends Formula with secondary-unit, status, order, customer, last-product, estimate,
        /// link, description and date columns, and removes the old InvID and ProductId. It rebuilds
        /// the clustered primary key on GFormulaId. It then rewrites the insert, update and select
        /// procedures to read and write the full new column set.
        /// </summary>
        public void Alter_Formula()
        {
            // Both columns are nullable. SecUnitQuantity is widened again to decimal(20, 8) in a
            // later step, together with Amount.
            string cmdText =
                "ALTER TABLE dbo.Formula ADD\r\n" +
                "	                            GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                "	                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(cmdText);

            // Adding a NOT NULL column with a DEFAULT makes SQL Server fill every existing row
            // with 1. The column is tinyint, so it holds 0 to 255.
            cmdText = "ALTER TABLE dbo.Formula ADD FormulaStatusCode tinyint NOT NULL CONSTRAINT DF_Formula_FormulaStatusCode DEFAULT 1";
            ExecuteCommand(cmdText);

            // After this drop, the procedures reach the inventory and product only through GInvID
            // and GProductId.
            cmdText = "ALTER TABLE dbo.Formula DROP COLUMN InvID, ProductId";
            ExecuteCommand(cmdText);

            // Both links are nullable. The select procedure joins them with left outer joins, so a
            // formula without an order or customer is still returned.
            cmdText =
                "ALTER TABLE dbo.Formula ADD\r\n" +
                "	GProductionOrderId uniqueidentifier NULL,\r\n" +
                "	GCustomerID uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // The key must be dropped before a primary key of the same name can be added in the
            // next step.
            cmdText = "ALTER TABLE dbo.Formula DROP CONSTRAINT PK_Formula";
            ExecuteCommand(cmdText);

            // GFormulaId becomes the clustered primary key, and it is the column every Formula
            // procedure below filters on. The add fails if any GFormulaId values are duplicated or
            // null.
            cmdText =
                "ALTER TABLE dbo.Formula ADD CONSTRAINT\r\n" +
                "	PK_Formula PRIMARY KEY CLUSTERED\r\n" +
                "	(\r\n" +
                "	GFormulaId\r\n" +
                "	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(cmdText);

            // The select procedure joins this column to tblKala under the alias LastProduct. That
            // gives a second product lookup, separate from GProductId.
            cmdText = "ALTER TABLE dbo.Formula ADD GLastProductId uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // The scale is 0, so these estimates store whole numbers only; a value of 12.6 is
            // rounded to 13 when stored. The NOT NULL defaults fill existing rows with 0.
            cmdText =
                "ALTER TABLE dbo.Formula ADD\r\n" +
                "	EstMavadCost decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstMavadCost DEFAULT 0,\r\n" +
                "	EstDastmozd decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstDastmozd DEFAULT 0,\r\n" +
                "	EstSarbar decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstSarbar DEFAULT 0";
            ExecuteCommand(cmdText);

            // These are the same four nullable links as on the production tables. The Formula
            // procedures below give each of them a default of NULL.
            cmdText =
                "ALTER TABLE dbo.Formula ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cmdText);

            // Amount and SecUnitQuantity both become decimal(20, 8), matching the @Amount and
            // @SecUnitQuantity parameter types in the procedures below.
            cmdText =
                "ALTER TABLE [dbo].[Formula] ALTER COLUMN Amount decimal(20, 8)\r\n" +
                "ALTER TABLE [dbo].[Formula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(cmdText);

            // Added in its own batch, because a column cannot be referenced later in the same
            // batch that adds it.
            cmdText = "ALTER TABLE dbo.Formula ADD FormulaDesc nvarchar(500) NULL";
            ExecuteCommand(cmdText);

            // FormulaDate is stored as a ten-character string rather than a date type. It must
            // exist before the UPDATE below fills it.
            cmdText = "ALTER TABLE dbo.Formula ADD FormulaDate nvarchar(10) NULL";
            ExecuteCommand(cmdText);

            // Fills only rows that still have no date with one fixed string value. Rows that
            // already have a date keep it.
            cmdText = "UPDATE dbo.Formula SET FormulaDate = '1386/01/01' WHERE FormulaDate IS NULL";
            ExecuteCommand(cmdText);

            // Every parameter up to @GLastProductId is required, while the four link parameters
            // default to NULL. The new key is made with NEWID and returned in a column named
            // FormulaId, not GFormulaId.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_FormulaInsert]\r\n" +
                "(\r\n" +
                "	@FormulaCode nvarchar(20),\r\n" +
                "	@FormulaName nvarchar(50),\r\n" +
                "	@FormulaDesc nvarchar(500),\r\n" +
                "	@FormulaDate nvarchar(10),\r\n" +
                "	@GInvID uniqueidentifier,\r\n" +
                "	@GProductId uniqueidentifier,\r\n" +
                "	@Amount decimal(20, 8),\r\n" +
                "	@GKalaSecUnitID uniqueidentifier,\r\n" +
                "	@SecUnitQuantity decimal(20, 8),\r\n" +
                "    @FormulaStatusCode tinyint,\r\n" +
                "    @GProductionOrderId uniqueidentifier,\r\n" +
                "	@GCustomerID uniqueidentifier,\r\n" +
                "    @GLastProductId uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GFormulaId uniqueidentifier\r\n" +
                "SET @GFormulaId = NEWID()\r\n" +
                "INSERT INTO [Formula] (\r\n" +
                "	[GFormulaId],\r\n" +
                "	[FormulaCode],\r\n" +
                "	[FormulaName],\r\n" +
                "	[FormulaDesc],\r\n" +
                "	[FormulaDate],\r\n" +
                "	[GInvID],\r\n" +
                "	[GProductId],\r\n" +
                "	[Amount],\r\n" +
                "	[GKalaSecUnitID],\r\n" +
                "	[SecUnitQuantity],\r\n" +
                "    [FormulaStatusCode],\r\n" +
                "    [GProductionOrderId],\r\n" +
                "	[GCustomerID],\r\n" +
                "    [GLastProductId],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "	@GFormulaId,\r\n" +
                "	@FormulaCode,\r\n" +
                "	@FormulaName,\r\n" +
                "	@FormulaDesc,\r\n" +
                "	@FormulaDate,\r\n" +
                "	@GInvID,\r\n" +
                "	@GProductId,\r\n" +
                "	@Amount,\r\n" +
                "	@GKalaSecUnitID,\r\n" +
                "	@SecUnitQuantity,\r\n" +
                "    @FormulaStatusCode,\r\n" +
                "    @GProductionOrderId,\r\n" +
                "	@GCustomerID,\r\n" +
                "    @GLastProductId,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "SELECT @GFormulaId AS FormulaId";
            ExecuteCommand(cmdText);

            // Unlike the center-base update, this procedure rewrites every Formula column, the
            // four links included. A call that leaves out a link parameter therefore sets that
            // link to NULL.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_FormulaUpdate] (\r\n" +
                "	@GFormulaId uniqueidentifier,\r\n" +
                "	@FormulaCode nvarchar(20),\r\n" +
                "	@FormulaName nvarchar(50),\r\n" +
                "	@FormulaDesc nvarchar(500),\r\n" +
                "	@FormulaDate nvarchar(10),\r\n" +
                "	@GInvID uniqueidentifier,\r\n" +
                "	@GProductId uniqueidentifier,\r\n" +
                "	@Amount decimal(20, 8),\r\n" +
                "	@GKalaSecUnitID uniqueidentifier,\r\n" +
                "	@SecUnitQuantity decimal(20, 8),\r\n" +
                "    @FormulaStatusCode tinyint,\r\n" +
                "    @GProductionOrderId uniqueidentifier,\r\n" +
                "	@GCustomerID uniqueidentifier,\r\n" +
                "	@GLastProductId uniqueidentifier,\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "UPDATE\r\n" +
                "	[Formula]\r\n" +
                "SET\r\n" +
                "	[FormulaCode] = @FormulaCode,\r\n" +
                "	[FormulaName] = @FormulaName,\r\n" +
                "	[FormulaDesc] = @FormulaDesc,\r\n" +
                "	[FormulaDate] = @FormulaDate,\r\n" +
                "	[GInvID] = @GInvID,\r\n" +
                "	[GProductId] = @GProductId,\r\n" +
                "	[Amount] = @Amount,\r\n" +
                "	[GKalaSecUnitID] = @GKalaSecUnitID,\r\n" +
                "	[SecUnitQuantity] = @SecUnitQuantity,\r\n" +
                "    [FormulaStatusCode] = @FormulaStatusCode,\r\n" +
                "    [GProductionOrderId] = @GProductionOrderId,\r\n" +
                "	[GCustomerID] = @GCustomerID,\r\n" +
                "	[GLastProductId] = @GLastProductId,\r\n" +
                "    [GSaleRequestID] = @GSaleRequestID,\r\n" +
                "    [CenterProjectId1] = @CenterProjectId1,\r\n" +
                "    [CenterProjectId2] = @CenterProjectId2,\r\n" +
                "    [MasrafUnitId] = @MasrafUnitId\r\n" +
                "WHERE\r\n" +
                "	[GFormulaId] = @GFormulaId";
            ExecuteCommand(cmdText);

            // The inner joins on tblInv and tblKala mean a formula whose inventory or product is
            // missing returns no row at all. The other lookups are left outer joins and yield NULL
            // columns when their link is empty. Mu.MasrafUnitName is listed last, apart from
            // Mu.MasrafUnitCode, and readers that rely on column position see it in that place.
            cmdText =
                "ALTER PROCEDURE [dbo].[usp_FormulaSelect]\r\n" +
                "(\r\n" +
                "	@GFormulaId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode,\r\n" +
                "    dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName,\r\n" +
                "    dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate,\r\n" +
                "    LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, LastProduct.vahed1 AS LastProductVahed,\r\n" +
                "    LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1,\r\n" +
                "    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM  dbo.Formula INNER JOIN\r\n" +
                "    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                "    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN\r\n" +
                "    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN\r\n" +
                "    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN\r\n" +
                "    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN\r\n" +
                "    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "WHERE [GFormulaId] = @GFormulaId";
            ExecuteCommand(cmdText);
        }
    }
}
