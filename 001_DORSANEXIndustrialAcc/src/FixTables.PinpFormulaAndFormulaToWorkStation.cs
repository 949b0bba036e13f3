/*
 * Creates the PinpFormula header table and its PinpFormulaDetail child table, then adds their
 * defaults, foreign key and stored procedures, and reshapes the existing FormulaToWorkStation
 * table and its procedures. Every step is a T-SQL string passed to ExecuteCommand on this partial
 * class, one batch per call. Order matters within each method: tables come before constraints that
 * reference them, columns are widened before data is padded to the new width, and columns are
 * added before the procedures that read or write them are altered.
 */
using System.Data.SqlClient;
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs its batches top to bottom: header table, detail table, defaults and foreign key,
        /// then the detail and header procedures. PinpFormula must exist before the foreign key
        /// batch references it.
        /// </summary>
        private void Create_PinpFormula()
        {
            // The clustered primary key is the GUID column, not the identity column, and every
            // procedure below looks rows up by the GUID.
            string sql = @"CREATE TABLE [dbo].[PinpFormula](
	[PinpFormulaID] [int] IDENTITY(1,1) NOT NULL,
	[GPinpFormulaID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[FormulaCode] [nvarchar](10) NOT NULL,
	[FormulaName] [nvarchar](100) NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GPinpKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
	[FormulaStatusCode] [tinyint] NOT NULL,
	[GProductionOrderId] [uniqueidentifier] NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_PinpFormula] PRIMARY KEY CLUSTERED 
(
	[GPinpFormulaID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            // ALTER COLUMN sets these types whether the table was just created above or was
            // already present with another precision; on a fresh table it restates the same type.
            sql = @"ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            this.ExecuteCommand(sql);
            // Each detail row points at its header through GPinpFormulaID, which the foreign key
            // added in the next batch enforces.
            sql = @"CREATE TABLE [dbo].[PinpFormulaDetail](
	[PinpFormulaDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GPinpFormulaDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpFormulaID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NULL,
	[KalaPercent] [decimal](18, 4) NOT NULL,
	[KalaStandard] [decimal](20, 8) NOT NULL,
	[KalaLoss] [decimal](20, 8) NOT NULL,
	[IngredientsPrice] [decimal](18, 0) NOT NULL,
	[PaymentPrice] [decimal](18, 0) NOT NULL,
	[OverheadPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PinpFormulaDetail] PRIMARY KEY CLUSTERED 
(
	[GPinpFormulaDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(sql);
            // The defaults give new rows a fresh GUID key, a FormulaStatusCode of 1 and zero for
            // the percent, standard, loss and price columns. The foreign key is created WITH CHECK
            // and has no cascade, so a header cannot be deleted while detail rows still reference
            // it.
            sql = @"ALTER TABLE [dbo].[PinpFormula] ADD  CONSTRAINT [DF_PinpFormula_GPinpFormulaID]  DEFAULT (newid()) FOR [GPinpFormulaID]
ALTER TABLE [dbo].[PinpFormula] ADD  CONSTRAINT [DF_PinpFormula_FormulaStatusCode]  DEFAULT ((1)) FOR [FormulaStatusCode]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_GPinpFormulaDetailID]  DEFAULT (newid()) FOR [GPinpFormulaDetailID]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_KalaPercent]  DEFAULT ((0)) FOR [KalaPercent]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_KalaStandard]  DEFAULT ((0)) FOR [KalaStandard]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_KalaLoss]  DEFAULT ((0)) FOR [KalaLoss]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_SarbarPrice]  DEFAULT ((0)) FOR [IngredientsPrice]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_PaymentPrice]  DEFAULT ((0)) FOR [PaymentPrice]
ALTER TABLE [dbo].[PinpFormulaDetail] ADD  CONSTRAINT [DF_PinpFormulaDetail_OverheadPrice]  DEFAULT ((0)) FOR [OverheadPrice]
ALTER TABLE [dbo].[PinpFormulaDetail]  WITH CHECK ADD  CONSTRAINT [FK_PinpFormulaDetail_PinpFormula] FOREIGN KEY([GPinpFormulaID])
REFERENCES [dbo].[PinpFormula] ([GPinpFormulaID])
ALTER TABLE [dbo].[PinpFormulaDetail] CHECK CONSTRAINT [FK_PinpFormulaDetail_PinpFormula]";
            this.ExecuteCommand(sql);
            // Brings an existing PinpFormulaDetail to the same decimal(20, 8) types as the CREATE
            // above; on a table just created these are no-ops.
            sql = @"ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaStandard decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaLoss decimal(20, 8) NOT NULL";
            this.ExecuteCommand(sql);

            //Stored procedures
            #region usp_PinpFormulaDetailInsert
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailInsert]
AS 
SELECT * FROM PinpFormulaDetail";
            // A placeholder body that only makes sure the procedure exists, so the ALTER that
            // follows has something to replace on a fresh database.
            this.ExecuteCommand(sql);
            // The procedure makes the key itself with NEWID() and returns it as a one-row,
            // one-column result, so callers read GPinpFormulaDetailID from the result set and do
            // not pass it in.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaDetailInsert] (
	@GPinpFormulaID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@KalaPercent decimal(18, 4),
	@KalaStandard decimal(20, 8),
	@KalaLoss decimal(20, 8),
	@IngredientsPrice decimal(18, 0),
	@PaymentPrice decimal(18, 0),
	@OverheadPrice decimal(18, 0)
)
AS

