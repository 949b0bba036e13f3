/*
 * Migrates the dbo.Production table and the database objects built on it by sending a fixed
 * sequence of T-SQL batches, one at a time, to ExecuteCommand. The batches first reshape the table
 * (new columns, dropped columns, a rebuilt primary key, re-declared decimals), then backfill the
 * new columns, and finally redefine the views and stored procedures that read and write production
 * rows. Each backfill, view and procedure names columns that earlier ALTER TABLE batches add, so
 * no batch can be moved ahead of the one it depends on.
 */
using System.Data.SqlClient;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Sends every statement as written, with no check for whether its change is already in
        /// place and no branching on results.
        /// </summary>
        private void Alter_Production()
        {
            string sql;
            #region 10985 فاز شانزدهم . آماده سازی ماشین های تولید و ایجاد گروه تولید //
            // Both secondary-unit columns are nullable, so rows that already exist need no value;
            // both views join GKalaSecUnitID to tblSecondaryUnits to show SecUnitName.
            sql = @"ALTER TABLE dbo.Production ADD
	                            GKalaSecUnitID uniqueidentifier NULL,
	                            SecUnitQuantity decimal(20, 8) NULL";
            // Each batch is its own ExecuteCommand call, so every later batch runs against the
            // schema that the earlier ones left behind.
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Production ADD pDesc NVARCHAR(200) NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Production ADD RealAmount decimal(20, 8) NULL";
            ExecuteCommand(sql);

            // HavePeymankar is NOT NULL, so the named default constraint is what allows the column
            // to be added to a table that already has rows: SQL Server gives each existing row the
            // default 0.
            sql = @"ALTER TABLE dbo.Production ADD
	                        GCustomerID uniqueidentifier NULL,
	                        HavePeymankar bit NOT NULL CONSTRAINT DF_Production_HavePeymankar DEFAULT 0";
            ExecuteCommand(sql);

            // As with HavePeymankar, the default fills existing rows, here with 1, the same value
            // the insert and update procedures use when @StatusCode is omitted.
            sql = @"ALTER TABLE dbo.Production ADD StatusCode tinyint NOT NULL CONSTRAINT DF_Production_StatusCode DEFAULT 1";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Production ADD GKartSefareshId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // The default constraint has to go first, because SQL Server will not drop a column
            // that still has a default constraint bound to it.
            sql = @"ALTER TABLE dbo.Production DROP CONSTRAINT DF_Production_WorkShiftId";
            ExecuteCommand(sql);

            // Only the columns without the G prefix are dropped; GFormulaId, GProductId, GInvID
            // and GWorkShiftId stay, and they are what the procedures and views below read and
            // write.
            sql = @"ALTER TABLE dbo.Production DROP COLUMN FormulaId, ProductId, InvID, WorkShiftId";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.Production ADD GLastProductId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Dropping PK_Production frees the name so the next batch can re-create it; between
            // the two batches the table has no primary key.
            sql = @"ALTER TABLE dbo.Production DROP CONSTRAINT PK_Production";
            ExecuteCommand(sql);

            // The new clustered key is on GProductionId alone, so the ADD succeeds only if every
            // existing row holds a distinct, non-null GProductionId.
            sql = @"ALTER TABLE dbo.Production ADD CONSTRAINT
	PK_Production PRIMARY KEY CLUSTERED 
	(
	GProductionId
	) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]";
            ExecuteCommand(sql);
            #endregion

            #region 11883: حسابداری برای پایان کار و تحویل دستی محصول //
            // All four ids are nullable; both views resolve them through tblCoding and
            // tblSubDetailGroup with LEFT joins, so an unset id yields NULL codes and names
            // instead of removing the production row.
            sql = @"ALTER TABLE dbo.Production ADD
	GAccId uniqueidentifier NULL,
	GSubDetailId uniqueidentifier NULL,
	GSubDetailId5 uniqueidentifier NULL,
	GSubDetailId6 uniqueidentifier NULL";
            ExecuteCommand(sql);
            #endregion

            #region 12618 . بهبود نمایشگر برنامه ریزی تولیدی و استفاده از تولید واقعی//
            // These ids are resolved in View_ProductionMain through View_SaleRequestMaster,
            // View_CenterProjects (once per project column) and MasrafUnit.
            sql = @"ALTER TABLE dbo.Production ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sql);
            
            // This is the production's own order; View_ProductionMain also reaches an order
            // through the production's Formula and shows the two as ProductionOrderNo and OrderNo.
            sql = @"ALTER TABLE dbo.Production ADD GProductionOrderId uniqueidentifier NULL";
            ExecuteCommand(sql);

            // Re-declaring all three quantity columns as decimal(20, 8) gives them the same type
            // as the @Amount, @RealAmount and @SecUnitQuantity parameters of the insert and update
            // procedures.
            sql = @"ALTER TABLE dbo.Production ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE dbo.Production ALTER COLUMN RealAmount decimal(20, 8)
