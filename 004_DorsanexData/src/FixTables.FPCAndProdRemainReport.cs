/*
 * Upgrades the schema in place by sending one SQL statement at a time through ExecuteCommand, the
 * only helper the methods share. Alter_FPC gives FPCMaster and FPCDetail uniqueidentifier keys
 * plus optional sale-request, CenterProject and MasrafUnit link columns, makes their old int keys
 * nullable, and then rewrites every CRUD procedure of both tables to write and join those columns.
 * Alter_Reports and ProdRemainReport rewrite or create reporting procedures over Production,
 * ProductionIngredients, View_SanadKala and sale factors. AlterTable_IndustrySanad relaxes one
 * table and CenterBaseSarbar creates another. Inside each method, columns are added before any
 * procedure that names them, and a procedure that may not exist yet is created before the ALTER
 * that gives it its real body.
 */
using System.Data.SqlClient;
using Dorsanex;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Brings the flow-chart tables from int keys to uniqueidentifier keys and adds the link
        /// columns, then redefines each FPCDetail and FPCMaster procedure. The steps run in a fixed
        /// order: the later ALTER PROCEDURE bodies name GFPCMasterID, GSaleRequestID,
        /// CenterProjectId1/2 and MasrafUnitId. SQL Server checks the columns of existing tables
        /// when it compiles a procedure, so those bodies would fail if the columns were not added
        /// first.
        /// </summary>
        private void Alter_FPC()
        {
            // FPCMaster
            string strSQLComm = "ALTER TABLE dbo.FPCMaster ADD GkalaID uniqueidentifier NULL";
            ExecuteCommand(strSQLComm);

            // usp_FPCMasterInsert below fills GKalaID and never supplies kalaID, so the old int
            // column must accept NULL or new rows would be rejected.
            strSQLComm = "ALTER TABLE dbo.FPCMaster ALTER COLUMN kalaID int NULL";
            ExecuteCommand(strSQLComm);

            // FPCDetail
            strSQLComm = @"ALTER TABLE dbo.FPCDetail ADD GFPCMasterID uniqueidentifier NULL,
	                                                 GFormulaID uniqueidentifier NULL";
            ExecuteCommand(strSQLComm);

            // usp_FPCDetailInsert fills only GFPCMasterID, so the old int FPCMasterID must become
            // nullable for inserts through the new procedure to succeed.
            strSQLComm = "ALTER TABLE dbo.FPCDetail ALTER COLUMN FPCMasterID int NULL";
            ExecuteCommand(strSQLComm);

            // From here on, details are deleted by their uniqueidentifier key alone, so the int
            // key no longer identifies a row to these procedures.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailDelete] (
	@GFPCDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FPCDetail]
WHERE
	[GFPCDetailID] = @GFPCDetailID";
            ExecuteCommand(strSQLComm);

            // The four link columns are nullable, so existing master rows stay valid with no value
            // in any of them. The same set is added to FPCDetail next, so a link can be stored on
            // the master and on each detail.
            strSQLComm = @"ALTER TABLE dbo.FPCMaster ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strSQLComm);

            strSQLComm = @"ALTER TABLE dbo.FPCDetail ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(strSQLComm);
            // Deletes every detail of one master, which lets a caller clear a flow chart's lines
            // before usp_FPCMasterDelete removes the master row.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailDeleteByMasterID] (
	@GFPCMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FPCDetail]
WHERE
	[GFPCMasterID] = @GFPCMasterID";
            ExecuteCommand(strSQLComm);

            // Widened to decimal(20, 8) to match the @DisplacmentAmount parameter type that the
            // insert and update procedures below declare.
            strSQLComm = @"ALTER TABLE FPCDetail ALTER COLUMN DisplacmentAmount decimal(20, 8) ";
            ExecuteCommand(strSQLComm);

            // The new key is made with NEWID() on the server and returned by the final SELECT as a
            // one-row, one-column result named GFPCDetailID, which is how the caller learns the
            // key. The four link parameters default to NULL, so a caller that passes only the
            // original eight arguments still works and leaves the links empty.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailInsert] (
	@GFPCMasterID uniqueidentifier,
	@OperationNo nvarchar(10),
	@OperationTypeCode tinyint,
	@Description nvarchar(50),
	@GFormulaID uniqueidentifier,
	@ExecuteTime nvarchar(8),
	@DisplacmentAmount decimal(20, 8),
	@DisplacmentType tinyint,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GFPCDetailID Uniqueidentifier