SET NOCOUNT ON

DECLARE @GPinpFormulaDetailID uniqueidentifier
SET @GPinpFormulaDetailID = NEWID()

INSERT INTO [PinpFormulaDetail] (
	[GPinpFormulaDetailID],
	[GPinpFormulaID],
	[GInvID],
	[GKalaID],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[KalaPercent],
	[KalaStandard],
	[KalaLoss],
	[IngredientsPrice],
	[PaymentPrice],
	[OverheadPrice]
) VALUES (
	@GPinpFormulaDetailID,
	@GPinpFormulaID,
	@GInvID,
	@GKalaID,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@KalaPercent,
	@KalaStandard,
	@KalaLoss,
	@IngredientsPrice,
	@PaymentPrice,
	@OverheadPrice
)

SELECT @GPinpFormulaDetailID AS GPinpFormulaDetailID";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaDetailSelectAll
            // Inner joins to tblInv and tblKala drop any detail row whose GInvID or GKalaID has no
            // match there. The secondary unit is a left join, so a detail with a null
            // GKalaSecUnitID still appears, with SecUnitName null.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailSelectAll] 
(
	@GPinpFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.PinpFormulaDetail.PinpFormulaDetailID, dbo.PinpFormulaDetail.GPinpFormulaDetailID, dbo.PinpFormulaDetail.GInvID, dbo.PinpFormulaDetail.GKalaID, 
        dbo.PinpFormulaDetail.Amount, dbo.PinpFormulaDetail.GKalaSecUnitID, dbo.PinpFormulaDetail.SecUnitQuantity, dbo.PinpFormulaDetail.KalaPercent, 
        dbo.PinpFormulaDetail.KalaStandard, dbo.PinpFormulaDetail.KalaLoss, dbo.PinpFormulaDetail.IngredientsPrice, dbo.PinpFormulaDetail.PaymentPrice, 
        dbo.PinpFormulaDetail.OverheadPrice, dbo.PinpFormulaDetail.GPinpFormulaID, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, 
        dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.PeygiriNo, dbo.tblKala.SCALE, dbo.tblSecondaryUnits.SecUnitName
FROM  dbo.PinpFormulaDetail INNER JOIN
        dbo.tblInv ON dbo.PinpFormulaDetail.GInvID = dbo.tblInv.GInvID INNER JOIN
        dbo.tblKala ON dbo.PinpFormulaDetail.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.PinpFormulaDetail.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE GPinpFormulaID = @GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaDetailDelete
            // Deletes every detail row of one header, not a single detail, so saving a formula's
            // lines can clear them and reinsert them. It must run before usp_PinpFormulaDelete for
            // a header that has details, or the foreign key rejects the delete.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PinpFormulaDetail]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion

            #region usp_PinpFormulaInsert
            // Same placeholder-then-ALTER pattern as the detail insert; the stub body is replaced
            // below.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaInsert]
AS 
SELECT * FROM PinpFormulaDetail";
            this.ExecuteCommand(sql);
            // As with the detail insert, the GUID key is made here and returned by the final
            // SELECT. FormulaStatusCode is passed in explicitly, so the column default of 1 does
            // not apply to rows added through this procedure.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaInsert] (
	@FormulaCode nvarchar(10),
	@FormulaName nvarchar(100),
	@GInvID uniqueidentifier,
	@GPinpKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@FormulaStatusCode tinyint,
	@GProductionOrderId uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@GCompanyID uniqueidentifier
)
AS

