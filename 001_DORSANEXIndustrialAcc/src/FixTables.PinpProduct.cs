/*
 * Builds the database objects for a production record: a PinpProduct header table, a
 * PinpProductDetail line table tied to it by a foreign key, and the stored procedures that insert,
 * read, update and delete them. Create_PinpProduct sends a fixed series of SQL batches, one per
 * ExecuteCommand call, and each batch relies on objects that earlier batches create. Tables come
 * before their constraints and added columns, columns come before the procedures that name them,
 * and each CREATE PROCEDURE comes before the ALTER PROCEDURE that redefines it. Header and detail
 * rows share the GPinpProductID key, which the header insert procedure generates with NEWID() and
 * returns to the caller.
 */
namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs its batches strictly top to bottom, and nothing here checks whether a table, column
        /// or procedure already exists. The result of running it against a database that already
        /// has these objects therefore depends on how ExecuteCommand handles the SQL errors that
        /// follow.
        /// </summary>
        private void Create_PinpProduct()
        {
            // Header table. The int IDENTITY column numbers rows, but the clustered primary key is
            // the GUID GPinpProductID, and every procedure below looks rows up by that GUID.
            // Amount and SecUnitQuantity use decimal(20, 8), which allows 12 digits before the
            // point and 8 after, so 123.456789012 is held as 123.45678901. The nullable GUID
            // columns (formula, secondary unit, production order, customer, company) are the
            // references that the select procedures reach through LEFT OUTER JOINs.
            string sql = @"CREATE TABLE [dbo].[PinpProduct](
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
            ExecuteCommand(sql);

            // Line table. Each row belongs to one header through GPinpProductID and names its own
            // inventory, item and quantities. The three price columns are decimal(18, 0), so
            // unlike the quantity columns they hold whole numbers only.
            sql = @"CREATE TABLE [dbo].[PinpProductDetail](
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
            ExecuteCommand(sql);

            // One batch of several ALTER TABLE statements. The NEWID() defaults fill the GUID keys
            // only for inserts that leave them out, and the insert procedures below supply their
            // own GUIDs. The foreign key is added WITH CHECK and enabled with CHECK CONSTRAINT, so
            // existing detail rows must already point at real headers. Because no cascade action
            // is declared, a header cannot be deleted while detail rows still reference it.
            sql = @"ALTER TABLE [dbo].[PinpProduct] ADD  CONSTRAINT [DF_PinpProduct_GPinpProductID]  DEFAULT (newid()) FOR [GPinpProductID]
ALTER TABLE [dbo].[PinpProduct] ADD  CONSTRAINT [DF_PinpProduct_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_GPinpProductDetailID]  DEFAULT (newid()) FOR [GPinpProductDetailID]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_SecUnitQuantity]  DEFAULT ((0)) FOR [SecUnitQuantity]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_IngredientsPrice]  DEFAULT ((0)) FOR [IngredientsPrice]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_PaymentPrice]  DEFAULT ((0)) FOR [PaymentPrice]
ALTER TABLE [dbo].[PinpProductDetail] ADD CONSTRAINT [DF_PinpProductDetail_OverheadPrice]  DEFAULT ((0)) FOR [OverheadPrice]
ALTER TABLE [dbo].[PinpProductDetail] WITH CHECK ADD  CONSTRAINT [FK_PinpProductDetail_PinpProduct] FOREIGN KEY([GPinpProductID])
REFERENCES [dbo].[PinpProduct] ([GPinpProductID])
ALTER TABLE [dbo].[PinpProductDetail] CHECK CONSTRAINT [FK_PinpProductDetail_PinpProduct]";
            ExecuteCommand(sql);

            // Adding a NOT NULL column to a table that may already hold rows needs the DEFAULT 0
            // in the same statement, and existing rows get 0. This column has to exist before
            // usp_PinpProductDetailInsert and usp_PinpProductDetailSelectByGPinpProductID are
            // created, because both of them name it.
            sql = @"ALTER TABLE dbo.PinpProductDetail ADD PinpProductAmount decimal(20, 8) NOT NULL CONSTRAINT DF_PinpProductDetail_PinpProductAmount DEFAULT 0";
            ExecuteCommand(sql);

            // Same pattern for the header, so existing rows get UnitPrice 0. The column must be in
            // place before usp_PinpProductUpdate, whose SET clause writes it. No insert procedure
            // here lists UnitPrice, so new headers start at the default 0.
            sql = @"ALTER TABLE dbo.PinpProduct ADD UnitPrice decimal(20, 8) NOT NULL CONSTRAINT DF_PinpProduct_UnitPrice DEFAULT 0";
            ExecuteCommand(sql);
            
            // Restates the header quantity columns as decimal(20, 8) NOT NULL. This is the same
            // type that the procedure parameters below declare for @Amount and @SecUnitQuantity.
            sql = @"ALTER TABLE [dbo].[PinpProduct] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProduct] ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);
            
            // Does the same for the three detail quantity columns. PinpProductAmount is one of
            // them, so this batch has to follow the ALTER TABLE ... ADD that creates it.
            sql = @"ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN Amount decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN SecUnitQuantity decimal(20, 8) NOT NULL
