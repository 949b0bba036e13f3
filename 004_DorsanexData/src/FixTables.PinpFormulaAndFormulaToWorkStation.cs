/*
 * Creates and upgrades the database objects for production formulas by passing T-SQL batches, one
 * at a time, to ExecuteCommand from elsewhere in this partial class. Create_PinpFormula builds a
 * header table, PinpFormula, and a detail table, PinpFormulaDetail, then adds their defaults and
 * foreign key and the stored procedures that insert, read, update and delete them.
 * Alter_FormulaToWorkStation reshapes the existing FormulaToWorkStation table, rewrites some
 * stored values to fit new widths, and redefines its procedures. Within each method the order
 * matters: tables come before the constraints that name them, and columns come before the
 * procedures that read them.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every batch for the formula header and detail tables in sequence. Each procedure
        /// whose body is set by ALTER is first created with a short placeholder body.
        /// </summary>
        private void Create_PinpFormula()
        {
            // The clustered primary key is the GUID column GPinpFormulaID, so PinpFormulaID is
            // only an identity counter and not a key. GInvID and GPinpKalaID are required, while
            // the secondary unit, production order, customer and company are optional. decimal(20,
            // 8) allows 12 digits before the point and 8 after.
            var sqlCommand = @"CREATE TABLE [dbo].[PinpFormula](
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
            ExecuteCommand(sqlCommand);

            // This re-asserts the decimal(20, 8) precision on a table that already existed before
            // this upgrade. On a fresh table it changes nothing. Amount keeps its NOT NULL.
            sqlCommand = @"ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormula] ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(sqlCommand);


            // Each detail row points to its header through GPinpFormulaID. The three price columns
            // are decimal(18, 0) and hold whole numbers only, so a price of 1250.6 passed in is
            // stored as 1251. KalaPercent keeps four decimals, for example 12.3456.
            sqlCommand = @"CREATE TABLE [dbo].[PinpFormulaDetail](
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
            ExecuteCommand(sqlCommand);

            // These constraints run only after both tables exist, because the foreign key names
            // both of them. Through the defaults, an insert that leaves out a key gets newid(),
            // the status gets 1, and the percent, standard, loss and price columns get 0. The
            // foreign key has no ON DELETE clause, so a header row that still has detail rows
            // cannot be deleted.
            sqlCommand = @"ALTER TABLE [dbo].[PinpFormula] ADD  CONSTRAINT [DF_PinpFormula_GPinpFormulaID]  DEFAULT (newid()) FOR [GPinpFormulaID]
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
            ExecuteCommand(sqlCommand);

            // Like the header columns above, KalaStandard and KalaLoss restate NOT NULL because
            // ALTER COLUMN resets nullability. SecUnitQuantity is given none and stays nullable.
            sqlCommand = @"ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN SecUnitQuantity decimal(20, 8)
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaStandard decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpFormulaDetail] ALTER COLUMN KalaLoss decimal(20, 8) NOT NULL";
            ExecuteCommand(sqlCommand);

            // The placeholder body only makes the procedure exist so that the ALTER in the next
            // batch has something to change. The ALTER then sets the real parameters and body.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailInsert]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(sqlCommand);

            // The procedure makes the new detail key itself with NEWID() and returns it as a
            // one-row result set in the column GPinpFormulaDetailID. SET NOCOUNT ON stops the
            // INSERT's row-count message from coming back ahead of that result.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaDetailInsert] (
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
            ExecuteCommand(sqlCommand);

            // Because tblInv and tblKala are inner joins, a detail row whose warehouse or item key
            // has no match is left out of the result. The secondary unit is a left join, so
            // SecUnitName is NULL when GKalaSecUnitID is NULL.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailSelectAll]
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
            ExecuteCommand(sqlCommand);

            // Deletes every detail row of the given formula, not a single line. It has to run
            // before usp_PinpFormulaDelete for a formula that has details, or the foreign key
            // rejects the header delete.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDetailDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormulaDetail]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(sqlCommand);

            // This is the same create-then-alter pattern; the SELECT body is replaced by the ALTER
            // that follows.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaInsert]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(sqlCommand);

            // The header key is made here with NEWID() and returned as GPinpFormulaID.
            // FormulaStatusCode is a parameter without a default, so the column default of 1 does
            // not apply through this procedure. A FormulaCode longer than 10 characters is cut to
            // 10 when it is bound to the parameter.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaInsert] (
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
            ExecuteCommand(sqlCommand);


            // Returns at most one formula, since GPinpFormulaID is the primary key. It returns
            // nothing if the warehouse or item row is missing, because of the inner joins. A
            // missing production order, secondary unit or customer leaves those columns NULL.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelect] (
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
            ExecuteCommand(sqlCommand);

            // The inner join to InvUser returns only formulas whose warehouse has an InvUser row
            // for @GuCode, one output row per matching InvUser row. A @FormulaStatusCode of 0
            // matches every status. Passing 2 returns only rows with status 2.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaSelectAll] (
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
            ExecuteCommand(sqlCommand);

            // This placeholder is replaced by the full update body in the next batch.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaUpdate]
AS
SELECT * FROM PinpFormulaDetail";
            ExecuteCommand(sqlCommand);

            // Every column except the key is overwritten, so the caller must pass current values
            // for fields it is not changing. Passing NULL for an optional key clears it. An
            // unknown @GPinpFormulaID updates no rows and raises no error.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_PinpFormulaUpdate] (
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
            ExecuteCommand(sqlCommand);

            // Removes only the header row. Its details must already be gone through
            // usp_PinpFormulaDetailDelete because of FK_PinpFormulaDetail_PinpFormula.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_PinpFormulaDelete] (
	@GPinpFormulaID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpFormula]
WHERE
	[GPinpFormulaID] = @GPinpFormulaID";
            ExecuteCommand(sqlCommand);
        }

        /// <summary>
        /// Upgrades an existing FormulaToWorkStation table in place. It drops old columns, widens
        /// two text columns and pads their old values, adds new nullable columns, and then
        /// redefines the procedures that use them.
        /// </summary>
        private void Alter_FormulaToWorkStation()
        {
            // These drops leave the G-prefixed GUID columns, such as GFormulaId, as the only links
            // to formulas, work stations and machines. The procedures below use only those.
            var sqlCommand = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN FormulaId, WorkStationId, MachineId";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.FormulaToWorkStation
	DROP COLUMN GetTransferLastDate, GetTransferLastTime, SiteCode";
            ExecuteCommand(sqlCommand);

            // The columns are widened before the padding update below, so the padded 10- and
            // 7-character values fit.
            sqlCommand = @"ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN wFunction nvarchar(10)
ALTER TABLE dbo.FormulaToWorkStation ALTER COLUMN SetupTime nvarchar(7)";
            ExecuteCommand(sqlCommand);

            // Values of the old lengths get a leading "00". For example, the 8-character
            // '12345678' becomes '0012345678', and a 5-character SetupTime becomes 7 characters.
            // Values of any other length, and NULLs, are left as they are. A padded value no
            // longer has the matched length, so running this again does not pad it twice.
            sqlCommand = @"UPDATE FormulaToWorkStation SET wFunction = '00' + wFunction WHERE LEN(wFunction) = 8
UPDATE FormulaToWorkStation SET SetupTime = '00' + SetupTime WHERE LEN(SetupTime) = 5";
            ExecuteCommand(sqlCommand);

            // All added columns are nullable and have no default, so existing rows get NULL in
            // them.
            sqlCommand = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(sqlCommand);

            sqlCommand = @"ALTER TABLE dbo.FormulaToWorkStation ADD
	GServiceID uniqueidentifier NULL,
	FromTime nvarchar(8) NULL,
	ToTime nvarchar(8) NULL,
	StandardAmount decimal(18, 2) NULL";
            ExecuteCommand(sqlCommand);

            // Every new parameter has a default of NULL, so it may be left out.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationInsert]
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
            // Only ALTER is issued here, so usp_FormulaToWorkStationInsert must already exist. It
            // returns the key it made with NEWID() as GFormulaToWorkStationId.
            ExecuteCommand(sqlCommand);

            // All joins are left joins, so every link row of the formula is returned even when its
            // formula, machine, service or other referenced row is missing. View_CenterProjects is
            // joined twice under Vcp1 and Vcp2, one for each center project key, and the aliases
            // VcpCode1/VcpName1 and VcpCode2/VcpName2 keep their columns apart.
            // FormulaToWorkStation.* includes the columns added above.
            sqlCommand = @"ALTER PROCEDURE [dbo].[usp_FormulaToWorkStationSelectAllByFormulaId]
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
            ExecuteCommand(sqlCommand);

            // Removes every work-station link of the given formula in one statement. A formula
            // with no links deletes nothing and raises no error.
            sqlCommand = @"CREATE PROCEDURE [dbo].[usp_FormulaToWorkStationDeleteByGFormulaId]
(
	@GFormulaId uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM dbo.FormulaToWorkStation WHERE GFormulaId = @GFormulaId";
            ExecuteCommand(sqlCommand);
        }
    }
}
