/*
 * Builds the database schema for product formulas, their ingredient lines and their links to work
 * stations, by passing T-SQL batches one at a time to ExecuteCommand. Create_PinpFormula creates
 * the formula header table and the detail table, then adds their defaults and foreign key, then
 * adds the procedures that insert, read, update and delete them. Alter_FormulaToWorkStation
 * reshapes an existing link table, pads its stored values to the new column widths and redefines
 * that table's procedures. The order of batches within each method matters because later batches
 * rely on the objects and column widths that earlier ones set up.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates PinpFormula (one row per formula, keyed by the GUID GPinpFormulaID) and
        /// PinpFormulaDetail (ingredient lines pointing to a formula through GPinpFormulaID), plus
        /// their stored procedures. Both primary keys are clustered on the uniqueidentifier column,
        /// not on the int identity column.
        /// </summary>
        private void Create_PinpFormula()
        {
            var command = @"CREATE TABLE [dbo].[PinpFormula](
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
            ExecuteCommand(command);

            // Sets Amount and SecUnitQuantity to decimal(20, 8), the same precision that the
            // insert and update procedures declare for these parameters.
            command = @"ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(command);

            // Detail rows carry their own GInvID and GKalaID, so each ingredient line can name a
            // different inventory and item than its formula header.
            command = @"CREATE TABLE [dbo].[PinpFormulaDetail](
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
            ExecuteCommand(command);

            // This batch runs only after both tables exist, because the foreign key references
            // PinpFormula. The key has no ON DELETE action, so a formula that still has detail
            // rows cannot be deleted. Defaults give new formulas status 1 and new detail rows zero
            // for the percent, standard, loss and price columns when an insert leaves them out.
            command = @"ALTER TABLE [dbo].[PinpFormula] ADD  CONSTRAINT [DF_PinpFormula_GPinpFormulaID]  DEFAULT (newid()) FOR [GPinpFormulaID]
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
            ExecuteCommand(command);

            // Sets the detail quantity columns to decimal(20, 8). KalaPercent stays decimal(18, 4)
            // and the three price columns stay whole-number decimal(18, 0).
            command = @"ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaStandard decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaLoss decimal(20, 8)";
            ExecuteCommand(command);

            // ALTER PROCEDURE needs the procedure to exist already. This CREATE therefore makes it
            // with a placeholder body, and the ALTER that follows replaces that body with the real
            // one.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailInsert]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(command);

            // The procedure creates the new key itself with NEWID() instead of relying on the
            // column default, then returns it as a one-row, one-column result. SET NOCOUNT ON
            // keeps the row-count message of the INSERT out of what the caller reads.
            command = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaDetailInsert] (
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

            ExecuteCommand(command);

            // Inner joins to tblInv and tblKala drop any detail line whose inventory or item row
            // is absent. The left join to tblSecondaryUnits keeps lines with a null GKalaSecUnitID
            // and returns SecUnitName as null for them.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailSelectAll]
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
            ExecuteCommand(command);

            // Removes every ingredient line of one formula rather than a single line, so the
            // caller replaces a formula's lines as a whole set. Because of the foreign key, this
            // has to run before usp_PinpFormulaDelete for the same formula.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormulaDetail]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(command);

            // Placeholder body for the ALTER below. It selects from PinpFormulaDetail even though
            // the procedure belongs to the header table.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaInsert]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(command);

            // Works the same way as the detail insert: the GUID is generated inside the procedure
            // and returned as GPinpFormulaID. FormulaStatusCode is a required parameter, so the
            // column default of 1 does not apply through this path.
            command = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaInsert] (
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
            ExecuteCommand(command);

            // Returns at most one formula. Inventory and product item must exist (inner joins),
            // while production order, secondary unit and customer are optional and come back as
            // nulls when their ids are null or unmatched.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelect] (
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
            ExecuteCommand(command);

            // Lists the formulas whose inventory is linked in InvUser to @GuCode. A status of 0
            // turns off the status filter: with @FormulaStatusCode = 0 every status is returned,
            // with 2 only rows whose FormulaStatusCode is 2.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelectAll] (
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
            ExecuteCommand(command);

            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaUpdate]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(command);

            // Overwrites every non-key column from the parameters, so the caller must pass the
            // full current row. A null sent for a nullable column clears it, and a null sent for a
            // NOT NULL column makes the update fail.
            command = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaUpdate] (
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
            ExecuteCommand(command);

            // Fails while detail rows still reference this formula. Call
            // usp_PinpFormulaDetailDelete first.
            command = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormula]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(command);
        }

        /// <summary>
        /// Moves FormulaToWorkStation to GUID-only references and wider text columns, adds
        /// sales-request, cost-centre, consumption-unit, service, time-range and standard-amount
        /// columns, and redefines the insert and select procedures to carry them.
        /// </summary>
        private void Alter_FormulaToWorkStation()
        {
            // After these int columns are dropped, rows refer to formula, station and machine only
            // through GFormulaId, GWorkStationId and GMachineId, which the procedures below use.
            var command = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN FormulaId, WorkStationId, MachineId";
            ExecuteCommand(command);

            command = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
            ExecuteCommand(command);

            // Widens wFunction to 10 characters and SetupTime to 7. This must come before the
            // padding UPDATE, so that the longer padded values fit in the columns.
            command = @"ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN wFunction nvarchar(10)
ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN SetupTime nvarchar(7)";
            ExecuteCommand(command);

            // Adds two leading zeros only to values of one exact length. An 8-character wFunction
            // becomes 10 characters and a 5-character SetupTime becomes 7, filling the new widths.
            // Values of any other length are left unchanged.
            command = @"UPDATE FormulaToWorkStation SET wFunction = '00' + wFunction WHERE LEN(wFunction) = 8
UPDATE FormulaToWorkStation SET SetupTime = '00' + SetupTime WHERE LEN(SetupTime) = 5";
            ExecuteCommand(command);

            // All new columns are nullable, so existing rows stay valid without a default.
            // Existing rows get null in each new column.
            command = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(command);

            command = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GServiceID uniqueidentifier NULL,
	FromTime nvarchar(8) NULL,
	ToTime nvarchar(8) NULL,
	StandardAmount decimal(18, 2) NULL";
            ExecuteCommand(command);

            // Every parameter added in this batch is given a default of NULL,
            // so a caller that passes only the original five values still inserts a row, with the
            // new columns left null. As with the other inserts, the new key is generated here and
            // returned in a single-row result.
            command = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationInsert]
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
            ExecuteCommand(command);

            // Every join is a left join, so each link row of the formula is returned even when its
            // formula, station, machine, service, sales request, cost centre or consumption unit
            // is missing. View_CenterProjects is joined twice under the aliases Vcp1 and Vcp2, one
            // for each cost-centre column, and the code and name columns are renamed so that the
            // two joins do not collide.
            command = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationSelectAllByFormulaId]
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
            ExecuteCommand(command);

            // Removes all station links of one formula in one statement, leaving rows for other
            // formulas untouched. Deleting rows that do not exist simply affects zero rows.
            command = @"CREATE PROCEDURE [dbo].[usp_FormulaToWorkStationDeleteByGFormulaId]
(
	@GFormulaId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM dbo.FormulaToWorkStation WHERE GFormulaId = @GFormulaId";
            ExecuteCommand(command);
        }
    }
}
