/*
 * Builds the production-run schema on SQL Server by sending a fixed sequence of T-SQL batches
 * through ExecuteCommand. The batches first create the header table PinpProduct and its line table
 * PinpProductDetail. They then add defaults and the foreign key that ties lines to their header,
 * and add and widen columns. Last come the stored procedures that insert, read, update and delete
 * these rows. The order matters, because each batch uses objects made by earlier ones, and a
 * procedure that names a column of an existing table can only be created once that column exists.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step once, in order. Each string is sent as its own batch because CREATE
        /// PROCEDURE and ALTER PROCEDURE must be the first statement of a batch. None of the CREATE
        /// statements check whether the object already exists, so against a database that already
        /// has these objects SQL Server rejects them.
        /// </summary>
        private void Create_PinpProduct()
        {
            // Header row for one production run. GPinpProductID is the clustered primary key used
            // by the foreign key and all procedures. The identity PinpProductID is a separate
            // running number that the selects return but nothing here uses as a key. The quantity
            // columns are decimal(20, 8), which allows 12 digits before the point and 8 after.
            string cmd = @"CREATE TABLE [dbo].[PinpProduct](
	[PinpProductID] [int] IDENTITY(1,1) NOT NULL,
	[GPinpProductID] [uniqueidentifier] ROWGUIDCOL NOT NULL,
	[PinpProductNo] [nvarchar](10) NOT NULL,
	[AtfNo] [nvarchar](10) NOT NULL,
	[PinpProductDate] [nvarchar](10) NOT NULL,
	[GPinpFormulaId] [uniqueidentifier] NULL,
	[FinancialYear] [int] NOT NULL,
	[StartTime] [nvarchar](5) NOT NULL,
	[EndTime] [nvarchar](5) NOT NULL,
	[pDesc] [nvarchar](200) NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GPinpKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[SefareshNo] [nvarchar](10) NOT NULL,
	[RadyabiNo] [nvarchar](10) NOT NULL,
	[GProductionOrderId] [uniqueidentifier] NULL,
	[HavePeymankar] [bit] NOT NULL,
	[GCustomerID] [uniqueidentifier] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_PinpProduct] PRIMARY KEY CLUSTERED
(
	[GPinpProductID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            // The header table is created first so the foreign key added two batches later has a
            // table to reference.
            ExecuteCommand(cmd);
            // One row per material line of a run, linked to its header by GPinpProductID. The
            // three price columns are decimal(18, 0) and keep whole numbers only, so a value of
            // 1250.7 is stored as 1251.
            cmd = @"CREATE TABLE [dbo].[PinpProductDetail](
	[PinpProductDetailID] [int] IDENTITY(1,1) NOT NULL,
	[GPinpProductDetailID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GPinpProductID] [uniqueidentifier] NOT NULL,
	[GInvID] [uniqueidentifier] NOT NULL,
	[GKalaID] [uniqueidentifier] NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[GKalaSecUnitID] [uniqueidentifier] NULL,
	[SecUnitQuantity] [decimal](20, 8) NOT NULL,
	[IngredientsPrice] [decimal](18, 0) NOT NULL,
	[PaymentPrice] [decimal](18, 0) NOT NULL,
	[OverheadPrice] [decimal](18, 0) NOT NULL,
 CONSTRAINT [PK_PinpProductDetail] PRIMARY KEY CLUSTERED
(
	[GPinpProductDetailID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(cmd);
            // With these defaults, an insert that omits the columns still succeeds: key columns
            // get a fresh NEWID(), and quantities and prices get 0. WITH CHECK validates existing
            // detail rows against the header when the foreign key is added, and the CHECK
            // CONSTRAINT line leaves it enabled. There is no ON DELETE clause, so a header that
            // still has detail rows cannot be deleted.
            cmd =
                @"ALTER TABLE [dbo].[PinpProduct] ADD  CONSTRAINT [DF_PinpProduct_GPinpProductID]  DEFAULT (newid()) FOR [GPinpProductID]
ALTER TABLE [dbo].[PinpProduct] ADD  CONSTRAINT [DF_PinpProduct_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_GPinpProductDetailID]  DEFAULT (newid()) FOR [GPinpProductDetailID]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_IngredientsPrice]  DEFAULT ((0)) FOR [IngredientsPrice]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_PaymentPrice]  DEFAULT ((0)) FOR [PaymentPrice]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_OverheadPrice]  DEFAULT ((0)) FOR [OverheadPrice]
ALTER TABLE [dbo].[PinpProductDetail] WITH CHECK ADD  CONSTRAINT [FK_PinpProductDetail_PinpProduct] FOREIGN KEY([GPinpProductID])
REFERENCES [dbo].[PinpProduct] ([GPinpProductID])
ALTER TABLE [dbo].[PinpProductDetail] CHECK CONSTRAINT [FK_PinpProductDetail_PinpProduct]";
            ExecuteCommand(cmd);
            // A NOT NULL column with a default can be added to a table that already has rows,
            // because SQL Server fills those rows with 0. This must run before the detail
            // procedures that name PinpProductAmount are created.
            cmd = "ALTER TABLE dbo.PinpProductDetail ADD PinpProductAmount decimal(20, 8) NOT NULL CONSTRAINT DF_PinpProductDetail_PinpProductAmount DEFAULT 0";
            ExecuteCommand(cmd);
            // UnitPrice gets the same NOT NULL default of 0. usp_PinpProductUpdate below assigns
            // it, so the column has to exist first, or SQL Server rejects that procedure with an
            // invalid column name.
            cmd =
                "ALTER TABLE dbo.PinpProduct ADD UnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_PinpProduct_UnitPrice DEFAULT 0";
            ExecuteCommand(cmd);
            // Sets the header quantities to decimal(20, 8). Values already stored keep their
            // digits, so 35.125 reads back as 35.12500000.
            cmd = @"ALTER TABLE [dbo].[PinpProduct] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProduct] ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(cmd);
            // Gives the detail quantities the same width, including the PinpProductAmount column
            // added above, so header and line quantities share one decimal type.
            cmd = @"ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN PinpProductAmount decimal(20, 8) NOT NULL";
            ExecuteCommand(cmd);
            // Inserts a header and returns its key. The procedure generates the key with NEWID()
            // instead of relying on the column default, so the final SELECT can return it as a
            // one-row result named GPinpProductID; the detail inserts need that value. SET NOCOUNT
            // ON stops row-count messages, so that result is the only output. UnitPrice is not in
            // the column list, so a new row takes its default of 0.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductInsert] (
	@PinpProductNo nvarchar(10),
	@AtfNo nvarchar(10),
	@PinpProductDate nvarchar(10),
	@GPinpFormulaId uniqueidentifier,
	@FinancialYear int,
	@StartTime nvarchar(5),
	@EndTime nvarchar(5),
	@pDesc nvarchar(200),
	@GInvID uniqueidentifier,
	@GPinpKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@SefareshNo nvarchar(10),
	@RadyabiNo nvarchar(10),
	@GProductionOrderId uniqueidentifier,
	@HavePeymankar bit,
	@GCustomerID uniqueidentifier,
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductID uniqueidentifier
SET @GPinpProductID = NEWID()
INSERT INTO [PinpProduct] (
	[GPinpProductID],
	[PinpProductNo],
	[AtfNo],
	[PinpProductDate],
	[GPinpFormulaId],
	[FinancialYear],
	[StartTime],
	[EndTime],
	[pDesc],
	[GInvID],
	[GPinpKalaID],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[SefareshNo],
	[RadyabiNo],
	[GProductionOrderId],
	[HavePeymankar],
	[GCustomerID],
	[GCompanyID]
) VALUES (
	@GPinpProductID,
	@PinpProductNo,
	@AtfNo,
	@PinpProductDate,
	@GPinpFormulaId,
	@FinancialYear,
	@StartTime,
	@EndTime,
	@pDesc,
	@GInvID,
	@GPinpKalaID,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@SefareshNo,
	@RadyabiNo,
	@GProductionOrderId,
	@HavePeymankar,
	@GCustomerID,
	@GCompanyID
)
SELECT @GPinpProductID AS GPinpProductID";
            ExecuteCommand(cmd);

            // Reads one header by key, together with display fields from related tables. Because
            // tblInv and tblKala are INNER JOINs, a header whose inventory or item row is missing
            // returns nothing. The LEFT JOINs keep the row and give NULLs when the customer,
            // secondary unit, formula or production order is absent. tblCustomer is joined twice:
            // once for the run's own customer, and once as OrderCustomer for the linked production
            // order's customer, returned as OrderCustNo and OrderCustName.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductSelect] (
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpProduct.PinpProductID, dbo.PinpProduct.GPinpProductID, dbo.PinpProduct.PinpProductNo, dbo.PinpProduct.AtfNo, dbo.PinpProduct.PinpProductDate,
    dbo.PinpProduct.GPinpFormulaId, dbo.PinpProduct.FinancialYear, dbo.PinpProduct.StartTime, dbo.PinpProduct.EndTime, dbo.PinpProduct.pDesc,
    dbo.PinpProduct.GInvID, dbo.PinpProduct.GPinpKalaID, dbo.PinpProduct.Amount, dbo.PinpProduct.GKalaSecUnitID, dbo.PinpProduct.SecUnitQuantity,
    dbo.PinpProduct.SefareshNo, dbo.PinpProduct.RadyabiNo, dbo.PinpProduct.GProductionOrderId, dbo.PinpProduct.HavePeymankar, dbo.PinpProduct.GCustomerID,
    dbo.PinpProduct.GCompanyID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblSecondaryUnits.SecUnitName, dbo.ProductionOrder.OrderNo,
    dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo AS OrderAtfNo, OrderCustomer.CustNo AS OrderCustNo, OrderCustomer.CustName AS OrderCustName,
    dbo.PinpFormula.FormulaCode, dbo.PinpFormula.FormulaName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo,
    dbo.tblKala.PeygiriNo, dbo.tblKala.MojodiCtrl, dbo.tblKala.SCALE, dbo.tblKala.barCode, dbo.tblKala.KalaDesc, dbo.tblKala.KalaDesc2, dbo.tblKala.KalaDesc3,
    dbo.tblKala.KalaDesc4, dbo.tblKala.IranCode, dbo.tblKala.InvKalaTypeID, dbo.tblKala.KalaSerialForce, dbo.tblKala.KalaSerialPazir, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM dbo.PinpProduct INNER JOIN
    dbo.tblInv ON dbo.PinpProduct.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpProduct.GPinpKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.tblCustomer.GCustomerID = dbo.PinpProduct.GCustomerID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.PinpFormula ON dbo.PinpProduct.GPinpFormulaId = dbo.PinpFormula.GPinpFormulaID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.ProductionOrder.GProductionOrderId = dbo.PinpProduct.GProductionOrderId LEFT OUTER JOIN
    dbo.tblCustomer AS OrderCustomer ON dbo.ProductionOrder.GCustomerID = OrderCustomer.GCustomerID
WHERE [GPinpProductID] = @GPinpProductID";

            ExecuteCommand(cmd);

            // Lists headers for one financial year and HavePeymankar value that are visible to
            // GuCode. The INNER JOIN to InvUser is what limits the list: a run is returned only
            // when its inventory has an InvUser row with that GuCode. All three parameters are
            // plain equality filters, so passing NULL for any of them matches no rows.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductSelectAll] (
	@FinancialYear int,
	@HavePeymankar bit,
	@GuCode uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT  dbo.PinpProduct.PinpProductID, dbo.PinpProduct.GPinpProductID, dbo.PinpProduct.PinpProductNo, dbo.PinpProduct.AtfNo, dbo.PinpProduct.PinpProductDate,
    dbo.PinpProduct.GPinpFormulaId, dbo.PinpProduct.FinancialYear, dbo.PinpProduct.StartTime, dbo.PinpProduct.EndTime, dbo.PinpProduct.pDesc,
    dbo.PinpProduct.GInvID, dbo.PinpProduct.GPinpKalaID, dbo.PinpProduct.Amount, dbo.PinpProduct.GKalaSecUnitID, dbo.PinpProduct.SecUnitQuantity,
    dbo.PinpProduct.SefareshNo, dbo.PinpProduct.RadyabiNo, dbo.PinpProduct.GProductionOrderId, dbo.PinpProduct.HavePeymankar, dbo.PinpProduct.GCustomerID,
    dbo.PinpProduct.GCompanyID, dbo.tblCustomer.CustNo, dbo.tblCustomer.CustName, dbo.tblSecondaryUnits.SecUnitName, dbo.ProductionOrder.OrderNo,
    dbo.ProductionOrder.OrderDate, dbo.ProductionOrder.AtfNo AS OrderAtfNo, OrderCustomer.CustNo AS OrderCustNo, OrderCustomer.CustName AS OrderCustName,
    dbo.PinpFormula.FormulaCode, dbo.PinpFormula.FormulaName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo,
    dbo.tblKala.PeygiriNo, dbo.tblKala.MojodiCtrl, dbo.tblKala.SCALE, dbo.tblKala.barCode, dbo.tblKala.KalaDesc, dbo.tblKala.KalaDesc2, dbo.tblKala.KalaDesc3,
    dbo.tblKala.KalaDesc4, dbo.tblKala.IranCode, dbo.tblKala.InvKalaTypeID, dbo.tblKala.KalaSerialForce, dbo.tblKala.KalaSerialPazir, dbo.tblInv.InvCode, dbo.tblInv.InvName
FROM dbo.PinpProduct INNER JOIN
    dbo.tblInv ON dbo.PinpProduct.GInvID = dbo.tblInv.GInvID INNER JOIN
    dbo.tblKala ON dbo.PinpProduct.GPinpKalaID = dbo.tblKala.GKalaID  INNER JOIN
    dbo.InvUser ON dbo.PinpProduct.GInvID = dbo.InvUser.GInvID LEFT OUTER JOIN
    dbo.tblCustomer ON dbo.tblCustomer.GCustomerID = dbo.PinpProduct.GCustomerID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.PinpProduct.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.PinpFormula ON dbo.PinpProduct.GPinpFormulaId = dbo.PinpFormula.GPinpFormulaID LEFT OUTER JOIN
    dbo.ProductionOrder ON dbo.ProductionOrder.GProductionOrderId = dbo.PinpProduct.GProductionOrderId LEFT OUTER JOIN
    dbo.tblCustomer AS OrderCustomer ON dbo.ProductionOrder.GCustomerID = OrderCustomer.GCustomerID
WHERE  PinpProduct.FinancialYear = @FinancialYear AND InvUser.GuCode = @GuCode AND PinpProduct.HavePeymankar = @HavePeymankar";
            ExecuteCommand(cmd);
            // Overwrites every editable header column from the parameters; GPinpProductID is used
            // only to find the row. UnitPrice is always reset to 0, whatever it held before. If
            // the key matches no row, nothing changes and no error is raised.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductUpdate] (
	@GPinpProductID uniqueidentifier,
	@PinpProductNo nvarchar(10),
	@AtfNo nvarchar(10),
	@PinpProductDate nvarchar(10),
	@GPinpFormulaId uniqueidentifier,
	@FinancialYear int,
	@StartTime nvarchar(5),
	@EndTime nvarchar(5),
	@pDesc nvarchar(200),
	@GInvID uniqueidentifier,
	@GPinpKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@SefareshNo nvarchar(10),
	@RadyabiNo nvarchar(10),
	@GProductionOrderId uniqueidentifier,
	@HavePeymankar bit,
	@GCustomerID uniqueidentifier,
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[PinpProduct]
SET
	[PinpProductNo] = @PinpProductNo,
	[AtfNo] = @AtfNo,
	[PinpProductDate] = @PinpProductDate,
	[GPinpFormulaId] = @GPinpFormulaId,
	[FinancialYear] = @FinancialYear,
	[StartTime] = @StartTime,
	[EndTime] = @EndTime,
	[pDesc] = @pDesc,
	[GInvID] = @GInvID,
	[GPinpKalaID] = @GPinpKalaID,
	[Amount] = @Amount,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GProductionOrderId] = @GProductionOrderId,
	[HavePeymankar] = @HavePeymankar,
	[GCustomerID] = @GCustomerID,
	[GCompanyID] = @GCompanyID,
    [UnitPrice] = 0
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);

            // ALTER makes this body the current definition of usp_PinpProductUpdate. It matches
            // the definition created just above, including the reset of UnitPrice to 0.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpProductUpdate] (
	@GPinpProductID uniqueidentifier,
	@PinpProductNo nvarchar(10),
	@AtfNo nvarchar(10),
	@PinpProductDate nvarchar(10),
	@GPinpFormulaId uniqueidentifier,
	@FinancialYear int,
	@StartTime nvarchar(5),
	@EndTime nvarchar(5),
	@pDesc nvarchar(200),
	@GInvID uniqueidentifier,
	@GPinpKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@SefareshNo nvarchar(10),
	@RadyabiNo nvarchar(10),
	@GProductionOrderId uniqueidentifier,
	@HavePeymankar bit,
	@GCustomerID uniqueidentifier,
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
UPDATE
	[PinpProduct]
SET
	[PinpProductNo] = @PinpProductNo,
	[AtfNo] = @AtfNo,
	[PinpProductDate] = @PinpProductDate,
	[GPinpFormulaId] = @GPinpFormulaId,
	[FinancialYear] = @FinancialYear,
	[StartTime] = @StartTime,
	[EndTime] = @EndTime,
	[pDesc] = @pDesc,
	[GInvID] = @GInvID,
	[GPinpKalaID] = @GPinpKalaID,
	[Amount] = @Amount,
	[GKalaSecUnitID] = @GKalaSecUnitID,
	[SecUnitQuantity] = @SecUnitQuantity,
	[SefareshNo] = @SefareshNo,
	[RadyabiNo] = @RadyabiNo,
	[GProductionOrderId] = @GProductionOrderId,
	[HavePeymankar] = @HavePeymankar,
	[GCustomerID] = @GCustomerID,
	[GCompanyID] = @GCompanyID,
    [UnitPrice] = 0
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);

            // Deletes only the header row. Because of the foreign key added earlier, callers must
            // first remove the lines with usp_PinpProductDetailDeleteByGPinpProductID, or this
            // DELETE fails while detail rows remain.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductDelete] (
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[PinpProduct]
WHERE
	[GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);
            // Inserts one material line under an existing header. GPinpProductID must match a
            // PinpProduct row, or the foreign key rejects the insert. As with the header, the
            // procedure generates the new key and returns it as gPinpProductDetailID.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailInsert] (
	@GPinpProductID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@IngredientsPrice decimal(18, 0),
	@PaymentPrice decimal(18, 0),
	@OverheadPrice decimal(18, 0),
    @PinpProductAmount decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductDetailID uniqueidentifier
SET @GPinpProductDetailID = NEWID()
INSERT INTO [PinpProductDetail] (
	[GPinpProductDetailID],
	[GPinpProductID],
	[GInvID],
	[GKalaID],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[IngredientsPrice],
	[PaymentPrice],
	[OverheadPrice],
    [PinpProductAmount]
) VALUES (
	@GPinpProductDetailID,
	@GPinpProductID,
	@GInvID,
	@GKalaID,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@IngredientsPrice,
	@PaymentPrice,
	@OverheadPrice,
    @PinpProductAmount
)
SELECT @GPinpProductDetailID AS gPinpProductDetailID";
            ExecuteCommand(cmd);
            // Returns all lines of one header, with inventory, item and secondary-unit display
            // fields. A header with no lines gives an empty result. The INNER JOINs drop lines
            // whose inventory or item row is missing, while a missing secondary unit only gives a
            // NULL SecUnitName.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailSelectByGPinpProductID] (
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.PinpProductDetail.PinpProductDetailID, dbo.PinpProductDetail.GPinpProductDetailID, dbo.PinpProductDetail.GPinpProductID, dbo.PinpProductDetail.GInvID,
        dbo.PinpProductDetail.GKalaID, dbo.PinpProductDetail.Amount, dbo.PinpProductDetail.GKalaSecUnitID, dbo.PinpProductDetail.SecUnitQuantity,
        dbo.PinpProductDetail.IngredientsPrice, dbo.PinpProductDetail.PaymentPrice, dbo.PinpProductDetail.OverheadPrice, dbo.tblInv.InvCode, dbo.tblInv.InvName,
        dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.MojodiCtrl, dbo.tblKala.FaniNo,
        dbo.tblKala.PeygiriNo, dbo.tblKala.SCALE, dbo.tblKala.barCode, dbo.tblKala.KalaDesc, dbo.tblKala.KalaDesc2, dbo.tblKala.KalaDesc3, dbo.tblKala.KalaDesc4,
        dbo.tblKala.IranCode, dbo.tblKala.InvKalaTypeID, dbo.tblKala.KalaSerialForce, dbo.tblKala.KalaSerialPazir, dbo.PinpProductDetail.PinpProductAmount
FROM  dbo.PinpProductDetail INNER JOIN
        dbo.tblInv ON dbo.PinpProductDetail.GInvID = dbo.tblInv.GInvID INNER JOIN
        dbo.tblKala ON dbo.PinpProductDetail.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.PinpProductDetail.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);
            // Removes all lines of a header in one statement; on a header with no lines it affects
            // nothing. This is the step usp_PinpProductDelete needs first.
            cmd = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailDeleteByGPinpProductID] (
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM [PinpProductDetail]
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);
            // ALTER makes this the current line insert. It differs from the definition created
            // above only in the declared type of @PaymentPrice, and it still generates and returns
            // a new gPinpProductDetailID.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpProductDetailInsert] (
	@GPinpProductID uniqueidentifier,
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@Amount decimal(20, 8),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@IngredientsPrice decimal(18, 0),
	@PaymentPrice decimal(20, 8),
	@OverheadPrice decimal(18, 0),
    @PinpProductAmount decimal(20, 8)
)
AS
SET NOCOUNT ON
DECLARE @GPinpProductDetailID uniqueidentifier
SET @GPinpProductDetailID = NEWID()
INSERT INTO [PinpProductDetail] (
	[GPinpProductDetailID],
	[GPinpProductID],
	[GInvID],
	[GKalaID],
	[Amount],
	[GKalaSecUnitID],
	[SecUnitQuantity],
	[IngredientsPrice],
	[PaymentPrice],
	[OverheadPrice],
    [PinpProductAmount]
) VALUES (
	@GPinpProductDetailID,
	@GPinpProductID,
	@GInvID,
	@GKalaID,
	@Amount,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@IngredientsPrice,
	@PaymentPrice,
	@OverheadPrice,
    @PinpProductAmount
)
SELECT @GPinpProductDetailID AS gPinpProductDetailID";
            ExecuteCommand(cmd);
            // ALTER makes this body the current line query. It returns the same columns and filter
            // as the definition created above.
            cmd = @"ALTER PROCEDURE [dbo].[usp_PinpProductDetailSelectByGPinpProductID] (
	@GPinpProductID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.PinpProductDetail.PinpProductDetailID, dbo.PinpProductDetail.GPinpProductDetailID, dbo.PinpProductDetail.GPinpProductID, dbo.PinpProductDetail.GInvID,
        dbo.PinpProductDetail.GKalaID, dbo.PinpProductDetail.Amount, dbo.PinpProductDetail.GKalaSecUnitID, dbo.PinpProductDetail.SecUnitQuantity,
        dbo.PinpProductDetail.IngredientsPrice, dbo.PinpProductDetail.PaymentPrice, dbo.PinpProductDetail.OverheadPrice, dbo.tblInv.InvCode, dbo.tblInv.InvName,
        dbo.tblSecondaryUnits.SecUnitName, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.MojodiCtrl, dbo.tblKala.FaniNo,
        dbo.tblKala.PeygiriNo, dbo.tblKala.SCALE, dbo.tblKala.barCode, dbo.tblKala.KalaDesc, dbo.tblKala.KalaDesc2, dbo.tblKala.KalaDesc3, dbo.tblKala.KalaDesc4,
        dbo.tblKala.IranCode, dbo.tblKala.InvKalaTypeID, dbo.tblKala.KalaSerialForce, dbo.tblKala.KalaSerialPazir, dbo.PinpProductDetail.PinpProductAmount
FROM  dbo.PinpProductDetail INNER JOIN
        dbo.tblInv ON dbo.PinpProductDetail.GInvID = dbo.tblInv.GInvID INNER JOIN
        dbo.tblKala ON dbo.PinpProductDetail.GKalaID = dbo.tblKala.GKalaID LEFT OUTER JOIN
        dbo.tblSecondaryUnits ON dbo.PinpProductDetail.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(cmd);
        }
    }
}