SET NOCOUNT ON

DECLARE @GPinpFormulaID uniqueidentifier
SET @GPinpFormulaID = NEWID()

INSERT INTO [PinpFormula] (
	[GPinpFormulaID],
	[FormulaCode],
	[FormulaName],
	[GInvID],
	[GPinpKalaID],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[FormulaStatusCode],
	[GProductionOrderId],
	[GCustomerID],
	[GCompanyID]
) VALUES (
	@GPinpFormulaID,
	@FormulaCode,
	@FormulaName,
	@GInvID,
	@GPinpKalaID,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@FormulaStatusCode,
	@GProductionOrderId,
	@GCustomerID,
	@GCompanyID
)

SELECT @GPinpFormulaID AS GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaSelect
            // Returns at most one header, joined to its inventory and item (inner joins) and to
            // the optional production order, secondary unit and customer (left joins, null when
            // the key is null or unmatched).
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelect] (
	@GPinpFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.PinpFormula.PinpFormulaID, dbo.PinpFormula.GPinpFormulaID, dbo.PinpFormula.FormulaCode, dbo.PinpFormula.FormulaName, dbo.PinpFormula.GInvID, 
        dbo.PinpFormula.GPinpKalaID, dbo.PinpFormula.Amount, dbo.PinpFormula.GKalaSecUnitID, dbo.PinpFormula.SecUnitQuantity, dbo.PinpFormula.FormulaStatusCode, 
        dbo.PinpFormula.GProductionOrderId, dbo.PinpFormula.GCustomerID, dbo.PinpFormula.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, 
        dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.PeygiriNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, 
        dbo.tblCustomer.CustName, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate
FROM  dbo.PinpFormula INNER JOIN
        dbo.tblInv ON dbo.PinpFormula.GInvID = dbo.tblInv.GInvID INNER JOIN
        dbo.tblKala ON dbo.PinpFormula.GPinpKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.ProductionOrder ON dbo.ProductionOrder.GProductionOrderId = dbo.PinpFormula.GProductionOrderId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.tblSecondaryUnits.GSecUnitID = dbo.PinpFormula.GKalaSecUnitID LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.PinpFormula.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE [GPinpFormulaID] = @GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaSelectAll
            // Unlike usp_PinpFormulaSelect, this adds an inner join to InvUser, so only formulas
            // whose inventory is linked to @GuCode are returned. A @FormulaStatusCode of 0 acts as
            // "any status": passing 0 returns every status, while passing 1 returns only rows with
            // FormulaStatusCode = 1.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelectAll] (
	@GuCode uniqueidentifier,
	@FormulaStatusCode tinyint
)
AS

SET NOCOUNT ON

SELECT dbo.PinpFormula.PinpFormulaID, dbo.PinpFormula.GPinpFormulaID, dbo.PinpFormula.FormulaCode, dbo.PinpFormula.FormulaName, dbo.PinpFormula.GInvID, 
        dbo.PinpFormula.GPinpKalaID, dbo.PinpFormula.Amount, dbo.PinpFormula.GKalaSecUnitID, dbo.PinpFormula.SecUnitQuantity, dbo.PinpFormula.FormulaStatusCode, 
        dbo.PinpFormula.GProductionOrderId, dbo.PinpFormula.GCustomerID, dbo.PinpFormula.GCompanyID, dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblKala.KalaNo, 
        dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, dbo.tblKala.PeygiriNo, dbo.tblSecondaryUnits.SecUnitName, dbo.tblCustomer.CustNo, 
        dbo.tblCustomer.CustName, dbo.ProductionOrder.OrderNo, dbo.ProductionOrder.OrderDate
