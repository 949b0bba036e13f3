/*
 * Reshapes the Production table and then redefines the views and stored procedures that read and
 * write it. It does this by sending one SQL batch at a time through ExecuteCommand from a single
 * private method. The order is fixed: columns are added or dropped first, the primary key is
 * rebuilt, and audit columns are added and back-filled. Only then are views and procedures
 * altered, because their definitions name the new columns and SQL Server rejects a view or INSERT
 * that refers to a column the table lacks. View_ProductionMain feeds usp_ProductionSelect and
 * usp_ProductionSelectAll, and View_ProductionOperator feeds the OperatorNames column of
 * View_Production.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
	public partial class FixTables
	{
		
		/// <summary>
		/// Runs every statement through ExecuteCommand in sequence with no branching of its own;
		/// later statements depend on earlier ones, so new statements must be placed after whatever
		/// they rely on.
		/// </summary>
		private void Alter_Production ()
		{
			string sql;

			// Both new columns are nullable, so rows already in the table simply get NULL and no
			// default constraint is needed.
			sql = @"ALTER TABLE dbo.Production ADD
	                            GKalaSecUnitID uniqueidentifier NULL,
	                            SecUnitQuantity decimal(20, 8) NULL";
			ExecuteCommand(sql);

			sql = "ALTER TABLE dbo.Production ADD pDesc NVARCHAR(200) NULL";
			ExecuteCommand(sql);

			sql = "ALTER TABLE dbo.Production ADD RealAmount decimal(20, 8) NULL";
			ExecuteCommand(sql);

			// HavePeymankar is NOT NULL, so the named default is required; when a NOT NULL column
			// with a default is added, SQL Server writes 0 into every existing row.
			sql = @"ALTER TABLE dbo.Production ADD
	                        GCustomerID uniqueidentifier NULL,
	                        HavePeymankar bit NOT NULL CONSTRAINT DF_Production_HavePeymankar DEFAULT 0";
			ExecuteCommand(sql);

			// Existing rows get StatusCode 1, the same value usp_ProductionInsert and
			// usp_ProductionUpdate store when @StatusCode is omitted.
			sql = @"ALTER TABLE dbo.Production ADD StatusCode tinyint NOT NULL CONSTRAINT DF_Production_StatusCode DEFAULT 1";
			ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.Production ADD GKartSefareshId uniqueidentifier NULL";
			ExecuteCommand(sql);

			// The default constraint bound to WorkShiftId has to go first; SQL Server refuses to
			// drop a column that still has a default attached, so the DROP COLUMN below depends on
			// this step.
			sql = @"ALTER TABLE dbo.Production DROP CONSTRAINT DF_Production_WorkShiftId";
			ExecuteCommand(sql);

			sql = "ALTER TABLE dbo.Production DROP COLUMN FormulaId, ProductId, InvID, WorkShiftId";
			ExecuteCommand(sql);

			sql = "ALTER TABLE dbo.Production ADD GLastProductId uniqueidentifier NULL";
			ExecuteCommand(sql);

			// The existing key is dropped so that a key with the same name can be recreated on
			// GProductionId; the add below succeeds only if every GProductionId is non-null and
			// distinct.
			sql = "ALTER TABLE dbo.Production DROP CONSTRAINT PK_Production";
			ExecuteCommand(sql);

			// With IGNORE_DUP_KEY OFF, inserting a row whose GProductionId already exists raises
			// an error instead of being silently skipped.
			sql = @"ALTER TABLE dbo.Production ADD CONSTRAINT
	PK_Production PRIMARY KEY CLUSTERED
	(
	GProductionId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
			ExecuteCommand(sql);

			// These four nullable reference columns are resolved in both views below, through
			// tblCoding and three separate aliases of tblSubDetailGroup.
			sql = @"ALTER TABLE dbo.Production ADD
	GAccId uniqueidentifier NULL,
	GSubDetailId uniqueidentifier NULL,
	GSubDetailId5 uniqueidentifier NULL,
	GSubDetailId6 uniqueidentifier NULL";
			ExecuteCommand(sql);

			// These four columns are joined in View_ProductionMain only; View_Production does not
			// select them.
			sql = @"ALTER TABLE dbo.Production ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
			ExecuteCommand(sql);

			sql = @"ALTER TABLE dbo.Production ADD GProductionOrderId uniqueidentifier NULL";
			ExecuteCommand(sql);

            // Three ALTER COLUMN statements share one batch so that Amount, RealAmount and
            // SecUnitQuantity all end up with the decimal(20, 8) type the procedure parameters
            // below use.
            sql = @"ALTER TABLE dbo.Production ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE dbo.Production ALTER COLUMN RealAmount decimal(20, 8)
ALTER TABLE dbo.Production ALTER COLUMN SecUnitQuantity decimal(20, 8)";
			ExecuteCommand(sql);

            // Rows whose RealAmount is 0 or NULL are copied from Amount. NULL is tested
            // separately, as it is for rows that existed when the column was added, because
            // NULL = 0 is never true.
            sql = "UPDATE Production SET RealAmount = Amount WHERE RealAmount IS NULL OR RealAmount = 0";
			ExecuteCommand(sql);

            // GSanadId has to exist before the audit back-fill below, which joins tblSanad on it.
            sql = "ALTER TABLE Production ADD GSanadId uniqueidentifier NULL";
			ExecuteCommand(sql);

			// Both dates are kept as nvarchar(10) text rather than datetime, so the back-fill and
			// the procedures pass them as strings.
			sql = @"ALTER TABLE dbo.Production ADD
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
			ExecuteCommand(sql);

			// Two passes fill the creation audit fields only where GCreatedBy is still NULL. The
			// first copies all four fields from the tblSanad row linked by GSanadId. Rows with no
			// GSanadId, no matching tblSanad row, or a NULL CreatedBy there fall through to the
			// second pass. That pass uses the GuCode of the user whose uID is 'admin', derives
			// CreatedDate from ProductionDate through dbo.DateMDToSHD2, and leaves the
			// last-updated pair NULL. With no 'admin' user the subquery yields NULL and those rows
			// stay unfilled; with several, the subquery fails.
			sql = @"UPDATE dbo.Production SET
	GCreatedBy = dbo.tblSanad.CreatedBy,
	CreatedDate = dbo.tblSanad.CreatedDate,
	GLastUpdatedBy = dbo.tblSanad.LastUpdatedBy,
	LastUpdatedDate = dbo.tblSanad.LastUpdatedDate
FROM dbo.Production INNER JOIN dbo.tblSanad ON dbo.Production.GSanadId = dbo.tblSanad.GSanadID
WHERE GCreatedBy IS NULL
UPDATE dbo.Production SET
	GCreatedBy = (SELECT GuCode FROM TUA_User WHERE uID = 'admin'),
	CreatedDate = dbo.DateMDToSHD2(ProductionDate)
FROM dbo.Production
WHERE GCreatedBy IS NULL";
			ExecuteCommand(sql);

			// A minimal definition is created first so that the ALTER VIEW that follows has a view
			// to replace when none exists yet.
			sql = @"CREATE VIEW [dbo].[View_ProductionMain]
AS
SELECT TOP 1 * FROM Production";
			ExecuteCommand(sql);

			// Every join is LEFT OUTER, so a production row appears even when its references are
			// NULL or point to nothing; the joined columns are then NULL. Two order numbers come
			// from different paths: OrderNo is reached through the formula's GProductionOrderId,
			// while ProductionOrderNo follows the production's own GProductionOrderId. The
			// CenterBase apply takes TOP 1 without ORDER BY, so when a production links to several
			// center bases, only one of them is shown and which one is not defined.
			sql = @"ALTER VIEW [dbo].[View_ProductionMain]
AS
SELECT Pr.*, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, Formula.FormulaDesc,
	dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.WorkShift.WorkShiftTitle, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo,
	dbo.tblCustomer.CustName, CenterBase.cbCode, CenterBase.cbName, OrderCust.CustNo AS OrderCustNo, OrderCust.CustName AS OrderCustName,
	dbo.ProductionOrder.OrderNo, PersonelFunction, MachineFunction, dbo.KartSefaresh.KartSefareshNo, LastProduct.KalaNo AS LastProductCode,
	LastProduct.KalaName AS LastProductName, LastProduct.vahed1 AS LastProductVahed, LastProduct.FaniNo AS LastProductFaniNo, AccCode, AccName,
	SDtl4.SubDetailCode, SDtl4.SubDetailName, SDtl5.SubDetailCode AS SubDetailCode5, SDtl5.SubDetailName AS SubDetailName5, SDtl6.SubDetailCode AS SubDetailCode6,
	SDtl6.SubDetailName AS SubDetailName6, Prd.OrderNo AS ProductionOrderNo, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode,
	Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName,
	Cr.uName AS CreatedByName, Lu.uName AS LastUpdatedByName
FROM dbo.Production AS Pr LEFT OUTER JOIN
    dbo.KartSefaresh ON Pr.GKartSefareshId = dbo.KartSefaresh.GKartSefareshId LEFT OUTER JOIN
    dbo.tblInv ON Pr.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    View_KalaService AS Kala ON Pr.GProductId = Kala.GKalaID LEFT OUTER JOIN
    dbo.WorkShift ON Pr.GWorkShiftId = dbo.WorkShift.GWorkShiftId LEFT OUTER JOIN
    dbo.tblCustomer ON Pr.GCustomerID = dbo.tblCustomer.GCustomerID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON Pr.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.Formula ON Pr.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
    dbo.tblCustomer AS OrderCust ON dbo.Formula.GCustomerID = OrderCust.GCustomerID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.Formula.GProductionOrderId = dbo.ProductionOrder.GProductionOrderId LEFT OUTER JOIN
    dbo.tblKala AS LastProduct ON Pr.GLastProductId = LastProduct.GKalaId OUTER APPLY
	(SELECT TOP 1 CB.cbCode, CB.cbName, PTCB.PersonelFunction, PTCB.MachineFunction
		FROM dbo.tblCenterBase AS CB INNER JOIN dbo.ProductionToCenterBase AS PTCB ON CB.GcbID = PTCB.GCbId
		WHERE PTCB.GProductionId = Pr.GProductionId) AS CenterBase LEFT OUTER JOIN
    dbo.tblCoding ON Pr.GAccId = tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl4 ON Pr.GSubDetailId  = SDtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl5 ON Pr.GSubDetailId5 = SDtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS SDtl6 ON Pr.GSubDetailId6 = SDtl6.GSubDetailID LEFT OUTER JOIN
    dbo.ProductionOrder AS Prd ON Pr.GProductionOrderId = Prd.GProductionOrderId LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON Pr.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON Pr.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON Pr.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON Pr.MasrafUnitId = Mu.MasrafUnitId LEFT OUTER JOIN
     dbo.TUA_User AS Cr ON Pr.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
     dbo.TUA_User AS Lu ON Pr.GLastUpdatedBy = Lu.GuCode";
			ExecuteCommand(sql);

			// The procedure creates the key itself with NEWID() and returns it as a one-row result
			// set named GProductionId; SET NOCOUNT ON suppresses the row-count message, so that
			// result is all the caller receives. Parameters from @StatusCode onward have defaults
			// and may be omitted. GLastUpdatedBy and LastUpdatedDate are never written here, so a
			// new row starts with both NULL.
			sql = @"ALTER PROCEDURE [dbo].[usp_ProductionInsert]
(
	@ProductionNo nvarchar(10),
	@ProductionDate datetime,
	@Atf nvarchar(10),
	@StartTime nvarchar(5),
	@EndTime nvarchar(5),
	@GFormulaId uniqueidentifier,
	@GProductId uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@RealAmount decimal(20, 8),
	@FinancialYear int,
	@GWorkShiftId uniqueidentifier,
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @pDesc NVARCHAR(200),
    @GCustomerID uniqueidentifier,
    @HavePeymankar bit,
    @StatusCode tinyint = 1,
    @GKartSefareshId uniqueidentifier = NULL,
    @GLastProductId uniqueidentifier = NULL,
	@GAccId uniqueidentifier = NULL,
	@GSubDetailId uniqueidentifier = NULL,
	@GSubDetailId5 uniqueidentifier = NULL,
	@GSubDetailId6 uniqueidentifier = NULL,
	@GProductionOrderId uniqueidentifier = NULL,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GSanadId uniqueidentifier = NULL,
	@GCreatedBy uniqueidentifier = NULL,
	@CreatedDate nvarchar(10) = NULL
)
AS
SET NOCOUNT ON
DECLARE @GProductionId uniqueidentifier
SET @GProductionId = NEWID()
INSERT INTO [Production] (
	[GProductionId],
	[ProductionNo],
	[ProductionDate],
	[Atf],
	[StartTime],
	[EndTime],
	[GFormulaId],
	[GProductId],
	[GInvID],
	[Amount],
	[RealAmount],
	[FinancialYear],
	[GWorkShiftId],
	[SefareshNo],
	[RadyabiNo],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [pDesc],
    [GCustomerID],
    [HavePeymankar],
    [StatusCode],
    [GKartSefareshId],
    [GLastProductId],
	[GAccId],
	[GSubDetailId],
	[GSubDetailId5],
	[GSubDetailId6],
    [GProductionOrderId],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
    [GSanadId],
	[GCreatedBy],
	[CreatedDate]
) VALUES (
	@GProductionId,
	@ProductionNo,
	@ProductionDate,
	@Atf,
	@StartTime,
	@EndTime,
	@GFormulaId,
	@GProductId,
	@GInvID,
	@Amount,
	@RealAmount,
	@FinancialYear,
	@GWorkShiftId,
	@SefareshNo,
	@RadyabiNo,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @pDesc,
    @GCustomerID,
    @HavePeymankar,
    @StatusCode,
    @GKartSefareshId,
    @GLastProductId,
	@GAccId,
	@GSubDetailId,
	@GSubDetailId5,
	@GSubDetailId6,
    @GProductionOrderId,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
    @GSanadId,
	@GCreatedBy,
	@CreatedDate
)
SELECT @GProductionId AS GProductionId";
			ExecuteCommand(sql);

			// Every listed column is overwritten, so omitting a defaulted parameter resets its
			// column: a call without @GAccId sets GAccId to NULL, and a call without @StatusCode
			// sets StatusCode back to 1. GCreatedBy and CreatedDate are not in the SET list, so
			// updates keep the creation audit values. An unknown @GProductionId changes no row and
			// raises no error.
			sql = @"ALTER PROCEDURE [dbo].[usp_ProductionUpdate]
(
	@GProductionId uniqueidentifier,
	@ProductionNo nvarchar(10),
	@ProductionDate datetime,
	@Atf nvarchar(10),
	@StartTime nvarchar(5),
	@EndTime nvarchar(5),
	@GFormulaId uniqueidentifier,
	@GProductId uniqueidentifier,
	@GInvID uniqueidentifier,
	@Amount decimal(20, 8),
	@RealAmount decimal(20, 8),
	@FinancialYear int,
	@GWorkShiftId uniqueidentifier,
	@SefareshNo nvarchar(20),
	@RadyabiNo nvarchar(20),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @pDesc NVARCHAR(200),
    @GCustomerID uniqueidentifier,
    @HavePeymankar bit,
    @StatusCode tinyint = 1,
    @GKartSefareshId uniqueidentifier = NULL,
    @GLastProductId uniqueidentifier = NULL,
	@GAccId uniqueidentifier = NULL,
	@GSubDetailId uniqueidentifier = NULL,
	@GSubDetailId5 uniqueidentifier = NULL,
	@GSubDetailId6 uniqueidentifier = NULL,
    @GProductionOrderId uniqueidentifier = NULL,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL,
    @GSanadId uniqueidentifier = NULL,
	@GLastUpdatedBy uniqueidentifier = NULL,
	@LastUpdatedDate nvarchar(10) = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[Production]
SET
	[ProductionNo] = @ProductionNo,
	[ProductionDate] = @ProductionDate,
	[Atf] = @Atf,
	[StartTime] = @StartTime,
	[EndTime] = @EndTime,
	[GFormulaId] = @GFormulaId,
	[GProductId] = @GProductId,
	[GInvID] = @GInvID,
	[Amount] = @Amount,
	[RealAmount] = @RealAmount,
	[FinancialYear] = @FinancialYear,
	[GWorkShiftId] = @GWorkShiftId,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo ,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
    [pDesc] = @pDesc,
    [GCustomerID] = @GCustomerID,
    [HavePeymankar] = @HavePeymankar,
    [StatusCode] = @StatusCode,
    [GKartSefareshId] = @GKartSefareshId,
    [GLastProductId] = @GLastProductId,
	[GAccId] = @GAccId,
	[GSubDetailId] = @GSubDetailId,
	[GSubDetailId5] = @GSubDetailId5,
	[GSubDetailId6] = @GSubDetailId6,
	[GProductionOrderId] = @GProductionOrderId,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId,
    [GSanadId] = @GSanadId,
	[GLastUpdatedBy] = @GLastUpdatedBy,
	[LastUpdatedDate] = @LastUpdatedDate
WHERE [GProductionId] = @GProductionId";
			ExecuteCommand(sql);

			// ProductionNo is nvarchar, so DESC sorts it as text: '9' comes before '10'.
			sql = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT *
FROM  [dbo].[View_ProductionMain]
WHERE FinancialYear = @FinancialYear
ORDER BY ProductionNo DESC";
			ExecuteCommand(sql);

			// Filters View_ProductionMain on the primary key, so it returns the same columns as
			// usp_ProductionSelectAll but for a single production.
			sql = @"ALTER PROCEDURE [dbo].[usp_ProductionSelect]
(
	@GProductionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  [dbo].[View_ProductionMain]
WHERE [GProductionId] = @GProductionId";
			ExecuteCommand(sql);

			// Stacks operator lines from two tables into one shape. Column names come from the
			// first branch, so in the second branch the loss product's GProductionLossProductId
			// appears under GProductionID and LossQuantity under ProductQuantity. View_Production
			// relies on this when it matches GProductionID against GOperId, which holds the
			// production id for main rows and the loss product id for loss rows. OperatorName
			// joins first name and family name with a single space.
			sql = @"CREATE VIEW dbo.View_ProductionOperator
AS
SELECT pto.GProductionID, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.ProductQuantity
FROM   dbo.ProductionToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID
UNION ALL
SELECT pto.GProductionLossProductId, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.LossQuantity
FROM   dbo.LossToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID";
			ExecuteCommand(sql);

			// As with View_ProductionMain, this placeholder gives the ALTER below an existing view
			// to redefine.
			sql = @"CREATE View [dbo].[View_Production]
AS
SELECT * FROM dbo.Production";
			ExecuteCommand(sql);

			// The derived table Prd stacks one row per production with one row per
			// ProductionLossProduct whose ProductionLossKindId is 2. Output names follow the first
			// branch, so for second-branch rows Pld.GKalaId is reported as GProductId, Pld.Amount
			// fills both Amount and RealAmount, and GOperId carries the loss product id. Both
			// branches left-join ProductionToWorkStation, so a production with two work stations
			// yields two rows in each branch. Cbc looks up one center base by GProductionId, so
			// loss rows show their parent's. Opp prefixes each operator name with a comma;
			// SUBSTRING from position 2 drops the leading one, and with no operators the result is
			// NULL.
			sql = @"ALTER View [dbo].[View_Production]
AS
SELECT GProductionId, ProductionId, GOperId, [ProductionType], ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount, FinancialYear, RadyabiNo, SefareshNo,
	GFormulaId, GInvID, GProductId, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, RealAmount, StatusCode, GKartSefareshId, GLastProductId,
	GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, KalaNo, KalaName, vahed1, FaniNo, FormulaCode, FormulaName, InvCode, SecUnitName, InvName, WorkShiftTitle, CustNo,
	CustName, KartSefareshNo, LastProductCode, LastProductName, LastProductVahed, LastProductFaniNo, AccCode, AccName, SubDetailCode, SubDetailName, SubDetailCode5, SubDetailName5,
	SubDetailCode6, SubDetailName6, WorkStationCode, WorkStationName, MachineCode, MachineName, SetupTime, wFunction, CenterBaseCode, CenterBaseName, OperatorNames,
	Code1, Name1, Code2, Name2, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6, Scale, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4, barCode, GProductionOrderId,
    ProductionOrderNo, GSanadId
FROM (
	SELECT Pd.GProductionId, Pd.ProductionId, Pd.GProductionId AS GOperId, N'محصول اصلی' AS [ProductionType], Pd.ProductionNo, Pd.ProductionDate, Pd.Atf, Pd.StartTime,
		Pd.EndTime, Pd.Amount, Pd.FinancialYear, Pd.RadyabiNo, Pd.SefareshNo, Pd.GFormulaId, Pd.GInvID, Pd.GProductId, Pd.GWorkShiftId, Pd.GKalaSecUnitID, Pd.SecUnitQuantity,
		Pd.pDesc, Pd.GCustomerID, Pd.HavePeymankar, Pd.RealAmount, Pd.StatusCode, Pd.GKartSefareshId, Pd.GLastProductId, Pd.GAccId, Pd.GSubDetailId, Pd.GSubDetailId5,
		Pd.GSubDetailId6, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Fr.FormulaCode, Fr.FormulaName, Inv.InvCode, Su.SecUnitName, Inv.InvName, Wf.WorkShiftTitle,
		Cst.CustNo, Cst.CustName, Ks.KartSefareshNo, LP.KalaNo AS LastProductCode, LP.KalaName AS LastProductName, LP.vahed1 AS LastProductVahed, LP.FaniNo AS LastProductFaniNo,
		Cd.AccCode, Cd.AccName, SDtl4.SubDetailCode, SDtl4.SubDetailName, SDtl5.SubDetailCode AS SubDetailCode5, SDtl5.SubDetailName AS SubDetailName5, SDtl6.SubDetailCode AS SubDetailCode6,
		SDtl6.SubDetailName AS SubDetailName6, Ws.WorkStationCode, WorkStationName, Mc.MachineCode, MachineName, Pw.SetupTime, Pw.wFunction, Code1, Name1, Code2, Name2, Pd.GSanadId,
		Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6, Kala.Scale, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode, Pd.GProductionOrderId, OrderNo AS ProductionOrderNo
	FROM  dbo.Production AS Pd LEFT OUTER JOIN
		dbo.tblCustomer AS Cst ON Pd.GCustomerID = Cst.GCustomerID LEFT OUTER JOIN
		dbo.Formula Fr ON Pd.GFormulaId = Fr.GFormulaId LEFT OUTER JOIN
		dbo.tblInv AS Inv ON Pd.GInvID = Inv.GInvID LEFT OUTER JOIN
		dbo.View_KalaServiceWithGroup AS Kala ON Pd.GProductId = Kala.GKalaID LEFT OUTER JOIN
		dbo.WorkShift AS Wf ON Pd.GWorkShiftId = Wf.GWorkShiftId LEFT OUTER JOIN
		dbo.ProductionToWorkStation AS Pw ON Pd.GProductionId = pw.GProductionId LEFT OUTER JOIN
		dbo.WorkStation AS Ws ON Ws.GWorkStationId = Pw.GWorkStationId LEFT OUTER JOIN
		dbo.Machine AS Mc ON Mc.GMachineId = Pw.GMachineId LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS Su ON Pd.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
		dbo.KartSefaresh AS Ks ON Pd.GKartSefareshId = Ks.GKartSefareshId LEFT OUTER JOIN
		dbo.tblKala AS LP ON Pd.GLastProductId = LP.GKalaId LEFT OUTER JOIN
		dbo.tblCoding Cd ON Pd.GAccId = Cd.GAccID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl4 ON Pd.GSubDetailId  = SDtl4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl5 ON Pd.GSubDetailId5 = SDtl5.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl6 ON Pd.GSubDetailId6 = SDtl6.GSubDetailID LEFT OUTER JOIN
		dbo.ProductionOrder AS Pr ON Pd.GProductionOrderId = Pr.GProductionOrderId
	UNION ALL
	SELECT Pd.GProductionId, Pd.ProductionId, Pld.GProductionLossProductId AS GOperId, N'محصول فرعی' AS [ProductionType], Pd.ProductionNo, Pd.ProductionDate, Pd.Atf,
		Pd.StartTime, Pd.EndTime, Pld.Amount, Pd.FinancialYear, Pld.RadyabiNo, Pld.SefareshNo, Pd.GFormulaId, Pld.GInvID, Pld.GKalaId, Pd.GWorkShiftId, Pld.GKalaSecUnitID,
		Pld.SecUnitQuantity, Pd.pDesc, Pd.GCustomerID, Pd.HavePeymankar, Pld.Amount, Pd.StatusCode, Pd.GKartSefareshId, Pd.GLastProductId, Pd.GAccId, Pd.GSubDetailId,
		Pd.GSubDetailId5, Pd.GSubDetailId6, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Fr.FormulaCode, Fr.FormulaName, Inv.InvCode, Su.SecUnitName, Inv.InvName,
		Wf.WorkShiftTitle, Cst.CustNo, Cst.CustName, Ks.KartSefareshNo, LP.KalaNo AS LastProductCode, LP.KalaName AS LastProductName, LP.vahed1 AS LastProductVahed,
		LP.FaniNo AS LastProductFaniNo, Cd.AccCode, Cd.AccName, SDtl4.SubDetailCode, SDtl4.SubDetailName, SDtl5.SubDetailCode AS SubDetailCode5, SDtl5.SubDetailName AS SubDetailName5,
		SDtl6.SubDetailCode AS SubDetailCode6, SDtl6.SubDetailName AS SubDetailName6, Ws.WorkStationCode, WorkStationName, Mc.MachineCode, MachineName, Pw.SetupTime, Pw.wFunction,
		Code1, Name1, Code2, Name2, Pd.GSanadId, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6, Kala.Scale, Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.barCode,
        Pd.GProductionOrderId, OrderNo AS ProductionOrderNo
	FROM  dbo.Production AS Pd INNER JOIN
		dbo.ProductionLossProduct AS Pld ON Pld.GProductionId = Pd.GProductionId LEFT OUTER JOIN
		dbo.tblCustomer AS Cst ON Pd.GCustomerID = Cst.GCustomerID LEFT OUTER JOIN
		dbo.Formula Fr ON Pd.GFormulaId = Fr.GFormulaId LEFT OUTER JOIN
		dbo.tblInv AS Inv ON Pld.GInvID = Inv.GInvID LEFT OUTER JOIN
		dbo.View_KalaServiceWithGroup AS Kala ON Pld.GKalaId = Kala.GKalaID LEFT OUTER JOIN
		dbo.WorkShift AS Wf ON Pd.GWorkShiftId = Wf.GWorkShiftId LEFT OUTER JOIN
		dbo.ProductionToWorkStation AS Pw ON Pd.GProductionId = pw.GProductionId LEFT OUTER JOIN
		dbo.WorkStation AS Ws ON Ws.GWorkStationId = Pw.GWorkStationId LEFT OUTER JOIN
		dbo.Machine AS Mc ON Mc.GMachineId = Pw.GMachineId LEFT OUTER JOIN
		dbo.tblSecondaryUnits AS Su ON Pld.GKalaSecUnitID = Su.GSecUnitID LEFT OUTER JOIN
		dbo.KartSefaresh AS Ks ON Pd.GKartSefareshId = Ks.GKartSefareshId LEFT OUTER JOIN
		dbo.tblKala AS LP ON Pd.GLastProductId = LP.GKalaId LEFT OUTER JOIN
		dbo.tblCoding Cd ON Pd.GAccId = Cd.GAccID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl4 ON Pd.GSubDetailId  = SDtl4.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl5 ON Pd.GSubDetailId5 = SDtl5.GSubDetailID LEFT OUTER JOIN
		dbo.tblSubDetailGroup AS SDtl6 ON Pd.GSubDetailId6 = SDtl6.GSubDetailID LEFT OUTER JOIN
		dbo.ProductionOrder AS Pr ON Pd.GProductionOrderId = Pr.GProductionOrderId
	WHERE Pld.ProductionLossKindId = 2) AS Prd OUTER APPLY
	(SELECT TOP 1 CbCode AS CenterBaseCode, CbName AS CenterBaseName FROM ProductionToCenterBase Ptt
		INNER JOIN tblCenterBase AS Cb ON Ptt.GCbId = Cb.GcbID
	 WHERE Ptt.GProductionId = Prd.GProductionId) AS Cbc OUTER APPLY
	 (SELECT SUBSTRING(
		(
			SELECT ',' + OperatorName AS 'data()'
			FROM View_ProductionOperator
			WHERE GProductionID = GOperId FOR XML PATH('')
		), 2 , 9999) AS OperatorNames) AS Opp";
			ExecuteCommand(sql);
		}
	}
}