ALTER TABLE [dbo].[PinpProductDetail] ALTER COLUMN PinpProductAmount decimal(20, 8) NOT NULL";
            ExecuteCommand(sql);
            
            // Inserts one header. The key is created inside the procedure rather than passed in,
            // and the final SELECT returns it as a one-row, one-column result named
            // GPinpProductID; this is how the caller learns the key that the detail rows need. SET
            // NOCOUNT ON keeps the INSERT's row-count message out of the reply. Parameters for
            // nullable columns, such as @GPinpFormulaId, may be NULL, but a NULL for any NOT NULL
            // column makes the INSERT fail.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductInsert] (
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
            ExecuteCommand(sql);
            
            // Reads one header by its GUID, together with display fields from related tables.
            // tblInv and tblKala are INNER JOINs, so a header whose GInvID or GPinpKalaID has no
            // matching row comes back empty. The other lookups are LEFT OUTER JOINs, which leave
            // their columns NULL when the reference is NULL. tblCustomer is joined twice: once for
            // the header's own customer and once, as OrderCustomer, for the linked production
            // order's customer. That is why those columns and the order's AtfNo carry
            // Order-prefixed aliases.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductSelect] (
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
            ExecuteCommand(sql);
            
            // Lists the headers for one financial year and one HavePeymankar value. It uses the
            // same columns and joins as usp_PinpProductSelect, plus an INNER JOIN to InvUser.
            // Filtering on InvUser.GuCode limits the list to headers whose inventory has an
            // InvUser row for that code. A header appears once for each InvUser row that matches
            // both its GInvID and @GuCode.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductSelectAll] (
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
            ExecuteCommand(sql);
            
            // Overwrites every editable header column for the given GUID and sets UnitPrice back
            // to 0 on each call. A GUID that matches no row updates nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductUpdate] (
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
            ExecuteCommand(sql);

            // Redefines usp_PinpProductUpdate with the same parameters and SET clause as the
            // CREATE just above, so after both batches the procedure still resets UnitPrice to 0.
            // ALTER PROCEDURE requires the procedure to exist already.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpProductUpdate] (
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
            ExecuteCommand(sql);
            
            // Deletes only the header row. Because of the foreign key from PinpProductDetail, the
            // delete fails while detail rows still reference this GUID, so
            // usp_PinpProductDetailDeleteByGPinpProductID has to run first.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductDelete] (
	@GPinpProductID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM
	[PinpProduct]
WHERE
	[GPinpProductID] = @GPinpProductID";
            ExecuteCommand(sql);
            
            // Inserts one detail line under an existing header, and the foreign key rejects a
            // @GPinpProductID that has no header row. Like the header insert, it generates the
            // line's GUID and returns it in a one-row result, here named gPinpProductDetailID.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailInsert] (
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
            ExecuteCommand(sql);
            
            // Returns every line of one header, with inventory, unit and item fields. The INNER
            // JOINs drop lines whose GInvID or GKalaID has no match in tblInv or tblKala, while a
            // missing secondary unit only leaves SecUnitName NULL. A header with no lines yields
            // an empty result set.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailSelectByGPinpProductID] (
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
            ExecuteCommand(sql);
            
            // Removes all lines of one header in one statement, and finding zero lines is not an
            // error. This is the step that clears the way for usp_PinpProductDelete.
            sql = @"CREATE PROCEDURE [dbo].[usp_PinpProductDetailDeleteByGPinpProductID] (
	@GPinpProductID uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM [PinpProductDetail]
WHERE [GPinpProductID] = @GPinpProductID";
            ExecuteCommand(sql);
            
            // Redefines the detail insert, and the one difference from the CREATE above is that
            // @PaymentPrice is now decimal(20, 8). The PaymentPrice column stays decimal(18, 0),
            // so a fractional value passed here is stored as a whole number; for example, 12.4 is
            // stored as 12.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpProductDetailInsert] (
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
            ExecuteCommand(sql);
            
            // Redefines the detail select with the same select list, joins and filter as the
            // CREATE above, so the rows it returns are unchanged. Like the other ALTER batches, it
            // depends on the earlier CREATE having run.
            sql = @"ALTER PROCEDURE [dbo].[usp_PinpProductDetailSelectByGPinpProductID] (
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
            ExecuteCommand(sql);
        }
    }
}