FROM  dbo.PinpFormula INNER JOIN
        dbo.tblInv ON dbo.PinpFormula.GInvID = dbo.tblInv.GInvID  INNER JOIN
        dbo.InvUser ON dbo.PinpFormula.GInvID = dbo.InvUser.GInvID INNER JOIN
        dbo.tblKala ON dbo.PinpFormula.GPinpKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.ProductionOrder ON dbo.ProductionOrder.GProductionOrderId = dbo.PinpFormula.GProductionOrderId LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.tblSecondaryUnits.GSecUnitID = dbo.PinpFormula.GKalaSecUnitID LEFT OUTER JOIN
        dbo.tblCustomer ON dbo.PinpFormula.GCustomerID = dbo.tblCustomer.GCustomerID
WHERE InvUser.GuCode = @GuCode AND (FormulaStatusCode = @FormulaStatusCode OR @FormulaStatusCode = 0)";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaUpdate
            // Placeholder so the following ALTER can set the real update body on a fresh database.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaUpdate]
AS 
SELECT * FROM PinpFormulaDetail";
            this.ExecuteCommand(sql);
            // Overwrites every header column except the key and the identity column; passing null
            // for an optional column clears it. Detail rows are left untouched, so callers change
            // them separately.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaUpdate] (
	@GPinpFormulaID uniqueidentifier,
	@FormulaCode nvarchar(10),
	@FormulaName nvarchar(100),
	@GInvID uniqueidentifier,
	@GPinpKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@FormulaStatusCode tinyint,
	@GProductionOrderId uniqueidentifier,
	@GCustomerID uniqueidentifier,
	@GCompanyID uniqueidentifier
)
AS

SET NOCOUNT ON

UPDATE
	[PinpFormula]
SET
	[FormulaCode] = @FormulaCode,
	[FormulaName] = @FormulaName,
	[GInvID] = @GInvID,
	[GPinpKalaID] = @GPinpKalaID,
	[Amount] = @Amount,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
	[FormulaStatusCode] = @FormulaStatusCode,
	[GProductionOrderId] = @GProductionOrderId,
	[GCustomerID] = @GCustomerID,
	[GCompanyID] = @GCompanyID
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion
            #region usp_PinpFormulaDelete
            // Removes only the header row; detail rows must already be gone, through
            // usp_PinpFormulaDetailDelete, because of the foreign key.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PinpFormula]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            this.ExecuteCommand(sql);
            #endregion
        }

        /// <summary>
        /// Migrates an existing FormulaToWorkStation table and its procedures. Columns are dropped,
        /// then wFunction and SetupTime are widened, then their stored values are padded, then new
        /// nullable columns are added before the procedures that use them are altered.
        /// </summary>
        private void Alter_FormulaToWorkStation()
        {
            // Drops the FormulaId, WorkStationId and MachineId columns; the procedures below read
            // and write the GFormulaId, GWorkStationId and GMachineId columns instead.
            string sql = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN FormulaId, WorkStationId, MachineId";
            this.ExecuteCommand(sql);
            sql = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
            this.ExecuteCommand(sql);
            // Sets wFunction to nvarchar(10) and SetupTime to nvarchar(7). This must run before
            // the padding UPDATE, which lengthens values to exactly these sizes.
            sql = @"ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN wFunction nvarchar(10)
ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN SetupTime nvarchar(7)";
            this.ExecuteCommand(sql);
            // Prefixes '00' to values two characters short of the new width: an 8-character
            // wFunction becomes 10 characters, a 5-character SetupTime becomes 7. Values of any
            // other length are left as they are.
            sql = @"UPDATE FormulaToWorkStation SET wFunction = '00' + wFunction WHERE LEN(wFunction) = 8
UPDATE FormulaToWorkStation SET SetupTime = '00' + SetupTime WHERE LEN(SetupTime) = 5";
            this.ExecuteCommand(sql);
            #region P1
            // All added columns are NULL-able, so existing rows need no values and stay valid.
            sql = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            this.ExecuteCommand(sql);
            // FromTime and ToTime are nvarchar(8), the same width the insert procedure below
            // declares for them.
            sql = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GServiceID uniqueidentifier NULL,
	FromTime nvarchar(8) NULL,
	ToTime nvarchar(8) NULL,
	StandardAmount decimal(18, 2) NULL";
            this.ExecuteCommand(sql);
            // Every new parameter has a default, so callers written for the older signature
            // still work.
            sql = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationInsert] 
