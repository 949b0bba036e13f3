/*
 * Brings the dbo.Production table and the SQL objects built on it up to one schema by sending a
 * fixed sequence of SQL Server statements through ExecuteCommand. The steps run in order, and
 * later steps rely on earlier ones. Columns are added before the data fills that read them. A
 * default constraint is dropped before its column. The primary key is dropped before it is
 * rebuilt. Each view is created before it is altered. The insert and update procedures and both
 * views list the columns added here, so a column change has to be carried into every one of them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every Production schema step in a fixed order with no branching, so inserting a new
        /// step means placing it after the statements that create the columns or objects it reads.
        /// </summary>
        private void Alter_Production()
        {
            // Both columns are nullable, so rows already in the table get NULL in them instead of
            // forcing a value on existing data.
            var q = "ALTER TABLE dbo.Production ADD\r\n\t                            GKalaSecUnitID uniqueidentifier NULL,\r\n\t                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(q);

            // The width of 200 matches the @pDesc NVARCHAR(200) parameter of the insert and update
            // procedures below. Text longer than that cannot be stored in the column.
            q = "ALTER TABLE dbo.Production ADD pDesc NVARCHAR(200) NULL";
            ExecuteCommand(q);

            // Added nullable, so existing rows start with NULL here. The UPDATE further down fills
            // those rows from Amount.
            q = "ALTER TABLE dbo.Production ADD RealAmount decimal(20, 8) NULL";
            ExecuteCommand(q);

            // Adding a NOT NULL column to a table that has rows needs a default, and SQL Server
            // writes 0 into every existing row. Naming the constraint lets it be dropped by that
            // name later.
            q = "ALTER TABLE dbo.Production ADD\r\n\t                        GCustomerID uniqueidentifier NULL,\r\n\t                        HavePeymankar bit NOT NULL CONSTRAINT DF_Production_HavePeymankar DEFAULT 0";
            ExecuteCommand(q);

            // The default of 1 for existing rows matches the @StatusCode = 1 default in both
            // procedures, so rows written without a status agree with rows that existed before.
            q = "ALTER TABLE dbo.Production ADD StatusCode tinyint NOT NULL CONSTRAINT DF_Production_StatusCode DEFAULT 1";
            ExecuteCommand(q);          

            q = "ALTER TABLE dbo.Production ADD GKartSefareshId uniqueidentifier NULL";
            ExecuteCommand(q);

            // SQL Server refuses to drop a column that a default constraint is bound to. This drop
            // has to run before the DROP COLUMN below removes WorkShiftId.
            q = "ALTER TABLE dbo.Production DROP CONSTRAINT DF_Production_WorkShiftId";
            ExecuteCommand(q);

            // All four columns are removed in one statement. The views and procedures read the
            // G-prefixed columns GFormulaId, GProductId, GInvID and GWorkShiftId instead.
            q = "ALTER TABLE dbo.Production DROP COLUMN FormulaId, ProductId, InvID, WorkShiftId";
            ExecuteCommand(q);

            // Joined to tblKala in both views to supply the LastProduct code, name, unit and
            // FaniNo columns.
            q = "ALTER TABLE dbo.Production ADD GLastProductId uniqueidentifier NULL";
            ExecuteCommand(q);

            // A table can hold only one primary key, so the existing PK_Production is dropped
            // before it is rebuilt on GProductionId under the same name.
            q = "ALTER TABLE dbo.Production DROP CONSTRAINT PK_Production";
            ExecuteCommand(q);

            // The key is rebuilt clustered on GProductionId, the column that usp_ProductionSelect,
            // usp_ProductionUpdate and every view join use. IGNORE_DUP_KEY = OFF makes a duplicate
            // id fail its insert. The build itself fails if existing rows hold duplicate or NULL
            // ids.
            q = "ALTER TABLE dbo.Production ADD CONSTRAINT\r\n\tPK_Production PRIMARY KEY CLUSTERED\r\n\t(\r\n\tGProductionId\r\n\t) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(q);

            // These are optional references that the main view resolves through tblCoding and
            // three aliases of tblSubDetailGroup. A NULL id leaves the matching code and name
            // columns NULL.
            q = "ALTER TABLE dbo.Production ADD\r\n\tGAccId uniqueidentifier NULL,\r\n\tGSubDetailId uniqueidentifier NULL,\r\n\tGSubDetailId5 uniqueidentifier NULL,\r\n\tGSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(q);

            // CenterProjectId1 and CenterProjectId2 both resolve through View_CenterProjects under
            // separate aliases, so each one gets its own code and name columns.
            q = "ALTER TABLE dbo.Production ADD\r\n\tGSaleRequestID uniqueidentifier NULL,\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n    CenterProjectId2 uniqueidentifier NULL,\r\n    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(q);

            // Resolves to ProductionOrderNo in both views. This is separate from the order reached
            // through the formula's GProductionOrderId.
            q = "ALTER TABLE dbo.Production ADD GProductionOrderId uniqueidentifier NULL";
            ExecuteCommand(q);

            // Three ALTER COLUMN statements go in one batch to set Amount, RealAmount and
            // SecUnitQuantity to decimal(20, 8). That type holds 12 digits before the point and 8
            // after, so a stored value of 1000000000000 or larger cannot be converted and the
            // statement fails.
            q = "ALTER TABLE dbo.Production ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE dbo.Production ALTER COLUMN RealAmount decimal(20, 8)\r\nALTER TABLE dbo.Production ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(q);

            // Rows where RealAmount is 0 or NULL (as in rows that existed when it was added) are
            // copied; NULL is tested on its own because NULL = 0 is not true.
            q = "UPDATE Production SET RealAmount = Amount WHERE RealAmount IS NULL OR RealAmount = 0";
            ExecuteCommand(q);

            // Must exist before the audit fill below, which joins Production to tblSanad on this
            // column.
            q = "ALTER TABLE Production ADD GSanadId uniqueidentifier NULL";
            ExecuteCommand(q);

            // Creation and update dates are stored as 10-character text, not datetime. The second
            // fill below writes them from dbo.DateMDToSHD2, and the procedures take them as
            // nvarchar(10).
            q = @"ALTER TABLE dbo.Production ADD
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
            ExecuteCommand(q);

            // The two UPDATEs run in order. The first copies audit values from the linked tblSanad
            // row. The second fills the rows still missing GCreatedBy with the admin user's GuCode
            // and a date converted from ProductionDate. Example: a row with no GSanadId gets no
            // match in the first UPDATE, so the second UPDATE fills it. The second UPDATE leaves
            // GLastUpdatedBy NULL. If the admin subquery returns more than one row, the statement
            // errors. If it returns none, GCreatedBy stays NULL.
            q = @"UPDATE dbo.Production SET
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
            ExecuteCommand(q);

            // CREATE VIEW must be the only statement in its batch. This placeholder gives the
            // ALTER VIEW below a view to change on a database that does not have it yet.
            q = @"CREATE VIEW [dbo].[View_ProductionMain]
AS
SELECT TOP 1 * FROM Production"; 
            ExecuteCommand(q);

            // Every join is LEFT OUTER, so each Production row appears even when a reference is
            // NULL or points nowhere. OUTER APPLY with TOP 1 takes at most one center base per
            // production, which keeps one row per production, but with no ORDER BY the chosen row
            // is not fixed. tblCustomer is joined twice, once for the production's customer and
            // once for the formula's customer (OrderCust). ProductionOrder is also joined twice,
            // once through Formula and once directly as Prd.
            q = @"ALTER VIEW [dbo].[View_ProductionMain]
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
            ExecuteCommand(q);

            // Makes the new key inside the procedure with NEWID() and returns it as a one-row
            // result set, so the caller reads the id from a SELECT rather than an output
            // parameter. SET NOCOUNT ON keeps the row-count message out of that result. Parameters
            // with defaults can be omitted. Omitted GUIDs are stored as NULL, and StatusCode is
            // stored as 1.
            q = @"ALTER PROCEDURE [dbo].[usp_ProductionInsert]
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
            ExecuteCommand(q);

            // Overwrites every listed column, so the caller must pass the current values of fields
            // it is not changing. An omitted optional parameter sets its column to NULL, or
            // StatusCode to 1. Example: leaving out @GSanadId clears an existing link. GCreatedBy
            // and CreatedDate are never touched here. An id that matches no row updates nothing
            // and raises no error.
            q = @"ALTER PROCEDURE [dbo].[usp_ProductionUpdate]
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
            ExecuteCommand(q);

            // ProductionNo is nvarchar, so the descending order compares text. '9' sorts before
            // '10' because '9' > '1' at the first character.
            q = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectAll]
(
	@FinancialYear int
)
AS
SET NOCOUNT ON
SELECT *
FROM  [dbo].[View_ProductionMain]
WHERE FinancialYear = @FinancialYear
ORDER BY ProductionNo DESC";
            ExecuteCommand(q);

            // Returns at most one row, because GProductionId is the clustered primary key set up
            // above.
            q = @"ALTER PROCEDURE [dbo].[usp_ProductionSelect]
(
	@GProductionId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT *
FROM  [dbo].[View_ProductionMain]
WHERE [GProductionId] = @GProductionId";
            ExecuteCommand(q);

            // Joins two operator lists with UNION ALL. The column named GProductionID holds a
            // production id for main rows and a loss-product id for loss rows, and it takes its
            // name from the first SELECT. Under SQL Server's default null handling, a NULL empName
            // or empFamily makes OperatorName NULL.
            q = @"CREATE VIEW dbo.View_ProductionOperator
AS
SELECT pto.GProductionID, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.ProductQuantity
FROM   dbo.ProductionToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID
UNION ALL
SELECT pto.GProductionLossProductId, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.LossQuantity
FROM   dbo.LossToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID";
            ExecuteCommand(q);

            // Same create-then-alter pattern as View_ProductionMain, so the ALTER below has a view
            // to replace.
            q = @"CREATE View [dbo].[View_Production]
AS
SELECT * FROM dbo.Production"; 
            ExecuteCommand(q);

            // Gives one row per main product plus one row per loss product whose
            // ProductionLossKindId is 2, labelled by the fixed ProductionType text. GOperId is the
            // production id on main rows and the loss-product id on loss rows, and it is the value
            // matched against View_ProductionOperator. On loss rows, both Amount and RealAmount
            // come from Pld.Amount. The ProductionToWorkStation join has no TOP, so a production
            // linked to several work stations appears once per station. OperatorNames uses FOR XML
            // PATH('') to join names into text that starts with a comma, and SUBSTRING from
            // position 2 drops that comma, keeping at most 9999 characters. Because XML is
            // involved, characters such as & come out escaped.
            q = @"ALTER View [dbo].[View_Production]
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
            ExecuteCommand(q);
        }
    }
}