SET @GFPCDetailID = NEWID()
INSERT INTO [FPCDetail] (
	[GFPCDetailID],
	[GFPCMasterID],
	[OperationNo],
	[OperationTypeCode],
	[Description],
	[GFormulaID],
	[ExecuteTime],
	[DisplacmentAmount],
	[DisplacmentType],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GFPCDetailID,
	@GFPCMasterID,
	@OperationNo,
	@OperationTypeCode,
	@Description,
	@GFormulaID,
	@ExecuteTime,
	@DisplacmentAmount,
	@DisplacmentType,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GFPCDetailID AS GFPCDetailID";
            ExecuteCommand(strSQLComm);

            // The INNER JOIN to OperationType means a detail whose OperationTypeCode has no match
            // in that table is not returned. The other joins are LEFT OUTER, so an empty formula,
            // sale-request, project or MasrafUnit link still yields the row, with NULL in the
            // looked-up code and name columns. CenterProject is joined twice under the aliases
            // Vcp1 and Vcp2, one for each link column.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailSelect] (
	@GFPCDetailID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT     dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName,
          Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM         dbo.FPCDetail INNER JOIN
          dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN
          dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GFPCDetailID] = @GFPCDetailID";
            ExecuteCommand(strSQLComm);

            // Same joins and columns as usp_FPCDetailSelect, with no filter, so it returns every
            // detail that has a matching OperationType.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailSelectAll]
 AS
SET NOCOUNT ON
SELECT      dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName,
          Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM         dbo.FPCDetail INNER JOIN
          dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN
          dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(strSQLComm);

            // Same shape as usp_FPCDetailSelectAll, but limited to one master's lines through
            // GFPCMasterID. Details stored only with the int FPCMasterID have NULL here and never
            // match.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailSelectAllByFPCMasterID](
		@GFPCMasterID uniqueidentifier
)
 AS
SET NOCOUNT ON
SELECT dbo.FPCDetail.*, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.Formula.Amount, dbo.OperationType.OperationTypeName,
    Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.FPCDetail INNER JOIN
    dbo.OperationType ON dbo.FPCDetail.OperationTypeCode = dbo.OperationType.OperationTypeCode LEFT OUTER JOIN
    dbo.Formula ON dbo.FPCDetail.GFormulaID = dbo.Formula.GFormulaId LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON FPCDetail.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON FPCDetail.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON FPCDetail.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON FPCDetail.MasrafUnitId = Mu.MasrafUnitId
WHERE     (dbo.FPCDetail.GFPCMasterID = @GFPCMasterID)";
            ExecuteCommand(strSQLComm);

            // Every column is overwritten, including GFPCMasterID, so a detail can be moved to
            // another master. Omitting any link argument resets that link to NULL rather than
            // keeping the stored value.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCDetailUpdate] (
	@GFPCDetailID uniqueidentifier,
	@GFPCMasterID uniqueidentifier,
	@OperationNo nvarchar(10),
	@OperationTypeCode tinyint,
	@Description nvarchar(50),
	@GFormulaID uniqueidentifier,
	@ExecuteTime nvarchar(8),
	@DisplacmentAmount decimal(20, 8),
	@DisplacmentType tinyint,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[FPCDetail]
