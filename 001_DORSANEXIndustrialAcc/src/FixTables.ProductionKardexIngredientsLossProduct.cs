/*
 * Brings the production-related tables, stored procedures and one view to the shape the accounting
 * code expects, by sending a fixed sequence of T-SQL batches through ExecuteCommand, one batch per
 * call. Create_ProductionKardex builds the ProductionKardex table, links it to Production and
 * backfills it with one row per existing production. Alter_ProductionIngredients and
 * Alter_ProductionLossProduct add columns to existing tables and redefine their insert and select
 * procedures to match. Alter_ProductionLossProduct also rebuilds Vw_Production so that certain
 * loss rows count as output. Create_LossToOperator creates the LossToOperator table. Within each
 * method the order matters, because later batches use columns, tables or objects made by earlier
 * ones.
 */
using DORSANEX.CommonLibrary;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {

        #region Create_ProductionKardex
        /// <summary>
        /// Builds ProductionKardex, then its procedures, then fills it from Production. The FK and
        /// the backfill both rely on the table already existing, so the CREATE TABLE batch has to
        /// run first.
        /// </summary>
        private void Create_ProductionKardex()
        {
            string sqlQuery;

            sqlQuery = @"CREATE TABLE [dbo].[ProductionKardex](
	[ProductionKardexId] [int] IDENTITY(1,1) NOT NULL,
	[GProductionId] [uniqueidentifier] NOT NULL,
	[KardexDate] [nvarchar](10) NOT NULL,
	[Amount] [decimal](20, 8) NOT NULL,
	[SecUnitAmount] [decimal](20, 8) NOT NULL,
	[RadyabiNo] [nvarchar](50) NOT NULL,
	[SefareshNo] [nvarchar](50) NOT NULL,
	[KardexDesc] [nvarchar](200) NOT NULL,
 CONSTRAINT [PK_ProductionKardex] PRIMARY KEY CLUSTERED 
(
	[ProductionKardexId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sqlQuery);

            // Sets both text columns to nvarchar(50) NOT NULL, whatever their current definition
            // is, so the insert procedure's parameters fit them.
            sqlQuery = @"ALTER TABLE [dbo].[ProductionKardex] ALTER COLUMN RadyabiNo nvarchar(50) NOT NULL
ALTER TABLE [dbo].[ProductionKardex] ALTER COLUMN SefareshNo nvarchar(50) NOT NULL";

            ExecuteCommand(sqlQuery);

            // With ON DELETE CASCADE, deleting a Production row also removes its kardex rows. The
            // CHECK CONSTRAINT statement puts the key into force for later writes.
            sqlQuery = @"ALTER TABLE [dbo].[ProductionKardex]  WITH CHECK ADD  CONSTRAINT [FK_ProductionKardex_Production] FOREIGN KEY([GProductionId])
REFERENCES [dbo].[Production] ([GProductionId])
ON DELETE CASCADE
ALTER TABLE [dbo].[ProductionKardex] CHECK CONSTRAINT [FK_ProductionKardex_Production]";

            ExecuteCommand(sqlQuery);

            // Inserts one kardex row and returns the new identity value as ProductionKardexId. SET
            // NOCOUNT ON keeps the row-count message out of the results, so the caller reads only
            // the SELECT.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_ProductionKardexInsert]
(
	@GProductionId uniqueidentifier, 
	@KardexDate nvarchar(10), 
	@Amount decimal(20, 8), 
	@SecUnitAmount decimal(20, 8), 
	@RadyabiNo nvarchar(50), 
	@SefareshNo nvarchar(50), 
	@KardexDesc nvarchar(200)
)
AS

SET NOCOUNT ON

INSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])
     VALUES (@GProductionId, @KardexDate, @Amount, @SecUnitAmount, @RadyabiNo, @SefareshNo, @KardexDesc)

SELECT SCOPE_IDENTITY() AS ProductionKardexId";

            ExecuteCommand(sqlQuery);

            // Returns every kardex row for one production. The result is empty when the id has no
            // rows.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_ProductionKardexSelectAll]
(
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT [ProductionKardexId], [GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc]
FROM [ProductionKardex]
WHERE [GProductionId] = @GProductionId";

            ExecuteCommand(sqlQuery);

            // Backfill step. The NOT IN filter skips productions that already have a kardex row,
            // so running it again adds no duplicates. The amount is RealAmount unless RealAmount
            // is NULL or 0. For example, RealAmount NULL with Amount 10 gives 10, and RealAmount 8
            // gives 8. NULL tracking and order numbers become empty strings to satisfy the NOT
            // NULL columns. ORDER BY makes identity values follow ProductionDate order.
            sqlQuery = @"INSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])
SELECT [GProductionId], dbo.DateMDToSHD2([ProductionDate]), CASE ISNULL([RealAmount], 0) WHEN 0 THEN Amount ELSE [RealAmount] END, 
		[SecUnitQuantity], ISNULL([RadyabiNo], ''), ISNULL([SefareshNo], ''), N'' AS [KardexDesc]
FROM [Production]
WHERE [GProductionId] NOT IN (SELECT [GProductionId] FROM [ProductionKardex]) 
ORDER BY [ProductionDate]";

            ExecuteCommand(sqlQuery);

            // Removes all kardex rows of one production. Deleting the production itself also
            // removes them, through the cascading key.
            sqlQuery = @"CREATE PROCEDURE [dbo].[usp_ProductionKardexDeleteByProductionId]
(
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

DELETE FROM [ProductionKardex] WHERE [GProductionId] = @GProductionId";

            ExecuteCommand(sqlQuery);
        }
        #endregion

        #region Alter_ProductionIngredients
        /// <summary>
        /// Extends ProductionIngredients with secondary-unit, price, tracking, charge and
        /// cost-centre columns. It then widens numeric columns, seeds Charge1, and redefines the
        /// insert and select procedures to read and write the new columns.
        /// </summary>
        private void Alter_ProductionIngredients()
        {
            string sqlQuery;

            // New columns are nullable, so existing rows need no value.
            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD
	                            GKalaSecUnitID uniqueidentifier NULL,
	                            SecUnitQuantity decimal(20, 8) NULL";

            ExecuteCommand(sqlQuery);

            // A NOT NULL column can only be added to a populated table with a default, so every
            // existing row receives UnitPrice 0. The scale is 0, so fractional prices are not
            // stored.
            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD UnitPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ProductionIngredients_UnitPrice DEFAULT 0";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD SefareshNo NVARCHAR(50) NULL";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD RadyabiNo NVARCHAR(50) NULL";

            ExecuteCommand(sqlQuery);

            // Existing rows get 0 in all three charges through the defaults. The UPDATE below
            // relies on those zeros.
            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD
	Charge1 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge1 DEFAULT 0,
	Charge2 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11 DEFAULT 0,
	Charge3 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11_1 DEFAULT 0";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD UsingUnit nvarchar(100) NULL";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(sqlQuery);

            // Widens Amount, the charges and SecUnitQuantity to decimal(20, 8). Restating NOT NULL
            // on the charges keeps that rule, because ALTER COLUMN without it would make them
            // nullable.
            sqlQuery = @"ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge1 decimal(20, 8) NOT NULL
ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge2 decimal(20, 8) NOT NULL
ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge3 decimal(20, 8) NOT NULL
ALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";

            ExecuteCommand(sqlQuery);

            // Rows whose three charges add up to 0 take their Amount into Charge1. For example,
            // Amount 5 with charges 0, 0, 0 becomes Charge1 5. This has to run after the charge
            // columns are added and widened.
            sqlQuery = @"UPDATE ProductionIngredients SET Charge1 = Amount WHERE Charge1 + Charge2 + Charge3 = 0";

            ExecuteCommand(sqlQuery);


            // The new row id is generated in the procedure with NEWID and returned as
            // GProductionIngredientsId, so callers do not supply it. The last four parameters
            // default to NULL, so older calls that omit them still work.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_ProductionIngredientsInsert] 
(
	@GProductionId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
    @UnitPrice decimal(18, 0),
    @Charge1 decimal(20, 8),
    @Charge2 decimal(20, 8),
    @Charge3 decimal(20, 8),
	@SefareshNo nvarchar(50),
	@RadyabiNo nvarchar(50),
	@UsingUnit nvarchar(100),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

DECLARE @GProductionIngredientsId uniqueidentifier
SET @GProductionIngredientsId = NEWID()

INSERT INTO [ProductionIngredients] (
	[GProductionIngredientsId],
	[GProductionId],
	[GKalaId],
	[Amount],
	[GInvID],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [UnitPrice],
    [Charge1],
    [Charge2],
    [Charge3],
	[SefareshNo],
	[RadyabiNo],
	[UsingUnit],
    [GSaleRequestID],
    [CenterProjectId1], 
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProductionIngredientsId,
	@GProductionId,
	@GKalaId,
	@Amount,
	@GInvID,
	@GKalaSecUnitID,
	@SecUnitQuantity,
    @UnitPrice,
    @Charge1,
    @Charge2,
    @Charge3,
	@SefareshNo,
	@RadyabiNo,
	@UsingUnit,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GProductionIngredientsId AS GProductionIngredientsId";

            ExecuteCommand(sqlQuery);


            // INNER JOINs to tblKala and tblInv drop ingredient rows that have no matching item or
            // store. The LEFT joins keep rows whose optional unit, sale-request, cost-centre or
            // MasrafUnit references are NULL, and their looked-up names come back NULL.
            // View_CenterProjects is joined twice, once for each cost-centre column.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_ProductionIngredientsSelectAllByProductionId] 
(
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT dbo.ProductionIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo, 
    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo, 
	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM dbo.ProductionIngredients INNER JOIN
    dbo.tblKala ON dbo.ProductionIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN
    dbo.tblInv ON dbo.ProductionIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits ON dbo.ProductionIngredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN
    dbo.View_SaleRequestMaster AS Sr ON ProductionIngredients.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp1 ON ProductionIngredients.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
    dbo.View_CenterProjects AS Vcp2 ON ProductionIngredients.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
    dbo.MasrafUnit AS Mu ON ProductionIngredients.MasrafUnitId = Mu.MasrafUnitId
WHERE  [GProductionId] = @GProductionId";

            ExecuteCommand(sqlQuery);
        }
        #endregion


        #region Alter_ProductionLossProduct
        /// <summary>
        /// Applies the same kind of column additions to ProductionLossProduct, plus a loss-kind
        /// column, then redefines its procedures and rebuilds Vw_Production on top of the new
        /// columns.
        /// </summary>
        private void Alter_ProductionLossProduct()
        {
            string sqlQuery;
            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ADD
	                            GKalaSecUnitID uniqueidentifier NULL,
	                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ADD SefareshNo NVARCHAR(50) NULL";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ADD RadyabiNo NVARCHAR(50) NULL";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ADD [ProductionLossKindId] [int] NULL";

            ExecuteCommand(sqlQuery);


            // Existing rows with no loss kind are set to kind 1. This must follow the ADD of
            // ProductionLossKindId, and it keeps those rows out of the kind-2 branch of
            // Vw_Production.
            sqlQuery = @"UPDATE dbo.ProductionLossProduct SET [ProductionLossKindId] = 1 WHERE ProductionLossKindId IS NULL";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(sqlQuery);

            // Widens Amount to decimal(20, 8). The second statement in the batch targets
            // ProductionIngredients.
            sqlQuery = @"ALTER TABLE dbo.ProductionLossProduct ALTER COLUMN Amount decimal(20, 8)
ALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";

            ExecuteCommand(sqlQuery);

            // Unlike the ingredients procedure, the caller supplies GProductionLossProductId, and
            // the procedure echoes it back.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_ProductionLossProductInsert] 
(
    @GProductionLossProductId uniqueidentifier,
	@GProductionId uniqueidentifier,
	@GKalaId uniqueidentifier,
	@Amount decimal(20, 8),
	@GInvID uniqueidentifier,
	@ProductionLossKindId int,
	@Cost decimal(18, 0),
	@GKalaSecUnitID uniqueidentifier,
	@SecUnitQuantity decimal(20, 8),
	@SefareshNo NVARCHAR(50),
	@RadyabiNo NVARCHAR(50),
    @GSaleRequestID uniqueidentifier = null,
    @CenterProjectId1 uniqueidentifier = NULL,
    @CenterProjectId2 uniqueidentifier = NULL,
    @MasrafUnitId uniqueidentifier = NULL
)
AS

SET NOCOUNT ON

INSERT INTO [ProductionLossProduct] (
	[GProductionLossProductId],
	[GProductionId],
	[GKalaId],
	[Amount],
	[GInvID],
	[ProductionLossKindId],
	[Cost],
	[GKalaSecUnitID],
	[SecUnitQuantity],
    [SefareshNo],
    [RadyabiNo],
    [GSaleRequestID],
    [CenterProjectId1], 
    [CenterProjectId2],
    [MasrafUnitId]
) VALUES (
	@GProductionLossProductId,
	@GProductionId,
	@GKalaId,
	@Amount,
	@GInvID,
	@ProductionLossKindId,
	@Cost,
	@GKalaSecUnitID,
	@SecUnitQuantity,
	@SefareshNo,
	@RadyabiNo,
    @GSaleRequestID,
    @CenterProjectId1,
    @CenterProjectId2,
    @MasrafUnitId
)

SELECT @GProductionLossProductId AS GProductionLossProductId";

            ExecuteCommand(sqlQuery);

            // Every join is LEFT OUTER, so a loss row is returned even when its item, kind, store
            // or unit lookup has no match.
            sqlQuery = @"ALTER PROCEDURE [dbo].[usp_ProductionLossProductSelectAllByProductionId] (
	@GProductionId uniqueidentifier
)
AS

SET NOCOUNT ON

SELECT plp.*,pk.ProductionLossKindName, ti.InvCode, ti.InvName, tk.KalaNo, tk.KalaName, tk.vahed1, su.SecUnitName, tk.FaniNo,
Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1, 
       Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName
FROM   dbo.ProductionLossProduct AS plp LEFT OUTER JOIN
    dbo.tblKala AS tk ON plp.GKalaId = tk.GKalaID LEFT OUTER JOIN
	dbo.ProductionLossKind pk on plp.ProductionLossKindId = pk.ProductionLossKindId LEFT OUTER JOIN 
    dbo.tblInv AS ti ON plp.GInvID = ti.GInvID LEFT OUTER JOIN
    dbo.tblSecondaryUnits AS su ON plp.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN
     dbo.View_SaleRequestMaster AS Sr ON plp.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp1 ON plp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN
     dbo.View_CenterProjects AS Vcp2 ON plp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN
     dbo.MasrafUnit AS Mu ON plp.MasrafUnitId = Mu.MasrafUnitId
WHERE  GProductionId = @GProductionId";

            ExecuteCommand(sqlQuery);

            // The ALTER VIEW below needs Vw_Production to exist. This CREATE gives it a
            // placeholder body.
            sqlQuery = @"CREATE VIEW [dbo].[Vw_Production]
AS 
SELECT * FROM   dbo.Production";


            ExecuteCommand(sqlQuery);

            // Combines the Production rows with loss rows of kind 2. Each loss row takes its
            // header fields from its parent production and its item, store, amount and tracking
            // fields from itself. TPrcnt is a row's share of the total amount of its production.
            // For example, a production of 90 with one kind-2 loss of 10 gives a total of 100, so
            // the rows get 0.9 and 0.1. A total of 0 gives 0 instead of a division error.
            sqlQuery = @"ALTER VIEW [dbo].[Vw_Production]
AS

SELECT ProductionId, GProductionId, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount, 
		FinancialYear, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, 
		RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6,
		CASE Sum_Tolid WHEN 0 THEN 0 ELSE Amount / Sum_Tolid END AS TPrcnt
FROM (	SELECT ProductionId, GProductionId, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount, 
			FinancialYear, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, 
			RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6
		FROM   dbo.Production
		UNION ALL
		SELECT Pd.ProductionId, PLP.GProductionId, GFormulaId, PLP.GInvID, PLP.GKalaId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, PLP.Amount, 
			FinancialYear, PLP.RadyabiNo, PLP.SefareshNo, GWorkShiftId, PLP.GKalaSecUnitID, PLP.SecUnitQuantity, pDesc, GCustomerID, HavePeymankar, 
			RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6
		FROM   dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId
		WHERE ProductionLossKindId = 2) AS Prdn OUTER APPLY 
		(SELECT SUM(Amount) AS Sum_Tolid FROM
			   (SELECT GProductionId, Amount FROM dbo.Production
				UNION ALL
				SELECT PLP.GProductionId, PLP.Amount FROM dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId
				WHERE ProductionLossKindId = 2) AS Prdo
		 WHERE Prdo.GProductionId = Prdn.GProductionId) AS Tolids";

            ExecuteCommand(sqlQuery);


        }
        #endregion

        #region Create_LossToOperator
        /// <summary>
        /// Creates LossToOperator, which records a loss quantity against an employee for a
        /// loss-product row of a production. No foreign keys are declared here.
        /// </summary>
        private void Create_LossToOperator()
        {
            string sqlQuery;
            #region Tbl
            // The GUID key is marked ROWGUIDCOL. The default added in the next batch lets inserts
            // leave the key out.
            sqlQuery = @"CREATE TABLE [dbo].[LossToOperator](
	[GLossToOperatorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GProductionId] [uniqueidentifier] NOT NULL,
	[GProductionLossProductId] [uniqueidentifier] NOT NULL,
	[GEmployId] [uniqueidentifier] NOT NULL,
	[LossQuantity] [decimal](20, 8) NOT NULL,
 CONSTRAINT [PK_LossToOperator] PRIMARY KEY CLUSTERED 
(
	[GLossToOperatorId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sqlQuery);

            sqlQuery = @"ALTER TABLE [dbo].[LossToOperator] ADD  CONSTRAINT [DF_LossToOperator_GLossToOperatorId]  DEFAULT (newid()) FOR [GLossToOperatorId]";

            ExecuteCommand(sqlQuery);

            // Restates LossQuantity as decimal(20, 8) NOT NULL, whatever its current definition
            // is.
            sqlQuery = @"ALTER TABLE LossToOperator ALTER COLUMN LossQuantity decimal(20, 8) NOT NULL";

            ExecuteCommand(sqlQuery);

            // Adds the same four nullable sale-request, cost-centre and MasrafUnit columns that
            // ProductionIngredients and ProductionLossProduct receive.
            sqlQuery = @"ALTER TABLE dbo.LossToOperator ADD
	GSaleRequestID uniqueidentifier NULL,
	CenterProjectId1 uniqueidentifier NULL,
    CenterProjectId2 uniqueidentifier NULL,
    MasrafUnitId uniqueidentifier NULL";

            ExecuteCommand(sqlQuery);
            #endregion

        }
        #endregion


    }
}