ALTER TABLE dbo.Production ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sql);

            // This copies Amount into rows whose RealAmount is 0 or NULL (as in rows that existed
            // when the column was added); a NULL does not satisfy "= 0", so it is tested on its own.
            sql = "UPDATE Production SET RealAmount = Amount WHERE RealAmount IS NULL OR RealAmount = 0";
            ExecuteCommand(sql);
            #endregion

            #region 13213 . جابجایی محل ثبت سند تولید //
            // GSanadId has to exist before the audit backfill below, which joins on it to
            // tblSanad.
            sql = "ALTER TABLE Production ADD GSanadId uniqueidentifier NULL";
            ExecuteCommand(sql);
            #endregion

            // The dates are kept as nvarchar(10) strings, not datetime; the insert procedure fills
            // only the Created pair and the update procedure only the LastUpdated pair.
            sql = @"ALTER TABLE dbo.Production ADD
	GCreatedBy uniqueidentifier NULL,
	CreatedDate nvarchar(10) NULL,
	GLastUpdatedBy uniqueidentifier NULL,
	LastUpdatedDate nvarchar(10) NULL";
            ExecuteCommand(sql);

            // The backfill runs in two passes: rows linked to a tblSanad document copy that
            // document's audit values, and rows still having no GCreatedBy get the GuCode of the
            // user whose uID is 'admin', with CreatedDate from dbo.DateMDToSHD2(ProductionDate).
            // The scalar subquery must return at most one row; if no such user exists, GCreatedBy
            // stays NULL.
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

            #region 15548 . بهبود ایجاد و ویرایش تولید //
            // The stub body only has to make the view exist; the ALTER that follows carries the
            // real definition.
            sql = "CREATE VIEW [dbo].[View_ProductionMain]\r\n" +
"AS\r\n" +
"SELECT TOP 1 * FROM Production";
            ExecuteCommand(sql);

            // Every lookup is a LEFT OUTER JOIN, so a production whose ids are NULL or match
            // nothing still appears with NULL names. tblCustomer is joined twice (the production's
            // customer and, as OrderCust, the formula's customer), as is the order table (through
            // the formula and through the production). The OUTER APPLY takes one center base row
            // per production with TOP 1 and no ORDER BY, so extra ProductionToCenterBase rows add
            // no rows here, and which one is shown is not fixed.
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

            // SET NOCOUNT ON stops the INSERT from reporting a row count, so the only result the
            // caller gets is the final SELECT carrying the key made by NEWID(). Parameters with
            // defaults may be left out; those without one must be passed, even as NULL.
            // LastUpdated columns are not set here.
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

            // Every listed column is overwritten, so a caller that leaves out an optional
            // parameter writes its default: for example, omitting @GSanadId sets GSanadId to NULL
            // and omitting @StatusCode sets it to 1. GCreatedBy and CreatedDate are not in the SET
            // list, so the values from the insert are kept.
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

            // Rows come from View_ProductionMain filtered by year. ProductionNo is nvarchar, so
            // the descending sort compares strings: "9" comes before "10" because '9' is greater
            // than '1'.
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

            // Returns the View_ProductionMain row for one key; since the OUTER APPLY picks a
            // single center base, a production with several center bases still yields one row.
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

            // UNION ALL takes column names from the first branch, so the GProductionID column
            // holds a production id for operator rows and a GProductionLossProductId for loss
            // rows, and ProductQuantity also carries LossQuantity. View_Production relies on this
            // by matching it against GOperId.
            sql = @"CREATE VIEW dbo.View_ProductionOperator 
AS 
SELECT pto.GProductionID, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.ProductQuantity
FROM   dbo.ProductionToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID 
UNION ALL
SELECT pto.GProductionLossProductId, Emp.empCode, Emp.empName + N' ' + Emp.empFamily AS OperatorName, pto.LossQuantity
FROM   dbo.LossToOperator AS pto INNER JOIN dbo.tblEmploy AS Emp ON pto.GEmployID = Emp.GempID";
            ExecuteCommand(sql);

            // As with View_ProductionMain, the stub is replaced at once by the ALTER below.
            sql = @"CREATE View [dbo].[View_Production]
AS

SELECT * FROM dbo.Production";
            ExecuteCommand(sql);

            // One row per main product and one per by-product: the second branch INNER JOINs
            // ProductionLossProduct with ProductionLossKindId = 2, so productions without such
            // rows add nothing there, and it takes amount, store, item and secondary unit from the
            // loss row, using Pld.Amount for both Amount and RealAmount. Output names come from
            // the first branch. GOperId is the production id in the first branch and the
            // loss-product id in the second, which picks the matching operators from
            // View_ProductionOperator. ProductionToWorkStation is a plain LEFT join, so a
            // production with two work stations yields two rows per branch. OperatorNames joins
            // the names with FOR XML PATH(''), each prefixed by a comma, and SUBSTRING from
            // position 2 drops the first comma; with no operators it is NULL.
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
		), 2 , 9999) As OperatorNames) AS Opp";
            ExecuteCommand(sql);
            #endregion
        }
    }
}