SET
	[GFPCMasterID] = @GFPCMasterID,
	[OperationNo] = @OperationNo,
	[OperationTypeCode] = @OperationTypeCode,
	[Description] = @Description,
	[GFormulaID] = @GFormulaID,
	[ExecuteTime] = @ExecuteTime,
	[DisplacmentAmount] = @DisplacmentAmount,
	[DisplacmentType] = @DisplacmentType,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GFPCDetailID] = @GFPCDetailID";
            // Master procedures follow; they mirror the detail ones but join the item table
            // tblKala instead of Formula and OperationType.
            ExecuteCommand(strSQLComm);

            // FPCMaster
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCMasterDelete] (
	@GFPCMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[FPCMaster]
WHERE
	[GFPCMasterID] = @GFPCMasterID";
            ExecuteCommand(strSQLComm);

            // As with the detail insert, the key comes from NEWID() and is handed back by the
            // final SELECT. GKalaID is required by the signature, but the four link parameters are
            // optional and default to NULL.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCMasterInsert] (
	@DiagramNo nvarchar(10),
	@Title nvarchar(100),
	@GKalaID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
DECLARE @GFPCMasterID uniqueidentifier
SET @GFPCMasterID = NEWID()
INSERT INTO [FPCMaster] (
	[GFPCMasterID],
	[DiagramNo],
	[Title],
	[GKalaID],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GFPCMasterID,
	@DiagramNo,
	@Title,
	@GKalaID,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)
SELECT @GFPCMasterID AS GFPCMasterID";
            ExecuteCommand(strSQLComm);

            // The INNER JOIN on tblKala.GKalaID means a master whose GKalaID is NULL or unknown is
            // not returned, even though the column allows NULL. The joins for the sale request,
            // the two projects and MasrafUnit are LEFT OUTER, so empty links only produce NULL
            // columns.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCMasterSelect] (
	@GFPCMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.FPCMaster.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
          Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.FPCMaster INNER JOIN dbo.tblKala ON dbo.FPCMaster.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON FPCMaster.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON FPCMaster.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON FPCMaster.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON FPCMaster.MasrafUnitId = Mu.MasrafUnitId
WHERE
	[GFPCMasterID] = @GFPCMasterID";
            ExecuteCommand(strSQLComm);

            // Unfiltered form of usp_FPCMasterSelect with the same joins, so masters without a
            // matching GKalaID are left out here as well.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCMasterSelectAll] AS
SET NOCOUNT ON
SELECT dbo.FPCMaster.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1,
     Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,
     Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.FPCMaster INNER JOIN dbo.tblKala ON dbo.FPCMaster.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON FPCMaster.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON FPCMaster.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON FPCMaster.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON FPCMaster.MasrafUnitId = Mu.MasrafUnitId";
            ExecuteCommand(strSQLComm);

            // GFPCMasterID is used only to find the row and is never changed. Link arguments left
            // out become NULL on the row.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_FPCMasterUpdate]
(
	@GFPCMasterID uniqueidentifier,
	@DiagramNo nvarchar(10),
	@Title nvarchar(100),
	@GKalaID uniqueidentifier,
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS
SET NOCOUNT ON
UPDATE
	[FPCMaster]
SET
	[DiagramNo] = @DiagramNo,
	[Title] = @Title,
	[GKalaID] = @GKalaID,
    [GSaleRequestID] = @GSaleRequestID,
    [CenterProjectId1] = @CenterProjectId1,
    [CenterProjectId2] = @CenterProjectId2,
    [MasrafUnitId] = @MasrafUnitId
WHERE
	[GFPCMasterID] = @GFPCMasterID";
            ExecuteCommand(strSQLComm);
        }

        /// <summary>
        /// Redefines the production summary and ingredient reports and sets up a row-level
        /// production report. All three take a datetime range compared with BETWEEN, so both ends
        /// are inclusive.
        /// </summary>
        private void Alter_Reports()
        {
            // Groups production by warehouse, formula, product and secondary unit. AmountScale
            // sums Amount times the product's SCALE, so 10 units at a scale of 2 add 20.
            // InvKalaMix joins the warehouse and item codes with an underscore, so 'W1' and 'A5'
            // give 'W1_A5'. The HAVING filters test only grouped columns, so they act like WHERE
            // filters. A NULL @GInvId or @GKalaId turns its filter off.
            string strSQLComm = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectReport]
(
	@FromDate datetime,
	@ToDate datetime,
	@GKalaId uniqueidentifier,
	@GInvId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, SUM(dbo.Production.Amount) AS Amount, dbo.tblInv.InvCode + '_' + kala.KalaNo AS InvKalaMix,
        kala.KalaNo AS ProductCode, kala.KalaName AS ProductName, kala.vahed1 AS ProductUnit, dbo.Production.GInvID, kala.GKalaID, SUM(dbo.Production.Amount * Kala.SCALE) AS AmountScale,
        SUM(dbo.View_SanadKala.VaredePrice) AS FinalizeCost, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1,
        kala.name1, kala.code2, kala.name2, kala.code3, kala.name3, kala.code4, kala.name4, dbo.tblSecondaryUnits.SecUnitName, SUM(dbo.Production.SecUnitQuantity) AS SecUnitQuantity
FROM  dbo.Production LEFT OUTER JOIN
        dbo.tblInv ON dbo.Production.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
        dbo.Formula ON dbo.Production.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
        dbo.View_KalaServiceWithGroup AS kala ON dbo.Production.GProductId = kala.GKalaID LEFT OUTER JOIN
        dbo.View_SanadKala ON dbo.Production.GProductionId = dbo.View_SanadKala.GOperID AND
        dbo.Production.GProductId = dbo.View_SanadKala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.Production.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE  (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate)
GROUP BY dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, kala.KalaNo, kala.KalaName, kala.vahed1, dbo.Production.GInvID,
        kala.GKalaID, kala.FaniNo, kala.KalaDesc, kala.KalaDesc2, kala.KalaDesc3, kala.KalaDesc4, kala.barCode, kala.code1, kala.name1, kala.code2, kala.name2,
        kala.code3, kala.name3, kala.code4, kala.name4, dbo.tblSecondaryUnits.SecUnitName, kala.SCALE
HAVING
	(dbo.Production.GInvID = @GInvId OR @GInvId IS NULL)
	AND
	(Kala.GKalaID = @GKalaID OR @GKalaID IS NULL)";
            ExecuteCommand(strSQLComm);

            // Unlike the summary report, every filter here is a plain equality, so a NULL @GKalaId
            // or @GInvId matches nothing and the result is empty. The INNER JOIN to View_SanadKala
            // keeps only ingredient rows that have a matching stock-voucher line for the same
            // operation and item.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_ProductionIngredientsSelectReportByData]
(
	@FromDate datetime,
	@ToDate datetime,
	@GKalaId uniqueidentifier,
	@GInvId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT SUM(PIS.Amount) AS Amount, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName,
       SUM(dbo.View_SanadKala.SaderePrice) AS ArzeshTaghribi
FROM   dbo.Production INNER JOIN
    dbo.ProductionIngredients AS PIS ON dbo.Production.GProductionId = PIS.GProductionId INNER JOIN
    dbo.tblKala ON PIS.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON PIS.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.View_SanadKala ON PIS.GProductionId = dbo.View_SanadKala.GOperID AND PIS.GKalaId = dbo.View_SanadKala.GKalaID
WHERE (dbo.Production.ProductionDate BETWEEN @FromDate AND @ToDate) AND (dbo.Production.GProductId = @GKalaID) AND (dbo.Production.GInvID = @GInvId)
GROUP BY dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName";
            ExecuteCommand(strSQLComm);

            // This minimal CREATE only makes sure the procedure exists so the ALTER below can
            // replace it. If the procedure already exists, SQL Server rejects the CREATE and the
            // ALTER alone defines the body.
            strSQLComm = @"CREATE PROCEDURE [dbo].[usp_ProductionSelectDetailReport]
(
	@FromDate datetime,
	@ToDate datetime,
	@GKalaId uniqueidentifier,
	@GInvId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT * FROM dbo.View_Production";
            ExecuteCommand(strSQLComm);

            // Returns one row per View_Production row instead of grouping. OUTER APPLY looks up
            // the matching voucher line by operation, product, warehouse, order, tracking number
            // and financial year. A production row with no voucher line is still returned, with
            // FinalizeCost NULL. A NULL @GInvId or @GKalaId disables that filter, as in the
            // summary report.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectDetailReport]
(
	@FromDate datetime,
	@ToDate datetime,
	@GKalaId uniqueidentifier,
	@GInvId uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT GProductionId, ProductionId, GOperId, [ProductionType], ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount, FinancialYear, RadyabiNo, SefareshNo,
	GFormulaId, GInvID, GProductId, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, RealAmount, StatusCode, GKartSefareshId, GLastProductId,
	GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, KalaNo, KalaName, vahed1, FaniNo, FormulaCode, FormulaName, InvCode, SecUnitName, InvName, WorkShiftTitle, CustNo,
	CustName, KartSefareshNo, LastProductCode, LastProductName, LastProductVahed, LastProductFaniNo, AccCode, AccName, SubDetailCode, SubDetailName, SubDetailCode5, SubDetailName5,
	SubDetailCode6, SubDetailName6, WorkStationCode, WorkStationName, MachineCode, MachineName, SetupTime, wFunction, CenterBaseCode, CenterBaseName, OperatorNames,
	Code1, Name1, Code2, Name2, Code3, Name3, Code4, Name4, Code5, Name5, Code6, Name6, Scale, KalaDesc, KalaDesc2, KalaDesc3, KalaDesc4, barCode, FinalizeCost
FROM  dbo.View_Production AS Wpd OUTER APPLY
	(SELECT VaredePrice AS FinalizeCost FROM dbo.View_SanadKala AS Snk WHERE Wpd.GOperID = Snk.GOperID AND GProductId = Snk.GKalaID
			AND Wpd.GInvID = Snk.GInvID AND Wpd.SefareshNo = Snk.SefareshNo AND Wpd.RadyabiNo = Snk.RadyabiNo AND Wpd.FinancialYear = Snk.FinancialYear) AS Sndk
WHERE  ProductionDate BETWEEN @FromDate AND @ToDate
    AND (Wpd.GInvID = @GInvId OR @GInvId IS NULL)
	AND (Wpd.GProductId = @GKalaID OR @GKalaID IS NULL)";
            ExecuteCommand(strSQLComm);
        }

        /// <summary>
        /// Adds a uniqueidentifier GSanadId beside the old int SanadId and makes SanadId nullable,
        /// so a row can carry either key.
        /// </summary>
        private void AlterTable_IndustrySanad()
        {
            string strSQLComm = @"ALTER TABLE IndustrySanad ADD GSanadId uniqueidentifier NULL";
            ExecuteCommand(strSQLComm);

            strSQLComm = @"ALTER TABLE IndustrySanad ALTER COLUMN SanadId int NULL";
            ExecuteCommand(strSQLComm);
        }

        /// <summary>
        /// Creates and then defines a report that sets production quantities against sales for one
        /// order and tracking number.
        /// </summary>
        private void ProdRemainReport()
        {
            // Placeholder body that only guarantees the procedure exists for the ALTER that
            // follows. It is rejected if the procedure is already there.
            string strSQLComm = @"CREATE PROCEDURE dbo.usp_ProdRemainReport AS  SELECT 1 AS ID ";
            ExecuteCommand(strSQLComm);

            // Dates come in as nvarchar and are compared as text with BETWEEN. The order is
            // therefore correct only when both sides use the same fixed-width, zero-padded form as
            // the defaults and the DateMDToSHD2 output. @SefareshNo and @RadyabiNo are plain
            // equalities: the empty-string defaults match only rows whose values are empty, and
            // rows holding NULL never match. Each UNION ALL branch fills one measure and puts zero
            // in the others. The outer GROUP BY then adds them up per item. For example, Nimeh 50,
            // Mahsol 30 and Forosh 12 give 20 for the third sum and 18 for the last.
            strSQLComm = @"ALTER PROCEDURE [dbo].[usp_ProdRemainReport]
(
	@FromDate nvarchar(10) = '1401/01/01',
	@ToDate nvarchar(10) = '1402/12/29' ,
	@SefareshNo nvarchar(10) = '',
	@RadyabiNo nvarchar(10) = ''
)
AS
BEGIN
	SET NOCOUNT ON;
    SELECT KalaNo AS [کد کالا], KalaName AS [نام کالا], vahed1 AS [واحد کالا], Sum(NimehAmount) AS [مقدار نیمه ساخته], Sum(MahsolAmount) AS [مقدار محصول],
            Sum(NimehAmount - MahsolAmount) AS [تولید نشده], Sum(Forosh) AS [فروش] , SUM(MahsolAmount - Forosh) AS [مانده]
    FROM (
        SELECT 0 AS RemainForosh, 0 AS Forosh, 0 AS MahsolAmount, Sum(Production.Amount) AS NimehAmount, tblKala.KalaNo, tblKala.KalaName, tblKala.vahed1
        FROM   Production INNER JOIN tblKala ON Production.GProductId = tblKala.GKalaID
        WHERE dbo.DateMDToSHD2(Production.ProductionDate) Between @FromDate And @ToDate
            AND Production.RadyabiNo = @RadyabiNo And Production.SefareshNo = @SefareshNo
            AND InvKalaTypeID = 3
        GROUP BY KalaNo, KalaName, vahed1
        Union All
        SELECT 0 AS RemainForosh, 0 AS Forosh, Sum(Production.Amount) AS MahsolAmount, 0 AS NimehAmount, tblKala.KalaNo, tblKala.KalaName, tblKala.vahed1
        FROM   Production INNER JOIN tblKala ON Production.GProductId = tblKala.GKalaID
        WHERE dbo.DateMDToSHD2(Production.ProductionDate) Between @FromDate And @ToDate
            AND Production.RadyabiNo = @RadyabiNo And Production.SefareshNo = @SefareshNo
            AND InvKalaTypeID = 1
        GROUP BY KalaNo, KalaName, vahed1
        Union All
        SELECT 0 AS RemainForosh, Sum(d.Quantity) AS Forosh, 0 AS MahsolAmount, 0 AS NimehAmount, tblKala.KalaNo, tblKala.KalaName, tblKala.vahed1
        FROM   SaleFactorMaster m INNER JOIN
        SaleFactorDetail d On m.GSaleFactorMasterID = d.GSaleFactorMasterID INNER JOIN tblKala ON d.GKalaID = tblKala.GKalaID
        Where SaleFactorDate Between @FromDate And @ToDate And SaleFactorStatusCode < 3
            AND d.RadyabiNo = @RadyabiNo And d.SefareshNo = @SefareshNo
            AND InvKalaTypeID = 1
        GROUP BY tblKala.KalaNo, KalaName, vahed1
        ) t1
    GROUP BY KalaNo, KalaName, vahed1
END ";
            ExecuteCommand(strSQLComm);
        }

        /// <summary>
        /// Creates the CenterBaseSarbar table and then attaches a default to its key.
        /// </summary>
        private void CenterBaseSarbar()
        {
            // The clustered primary key is the uniqueidentifier GCenterBaseSarbarId.
            // CenterBaseSarbarId is a separate bigint identity that counts up from 1. GCbId and
            // GAccId are required on every row, while the three GSubDetail columns may stay empty.
            string strSQLComm = @"CREATE TABLE [dbo].[CenterBaseSarbar](
	[GCenterBaseSarbarId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[CenterBaseSarbarId] [bigint] IDENTITY(1,1) NOT NULL,
	[GCbId] [uniqueidentifier] NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL,
	[GSubDetailId] [uniqueidentifier] NULL,
	[GSubDetailId5] [uniqueidentifier] NULL,
	[GSubDetailId6] [uniqueidentifier] NULL,
 CONSTRAINT [PK_CenterBaseSarbar] PRIMARY KEY CLUSTERED
(
	[GCenterBaseSarbarId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(strSQLComm);

            // Applied after CREATE TABLE as a named constraint, so inserts that leave out
            // GCenterBaseSarbarId get a NEWID() value instead of failing the NOT NULL rule.
            strSQLComm = @"ALTER TABLE [dbo].[CenterBaseSarbar] ADD  CONSTRAINT [DF_CenterBaseSarbar_DirectPeymentId]  DEFAULT (newid()) FOR [GCenterBaseSarbarId]";
            ExecuteCommand(strSQLComm);
        }
    }
}
