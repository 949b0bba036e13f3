/*
 * These methods apply schema changes to four production and formula tables by passing one SQL
 * batch at a time to ExecuteCommand, and then alter the stored procedures that read and write
 * those tables. Within each method the statements run in sequence, so widening comes before
 * padding, constraint drops before column drops, and new columns before the procedures that name
 * them. Four tables receive the same four nullable link columns: GSaleRequestID, CenterProjectId1,
 * CenterProjectId2 and MasrafUnitId. Each select procedure joins those columns to sale-request,
 * center-project and MasrafUnit lookups to return their codes and names.
 */
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Windows;
using Janus.Windows.GridEX;
using JalnovoAccModel;
using DORSANEX.CommonLibrary;
using DORSANEX.IndustrialAccModel;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Reshapes ProductionToCenterBase through a fixed series of batches: widen and pad the two
        /// function columns, replace the two price columns with the link columns, then rewrite the
        /// select, insert and update procedures to match.
        /// </summary>
        private void Alter_ProductionToCenterBase()
        {
            // The widening runs before the padding update below so that the padded 12-character
            // values fit in the column.
            string query =
@"ALTER TABLE ProductionToCenterBase ALTER COLUMN PersonelFunction NVARCHAR(12)
ALTER TABLE ProductionToCenterBase ALTER COLUMN MachineFunction NVARCHAR(12)";
            ExecuteCommand(query);

            // RIGHT('0000' + value, 12) on a 10-character value adds two leading zeros; for
            // example '0123456789' becomes '00000123456789' (14 characters), and its right 12 are
            // '000123456789'. Values of any other length, and NULLs (LEN gives NULL, so the WHERE
            // fails), are left as they are.
            query =
@"UPDATE [ProductionToCenterBase] SET MachineFunction = RIGHT('0000' + MachineFunction, 12) WHERE LEN(MachineFunction) = 10
UPDATE [ProductionToCenterBase] SET PersonelFunction = RIGHT('0000' + PersonelFunction, 12) WHERE LEN(PersonelFunction) = 10";
            ExecuteCommand(query);

            // SQL Server refuses to drop a column while a default constraint is bound to it, so
            // both defaults are dropped before the columns in the next batch.
            query =
@"ALTER TABLE dbo.ProductionToCenterBase
	DROP CONSTRAINT DF_ProductionToCenterBase_SarbarPrice
ALTER TABLE dbo.ProductionToCenterBase
	DROP CONSTRAINT DF_ProductionToCenterBase_DastmozdPrice";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.ProductionToCenterBase DROP COLUMN SarbarPrice, DastmozdPrice";
            ExecuteCommand(query);

            // The new columns are nullable with no default, so existing rows simply hold NULL in
            // them.
            query =
@"ALTER TABLE dbo.ProductionToCenterBase ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            // The INNER JOIN to tblCenterBase drops any row whose GCbId has no match. The LEFT
            // OUTER JOINs keep rows whose link columns are NULL and return NULL codes and names
            // for them. View_CenterProjects is joined twice under separate aliases so that each
            // project column gets its own code and name pair.
            query =
@"ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseSelectAllByProductionId] 

	(@GProductionId uniqueidentifier) 
AS   
SET NOCOUNT ON
       
 SELECT ProductionToCenterBase.*, dbo.tblCenterBase.cbCode, dbo.tblCenterBase.cbName, 
     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.ProductionToCenterBase INNER JOIN dbo.tblCenterBase ON dbo.ProductionToCenterBase.GCbId = dbo.tblCenterBase.GCbId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionToCenterBase.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionToCenterBase.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionToCenterBase.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionToCenterBase.MasrafUnitId = Mu.MasrafUnitId
    WHERE  GProductionId = @GProductionId";
            ExecuteCommand(query);

            // The key is generated inside the procedure with NEWID and returned as a one-row
            // result named GProductionToCenterBaseId. The four link parameters default to NULL, so
            // a call that passes only the first four arguments still works.
            query =
@"ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseInsert] (
	@GProductionId uniqueidentifier,
	@GCbId uniqueidentifier,
	@PersonelFunction nvarchar(12),
	@MachineFunction nvarchar(12),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON
DECLARE @GProductionToCenterBaseId uniqueidentifier
SET @GProductionToCenterBaseId = NEWID()

INSERT INTO [ProductionToCenterBase] (
	[GProductionToCenterBaseId],
	[GProductionId],
	[GCbId],
	[PersonelFunction],
	[MachineFunction],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProductionToCenterBaseId,
	@GProductionId,
	@GCbId,
	@PersonelFunction,
	@MachineFunction,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GProductionToCenterBaseId AS GProductionToCenterBaseId";
            ExecuteCommand(query);

            // This update sets only the four original columns, so the link columns keep whatever
            // values the insert stored.
            query =
@"ALTER PROCEDURE [dbo].[usp_ProductionToCenterBaseUpdate] (
	@GProductionToCenterBaseId uniqueidentifier,
	@GProductionId uniqueidentifier,
	@GCbId uniqueidentifier,
	@PersonelFunction nvarchar(12),
	@MachineFunction nvarchar(12)
)
AS

SET NOCOUNT ON

UPDATE
	[ProductionToCenterBase]
SET
	[GProductionId] = @GProductionId,
	[GCbId] = @GCbId,
	[PersonelFunction] = @PersonelFunction,
	[MachineFunction] = @MachineFunction
WHERE [GProductionToCenterBaseId] = @GProductionToCenterBaseId";

            ExecuteCommand(query);
        }

        /// <summary>
        /// Reshapes ProductionToWorkStation: widen and pad two text columns, add the link, service,
        /// time, amount and employee columns, drop three old id columns, then rewrite the insert
        /// and select procedures and create a delete-by-production procedure.
        /// </summary>
        private void Alter_ProductionToWorkStation()
        {
            string query =
@"ALTER TABLE ProductionToWorkStation ALTER COLUMN wFunction NVARCHAR(10)
ALTER TABLE ProductionToWorkStation ALTER COLUMN SetupTime NVARCHAR(7)";
            ExecuteCommand(query);

            // A plain '00' prefix lifts 8-character wFunction values to 10 and 5-character
            // SetupTime values to 7; for example '12345678' becomes '0012345678'. Values of other
            // lengths are not changed, which matches the widths set just above.
            query =
@"UPDATE [ProductionToWorkStation] SET [wFunction] = '00' + [wFunction] WHERE LEN([wFunction]) = 8
UPDATE [ProductionToWorkStation] SET [SetupTime] = '00' + [SetupTime] WHERE LEN([SetupTime]) = 5";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.ProductionToWorkStation ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            // The procedures below refer to the G-prefixed identifier columns GWorkStationId and
            // GMachineId, not to these dropped columns.
            query =
@"ALTER TABLE dbo.ProductionToWorkStation DROP COLUMN ProductionId, WorkStationId, MachineId";
            ExecuteCommand(query);

            // All of these columns are nullable, so existing rows need no values for them.
            query =
@"ALTER TABLE dbo.ProductionToWorkStation ADD
	GServiceID uniqueidentifier NULL,
	FromTime nvarchar(8) NULL,
	ToTime nvarchar(8) NULL,
	StandardAmount decimal(18, 2) NULL,
	Amount decimal(18, 2) NULL";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.ProductionToWorkStation ADD GEmpID uniqueidentifier NULL";
            ExecuteCommand(query);

            // The new parameters, @GServiceID among them, default to NULL and are optional.
            query =
@"ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationInsert] 
(
	@GProductionId uniqueidentifier,
	@GWorkStationId uniqueidentifier,
	@GMachineId uniqueidentifier,
	@wFunction nvarchar(10),
	@SetupTime nvarchar(7),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
	@GServiceID uniqueidentifier = NULL,
	@FromTime nvarchar(8) = NULL,
	@ToTime nvarchar(8) = NULL,
	@StandardAmount decimal(18, 2) = NULL,
	@Amount decimal(18, 2) = NULL,
	@GEmpID uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GProductionToWorkStationId uniqueidentifier
SET @GProductionToWorkStationId = NEWID()

INSERT INTO [ProductionToWorkStation] 
(
	[GProductionToWorkStationId],
	[GProductionId],
	[GWorkStationId],
	[GMachineId],
	[GEmpID],
	[wFunction],
	[SetupTime],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
	[GServiceID],
	[FromTime],
	[ToTime],
	[StandardAmount],
	[Amount]
) VALUES (
	@GProductionToWorkStationId,
	@GProductionId,
	@GWorkStationId,
	@GMachineId,
	@GEmpID,
	@wFunction,
	@SetupTime,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
	@GServiceID,
	@FromTime,
	@ToTime,
	@StandardAmount,
	@Amount
)

SELECT @GProductionToWorkStationId AS GProductionToWorkStationId";
            ExecuteCommand(query);

            // Every join here is LEFT OUTER, so unlike the center-base select, a row is returned
            // even when its workstation, machine, employee or service has no match. EmpFullName
            // joins name and family with a space; under SQL Server's default null handling it
            // becomes NULL if either part is NULL.
            query =
@"ALTER PROCEDURE [dbo].[usp_ProductionToWorkStationSelectAllByProductionId] 
(
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT Pts.*, Mc.MachineCode, Mc.MachineName, Ws.WorkStationCode, Ws.WorkStationName, SI.ServiceCode, SI.ServiceName, SI.vahed1, SI.Barcode,
	Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, Emp.EmpCode, Emp.EmpName + N' ' + Emp.EmpFamily AS EmpFullName
FROM dbo.ProductionToWorkStation AS Pts LEFT OUTER JOIN
	dbo.WorkStation AS Ws ON Pts.GWorkStationId = Ws.GWorkStationId LEFT OUTER JOIN
	dbo.Machine AS Mc ON Pts.GMachineId = Mc.GMachineId LEFT OUTER JOIN
	dbo.tblEmploy AS Emp ON Pts.GEmpId = Emp.GEmpId LEFT OUTER JOIN
	dbo.ServiceInfo AS SI ON Pts.GServiceID = SI.GServiceID LEFT OUTER JOIN
	dbo.View_SaleRequestMaster AS Sr ON Pts.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp1 ON Pts.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
	dbo.View_CenterProjects AS Vcp2 ON Pts.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
	dbo.MasrafUnit AS Mu ON Pts.MasrafUnitId = Mu.MasrafUnitId
WHERE  GProductionId = @GProductionId";
            ExecuteCommand(query);

            // This procedure is created rather than altered, and it removes every workstation row
            // of the given production in one statement.
            query =
@"CREATE PROCEDURE [dbo].[usp_ProductionToWorkStationDeleteByGProductionId] 
(
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM dbo.ProductionToWorkStation WHERE GProductionId = @GProductionId";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates ProductionToOperator, sets a default for its key column, adjusts the quantity
        /// columns, drops LossQuantity and adds the four link columns.
        /// </summary>
        private void Create_ProductionToOperator()
        {
            // The clustered primary key is the GUID column. The IDENTITY integer is numbered from
            // 1 in steps of 1 but is not part of the key.
            string query = @"CREATE TABLE [dbo].[ProductionToOperator](
	[ProductionToOperatorID] [int] IDENTITY(1,1) NOT NULL,
	[GProductionToOperatorID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProductionID] [uniqueidentifier] NOT NULL,
	[GEmployID] [uniqueidentifier] NOT NULL,
	[ProductQuantity] [decimal](20, 8) NOT NULL,
	[LossQuantity] [decimal](20, 8) NOT NULL,
 CONSTRAINT [PK_ProductionToOperator] PRIMARY KEY CLUSTERED 
(
	[GProductionToOperatorID] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(query);
            // The newid() default lets inserts leave out GProductionToOperatorID and still get a
            // key.
            query = "ALTER TABLE [dbo].[ProductionToOperator] ADD  CONSTRAINT [DF_ProductionToOperator_GProductionToOperatorID]  DEFAULT (newid()) FOR [GProductionToOperatorID]";
            ExecuteCommand(query);

            // ProductQuantity is declared again as decimal(20, 8) NOT NULL. That allows 12 digits
            // before the point and 8 after, for example 123456789012.12345678.
            query = @"ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN ProductQuantity decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[ProductionToOperator] ALTER COLUMN LossQuantity decimal(20, 8)";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.ProductionToOperator DROP COLUMN LossQuantity";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.ProductionToOperator ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Extends Formula with unit, identifier, status, order, customer, cost estimate, link and
        /// description columns, rebuilds its primary key, and rewrites the insert, update and
        /// select procedures.
        /// </summary>
        private void Alter_Formula()
        {
            string query =
@"ALTER TABLE dbo.Formula ADD
	                            GKalaSecUnitID uniqueidentifier NULL,
	                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(query);

            // GInvID and GProductId are added here, before InvID and ProductId are dropped further
            // down, and the procedures use only the G-prefixed pair.
            query = @"ALTER TABLE dbo.Formula ADD
	GInvID uniqueidentifier NULL,
	GProductId uniqueidentifier NULL";
            ExecuteCommand(query);

            //Status
            query = @"ALTER TABLE dbo.Formula ADD FormulaStatusCode tinyint NOT NULL CONSTRAINT DF_Formula_FormulaStatusCode DEFAULT 1";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.Formula DROP COLUMN InvID, ProductId";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.Formula ADD
	GProductionOrderId uniqueidentifier NULL,
	GCustomerID uniqueidentifier NULL";
            ExecuteCommand(query);

            //Primary Key حذف و اضافه کردن مجدد
            query = @"ALTER TABLE dbo.Formula DROP CONSTRAINT PK_Formula";
            ExecuteCommand(query);
            // The constraint name PK_Formula is reused, so the drop above must come first.
            // Re-adding fails if GFormulaId holds duplicates or NULLs.
            query =
@"ALTER TABLE dbo.Formula ADD CONSTRAINT
	PK_Formula PRIMARY KEY CLUSTERED 
	(
	GFormulaId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.Formula ADD GLastProductId uniqueidentifier NULL";
            ExecuteCommand(query);

            //EstMavadCost, EstDastmozd, EstSarbar
            query = @"ALTER TABLE dbo.Formula ADD
	EstMavadCost decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstMavadCost DEFAULT 0,
	EstDastmozd decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstDastmozd DEFAULT 0,
	EstSarbar decimal(18, 0) NOT NULL CONSTRAINT DF_Formula_EstSarbar DEFAULT 0";
            // decimal(18, 0) keeps whole numbers only. The defaults of 0 fill existing rows so
            // that the NOT NULL holds.
            ExecuteCommand(query);

            query =
@"ALTER TABLE dbo.Formula ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            // Both quantities take decimal(20, 8), which matches the precision of the @Amount and
            // @SecUnitQuantity procedure parameters below.
            query =
@"ALTER TABLE [dbo].[Formula] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[Formula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(query);

            query = @"ALTER TABLE dbo.Formula ADD FormulaDesc nvarchar(500) NULL";
            ExecuteCommand(query);

            // The first twelve parameters have no default, so every call must supply them, even if
            // only as NULL. The new key is returned in a column named FormulaId, not GFormulaId,
            // and a caller reading the result must use that name.
            query =
@"ALTER PROCEDURE [dbo].[usp_FormulaInsert] 
(
	@FormulaCode nvarchar(20),
	@FormulaName nvarchar(50),
	@FormulaDesc nvarchar(500),
	@GInvID uniqueidentifier,
	@GProductId uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @FormulaStatusCode tinyint,
    @GProductionOrderId uniqueidentifier,
	@GCustomerID uniqueidentifier,
    @GLastProductId uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GFormulaId uniqueidentifier
SET @GFormulaId = NEWID()

INSERT INTO [Formula] (
	[GFormulaId],
	[FormulaCode],
	[FormulaName],
	[FormulaDesc],
	[GInvID],
	[GProductId],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [FormulaStatusCode],
    [GProductionOrderId],
	[GCustomerID],
    [GLastProductId],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GFormulaId,
	@FormulaCode,
	@FormulaName,
	@FormulaDesc,
	@GInvID,
	@GProductId,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @FormulaStatusCode,
    @GProductionOrderId,
	@GCustomerID,
    @GLastProductId,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GFormulaId AS FormulaId";
            ExecuteCommand(query);

            // @FormulaDesc is declared here as nvarchar(500), matching the column and the insert
            // procedure.
            query =
@"ALTER PROCEDURE [dbo].[usp_FormulaUpdate] (
	@GFormulaId uniqueidentifier,
	@FormulaCode nvarchar(20),
	@FormulaName nvarchar(50),
	@FormulaDesc nvarchar(500),
	@GInvID uniqueidentifier,
	@GProductId uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @FormulaStatusCode tinyint,
    @GProductionOrderId uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@GLastProductId uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

UPDATE
	[Formula]
SET
	[FormulaCode] = @FormulaCode,
	[FormulaName] = @FormulaName,
	[FormulaDesc] = @FormulaDesc,
	[GInvID] = @GInvID,
	[GProductId] = @GProductId,
	[Amount] = @Amount,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
    [FormulaStatusCode] = @FormulaStatusCode,
    [GProductionOrderId] = @GProductionOrderId,
	[GCustomerID] = @GCustomerID,
	[GLastProductId] = @GLastProductId,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GFormulaId] = @GFormulaId";
            // Unlike the center-base update, this procedure rewrites the link columns as well. A
            // call that omits them sets them to NULL through their defaults.
            ExecuteCommand(query);

            // The INNER JOINs to tblInv and tblKala mean that a formula whose GInvID or GProductId
            // is NULL or unmatched returns no row. tblKala is joined a second time as LastProduct
            // to fetch the code, name, unit and FaniNo of GLastProductId.
            query =
@"ALTER PROCEDURE [dbo].[usp_FormulaSelect] (
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT  dbo.Formula.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.SCALE, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblInv.InvCode, 
    dbo.tblInv.InvName, dbo.ProductionOrder.AtfNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, 
    dbo.tblCustomer.Address, dbo.tblCustomer.Phone, dbo.tblCustomer.Mobile, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate, 
    LastProduct.KalaNo AS LastProductCode, LastProduct.KalaName AS LastProductName, LastProduct.vahed1 AS LastProductVahed, 
    LastProduct.FaniNo AS LastProductFaniNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, 
    Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM  dbo.Formula INNER JOIN
    dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON LastProduct.GKalaID = dbo.Formula.GLastProductId LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.Formula.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.Formula.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON Formula.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON Formula.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON Formula.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON Formula.MasrafUnitId = Mu.MasrafUnitId
WHERE [GFormulaId] = @GFormulaId";
            ExecuteCommand(query);
        }
    }
}