(
	@GFormulaId uniqueidentifier,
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
	@StandardAmount decimal(18, 2) = NULL
)
AS

SET NOCOUNT ON

DECLARE @GFormulaToWorkStationId uniqueidentifier
SET @GFormulaToWorkStationId = NEWID()

INSERT INTO [FormulaToWorkStation] (
	[GFormulaToWorkStationId],
	[GFormulaId],
	[GWorkStationId],
	[GMachineId],
	[wFunction],
	[SetupTime],
    [GSaleRequestID],
    [CenterProjectId1],
    [CenterProjectId2],
    [MasrafUnitId],
	[GServiceID],
	[FromTime],
	[ToTime],
	[StandardAmount]
) VALUES (
	@GFormulaToWorkStationId,
	@GFormulaId,
	@GWorkStationId,
	@GMachineId,
	@wFunction,
	@SetupTime,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId,
	@GServiceID,
	@FromTime,
	@ToTime,
	@StandardAmount
)

SELECT @GFormulaToWorkStationId AS GFormulaToWorkStationId";
            this.ExecuteCommand(sql);
            // Every join is a left join, so each link row of the formula is returned even when its
            // work station, machine, service, sale request, project or consumption-unit reference
            // is null or unmatched. View_CenterProjects is joined twice, under aliases Vcp1 and
            // Vcp2, once for each project column. FormulaToWorkStation.* picks up the columns
            // added above.
            sql = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationSelectAllByFormulaId] 
(
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.FormulaToWorkStation.*, dbo.WorkStation.WorkStationCode, dbo.WorkStation.WorkStationName, dbo.Formula.FormulaCode, 
    dbo.Formula.FormulaName, dbo.Machine.MachineCode, dbo.Machine.MachineName, Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, 
    Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, Vcp2.SubDetailCode AS VcpCode2, 
    Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName, SI.ServiceCode, SI.ServiceName, SI.vahed1, SI.Barcode
FROM  dbo.FormulaToWorkStation LEFT OUTER JOIN
	dbo.Formula ON dbo.FormulaToWorkStation.GFormulaId = dbo.Formula.GFormulaId LEFT OUTER JOIN
	dbo.WorkStation ON dbo.FormulaToWorkStation.GWorkStationId = dbo.WorkStation.GWorkStationId LEFT OUTER JOIN
	dbo.Machine ON dbo.FormulaToWorkStation.GMachineId = dbo.Machine.GMachineId LEFT OUTER JOIN
	dbo.ServiceInfo AS SI ON FormulaToWorkStation.GServiceID = SI.GServiceID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON FormulaToWorkStation.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON FormulaToWorkStation.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON FormulaToWorkStation.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON FormulaToWorkStation.MasrafUnitId = Mu.MasrafUnitId
WHERE dbo.FormulaToWorkStation.GFormulaId = @GFormulaId";
            this.ExecuteCommand(sql);
            // Created rather than altered, and removes all work-station links of one formula at
            // once, for example before a formula's links are reinserted.
            sql = @"CREATE PROCEDURE [dbo].[usp_FormulaToWorkStationDeleteByGFormulaId] 
(
	@GFormulaId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM dbo.FormulaToWorkStation WHERE GFormulaId = @GFormulaId";
            this.ExecuteCommand(sql);

            #endregion
        }
    }
}
