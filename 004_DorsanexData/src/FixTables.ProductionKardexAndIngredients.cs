/*
 * Builds the production ledger and extends the production detail tables by sending a fixed
 * sequence of SQL Server statements through ExecuteCommand, one statement or batch per call.
 * Create_ProductionKardex creates the ledger table, links it to Production, adds its procedures
 * and fills it from existing Production rows. Alter_ProductionIngredients and
 * Alter_ProductionLossProduct add secondary-unit, order, tracking, charge and link columns, then
 * replace the procedures that read and write those tables. Within each method, later statements
 * depend on earlier ones: procedures name columns added just before them, and updates read columns
 * that must already exist with their defaults.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Creates ProductionKardex and everything that uses it. The table comes first, then its
        /// foreign key, its procedures and the backfill, because each of these needs the table to
        /// exist.
        /// </summary>
        private void Create_ProductionKardex()
        {
            var cm = "CREATE TABLE [dbo].[ProductionKardex](\r\n\t[ProductionKardexId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GProductionId] [uniqueidentifier] NOT NULL,\r\n\t[KardexDate] [nvarchar](10) NOT NULL,\r\n\t[Amount] [decimal](20, 8) NOT NULL,\r\n\t[SecUnitAmount] [decimal](20, 8) NOT NULL,\r\n\t[RadyabiNo] [nvarchar](50) NOT NULL,\r\n\t[SefareshNo] [nvarchar](50) NOT NULL,\r\n\t[KardexDesc] [nvarchar](200) NOT NULL,\r\n CONSTRAINT [PK_ProductionKardex] PRIMARY KEY CLUSTERED\r\n(\r\n\t[ProductionKardexId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(cm);

            cm = "ALTER TABLE [dbo].[ProductionKardex] ALTER COLUMN RadyabiNo nvarchar(50) NOT NULL\r\nALTER TABLE [dbo].[ProductionKardex] ALTER COLUMN SefareshNo nvarchar(50) NOT NULL";
            ExecuteCommand(cm);

            // ON DELETE CASCADE means deleting a Production row also deletes all of its ledger
            // rows, so no ledger row is left pointing at a missing production.
            cm = "ALTER TABLE [dbo].[ProductionKardex]  WITH CHECK ADD  CONSTRAINT [FK_ProductionKardex_Production] FOREIGN KEY([GProductionId])\r\nREFERENCES [dbo].[Production] ([GProductionId])\r\nON DELETE CASCADE\r\nALTER TABLE [dbo].[ProductionKardex] CHECK CONSTRAINT [FK_ProductionKardex_Production]";
            ExecuteCommand(cm);

            // The insert procedure ends with SELECT SCOPE_IDENTITY(), so the caller reads the new
            // ProductionKardexId from the procedure's result set.
            cm = "CREATE PROCEDURE [dbo].[usp_ProductionKardexInsert]\r\n(\r\n\t@GProductionId uniqueidentifier,\r\n\t@KardexDate nvarchar(10),\r\n\t@Amount decimal(20, 8),\r\n\t@SecUnitAmount decimal(20, 8),\r\n\t@RadyabiNo nvarchar(50),\r\n\t@SefareshNo nvarchar(50),\r\n\t@KardexDesc nvarchar(200)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])\r\n     VALUES (@GProductionId, @KardexDate, @Amount, @SecUnitAmount, @RadyabiNo, @SefareshNo, @KardexDesc)\r\nSELECT SCOPE_IDENTITY() AS ProductionKardexId";
            ExecuteCommand(cm);

            cm = "CREATE PROCEDURE [dbo].[usp_ProductionKardexSelectAll]\r\n(\r\n\t@GProductionId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT [ProductionKardexId], [GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc]\r\nFROM [ProductionKardex]\r\nWHERE [GProductionId] = @GProductionId";
            ExecuteCommand(cm);

            // Copies one ledger row for each Production whose GProductionId is not yet in
            // ProductionKardex, so running this again skips productions that already have rows.
            // Amount takes RealAmount unless it is NULL or 0. For example, Amount 50 with
            // RealAmount NULL gives 50, and RealAmount 48 gives 48. The date is converted by
            // dbo.DateMDToSHD2 into the nvarchar(10) KardexDate. Null order and tracking numbers
            // become empty strings to satisfy the NOT NULL columns. ORDER BY ProductionDate makes
            // the identity values follow production-date order.
            cm = "INSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])\r\nSELECT [GProductionId], dbo.DateMDToSHD2([ProductionDate]), CASE ISNULL([RealAmount], 0) WHEN 0 THEN Amount ELSE [RealAmount] END,\r\n\t\t[SecUnitQuantity], ISNULL([RadyabiNo], ''), ISNULL([SefareshNo], ''), N'' AS [KardexDesc]\r\nFROM [Production]\r\nWHERE [GProductionId] NOT IN (SELECT [GProductionId] FROM [ProductionKardex])\r\nORDER BY [ProductionDate]";
            ExecuteCommand(cm);

            cm = "CREATE PROCEDURE [dbo].[usp_ProductionKardexDeleteByProductionId]\r\n(\r\n\t@GProductionId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [ProductionKardex] WHERE [GProductionId] = @GProductionId";
            ExecuteCommand(cm);
        }

        /// <summary>
        /// Adds the new ingredient columns, widens the quantity and charge columns, seeds Charge1,
        /// then replaces the insert and select procedures so they use the new columns.
        /// </summary>
        private void Alter_ProductionIngredients()
        {
            // The secondary-unit columns are nullable, so existing ingredient rows keep NULL in
            // them.
            var cm = "ALTER TABLE dbo.ProductionIngredients ADD\r\n\t                            GKalaSecUnitID uniqueidentifier NULL,\r\n\t                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(cm);

            // Adding a NOT NULL column with a DEFAULT fills every existing row with 0, so the
            // ALTER succeeds on a table that already has data.
            cm = "ALTER TABLE dbo.ProductionIngredients ADD UnitPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ProductionIngredients_UnitPrice DEFAULT 0";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionIngredients ADD SefareshNo NVARCHAR(50) NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionIngredients ADD RadyabiNo NVARCHAR(50) NULL";
            ExecuteCommand(cm);

            // Each charge column is NOT NULL with a default of 0, so existing rows start with all
            // three charges at 0. The UPDATE further down relies on this.
            cm = "ALTER TABLE dbo.ProductionIngredients ADD\r\n\tCharge1 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge1 DEFAULT 0,\r\n\tCharge2 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11 DEFAULT 0,\r\n\tCharge3 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11_1 DEFAULT 0";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionIngredients ADD UsingUnit nvarchar(100) NULL";
            ExecuteCommand(cm);

            // These link columns are nullable, so an ingredient can stay unlinked to a sale
            // request, to either cost-centre project or to a consumption unit.
            cm = "ALTER TABLE dbo.ProductionIngredients ADD\r\n\tGSaleRequestID uniqueidentifier NULL,\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n    CenterProjectId2 uniqueidentifier NULL,\r\n    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge1 decimal(20, 8) NOT NULL\r\nALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge2 decimal(20, 8) NOT NULL\r\nALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge3 decimal(20, 8) NOT NULL\r\nALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(cm);

            // Copies Amount into Charge1 on rows where no charge has been set. For example, Amount
            // 12.5 with all charges 0 gives Charge1 12.5. This must run after the charge columns
            // exist with their 0 defaults; otherwise the sum would fail or be NULL.
            cm = "UPDATE ProductionIngredients SET Charge1 = Amount WHERE Charge1 + Charge2 + Charge3 = 0";
            ExecuteCommand(cm);

            // A new GUID is created with NEWID() and returned by the final SELECT, so the caller
            // gets the ingredient's id without passing one in. The trailing link parameters
            // default to NULL, so callers that omit them still succeed.
            cm = "ALTER PROCEDURE [dbo].[usp_ProductionIngredientsInsert]\r\n(\r\n\t@GProductionId uniqueidentifier,\r\n\t@GKalaId uniqueidentifier,\r\n\t@Amount decimal(20, 8),\r\n\t@GInvID uniqueidentifier,\r\n\t@GKalaSecUnitID uniqueidentifier,\r\n\t@SecUnitQuantity decimal(20, 8),\r\n    @UnitPrice decimal(18, 0),\r\n    @Charge1 decimal(20, 8),\r\n    @Charge2 decimal(20, 8),\r\n    @Charge3 decimal(20, 8),\r\n\t@SefareshNo nvarchar(50),\r\n\t@RadyabiNo nvarchar(50),\r\n\t@UsingUnit nvarchar(100),\r\n    @GSaleRequestID uniqueidentifier = null,\r\n    @CenterProjectId1 uniqueidentifier = NULL,\r\n    @CenterProjectId2 uniqueidentifier = NULL,\r\n    @MasrafUnitId uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GProductionIngredientsId uniqueidentifier\r\nSET @GProductionIngredientsId = NEWID()\r\nINSERT INTO [ProductionIngredients] (\r\n\t[GProductionIngredientsId],\r\n\t[GProductionId],\r\n\t[GKalaId],\r\n\t[Amount],\r\n\t[GInvID],\r\n\t[GKalaSecUnitID],\r\n\t[SecUnitQuantity],\r\n    [UnitPrice],\r\n    [Charge1],\r\n    [Charge2],\r\n    [Charge3],\r\n\t[SefareshNo],\r\n\t[RadyabiNo],\r\n\t[UsingUnit],\r\n    [GSaleRequestID],\r\n    [CenterProjectId1],\r\n    [CenterProjectId2],\r\n    [MasrafUnitId]\r\n) VALUES (\r\n\t@GProductionIngredientsId,\r\n\t@GProductionId,\r\n\t@GKalaId,\r\n\t@Amount,\r\n\t@GInvID,\r\n\t@GKalaSecUnitID,\r\n\t@SecUnitQuantity,\r\n    @UnitPrice,\r\n    @Charge1,\r\n    @Charge2,\r\n    @Charge3,\r\n\t@SefareshNo,\r\n\t@RadyabiNo,\r\n\t@UsingUnit,\r\n    @GSaleRequestID,\r\n    @CenterProjectId1,\r\n    @CenterProjectId2,\r\n    @MasrafUnitId\r\n)\r\nSELECT @GProductionIngredientsId AS GProductionIngredientsId";
            ExecuteCommand(cm);

            // tblKala and tblInv are joined with INNER JOIN, so an ingredient row without a
            // matching item or inventory is left out of the result. Secondary unit, sale request,
            // both cost-centre projects and consumption unit are LEFT joins, so rows with those
            // links set to NULL still appear, with NULL names and codes. Vcp1 and Vcp2 join the
            // same view twice, once per project column, and their codes and names are aliased
            // apart.
            cm = "ALTER PROCEDURE [dbo].[usp_ProductionIngredientsSelectAllByProductionId]\r\n(\r\n\t@GProductionId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.ProductionIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo,\r\n    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo,\r\n\tSr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\nFROM dbo.ProductionIngredients INNER JOIN\r\n    dbo.tblKala ON dbo.ProductionIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n    dbo.tblInv ON dbo.ProductionIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits ON dbo.ProductionIngredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n    dbo.View_SaleRequestMaster AS Sr ON ProductionIngredients.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp1 ON ProductionIngredients.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n    dbo.View_CenterProjects AS Vcp2 ON ProductionIngredients.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n    dbo.MasrafUnit AS Mu ON ProductionIngredients.MasrafUnitId = Mu.MasrafUnitId\r\nWHERE  [GProductionId] = @GProductionId";
            ExecuteCommand(cm);
        }

        /// <summary>
        /// Extends ProductionLossProduct in the same way as the ingredients, replaces its
        /// procedures and defines Vw_Production on top of it.
        /// </summary>
        private void Alter_ProductionLossProduct()
        {
            var cm = "ALTER TABLE dbo.ProductionLossProduct ADD\r\n\t                            GKalaSecUnitID uniqueidentifier NULL,\r\n\t                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionLossProduct ADD SefareshNo NVARCHAR(50) NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionLossProduct ADD RadyabiNo NVARCHAR(50) NULL";
            ExecuteCommand(cm);

            // ProductionLossKindId is added as nullable so the column can be created on a table
            // that has rows. The next statement then gives those existing rows kind 1.
            cm = "ALTER TABLE dbo.ProductionLossProduct ADD [ProductionLossKindId] [int] NULL";
            ExecuteCommand(cm);

            // Only rows still NULL are changed, so kinds that have already been set are kept.
            cm = "UPDATE dbo.ProductionLossProduct SET [ProductionLossKindId] = 1 WHERE ProductionLossKindId IS NULL";
            ExecuteCommand(cm);

            cm = "ALTER TABLE dbo.ProductionLossProduct ADD\r\n\tGSaleRequestID uniqueidentifier NULL,\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n    CenterProjectId2 uniqueidentifier NULL,\r\n    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cm);

            cm =
                "ALTER TABLE dbo.ProductionLossProduct ALTER COLUMN Amount decimal(20, 8)\r\nALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(cm);

            // Unlike the ingredient insert, the caller supplies GProductionLossProductId and gets
            // it back from the final SELECT. The link parameters are optional and default to NULL.
            cm = "ALTER PROCEDURE [dbo].[usp_ProductionLossProductInsert]\r\n(\r\n    @GProductionLossProductId uniqueidentifier,\r\n\t@GProductionId uniqueidentifier,\r\n\t@GKalaId uniqueidentifier,\r\n\t@Amount decimal(20, 8),\r\n\t@GInvID uniqueidentifier,\r\n\t@ProductionLossKindId int,\r\n\t@Cost decimal(18, 0),\r\n\t@GKalaSecUnitID uniqueidentifier,\r\n\t@SecUnitQuantity decimal(20, 8),\r\n\t@SefareshNo NVARCHAR(50),\r\n\t@RadyabiNo NVARCHAR(50),\r\n    @GSaleRequestID uniqueidentifier = null,\r\n    @CenterProjectId1 uniqueidentifier = NULL,\r\n    @CenterProjectId2 uniqueidentifier = NULL,\r\n    @MasrafUnitId uniqueidentifier = NULL\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nINSERT INTO [ProductionLossProduct] (\r\n\t[GProductionLossProductId],\r\n\t[GProductionId],\r\n\t[GKalaId],\r\n\t[Amount],\r\n\t[GInvID],\r\n\t[ProductionLossKindId],\r\n\t[Cost],\r\n\t[GKalaSecUnitID],\r\n\t[SecUnitQuantity],\r\n    [SefareshNo],\r\n    [RadyabiNo],\r\n    [GSaleRequestID],\r\n    [CenterProjectId1],\r\n    [CenterProjectId2],\r\n    [MasrafUnitId]\r\n) VALUES (\r\n\t@GProductionLossProductId,\r\n\t@GProductionId,\r\n\t@GKalaId,\r\n\t@Amount,\r\n\t@GInvID,\r\n\t@ProductionLossKindId,\r\n\t@Cost,\r\n\t@GKalaSecUnitID,\r\n\t@SecUnitQuantity,\r\n\t@SefareshNo,\r\n\t@RadyabiNo,\r\n    @GSaleRequestID,\r\n    @CenterProjectId1,\r\n    @CenterProjectId2,\r\n    @MasrafUnitId\r\n)\r\nSELECT @GProductionLossProductId AS GProductionLossProductId";
            ExecuteCommand(cm);

            // Every join here is LEFT OUTER, so each loss row for the production is returned even
            // when its item, kind, inventory or links have no match. Missing matches give NULL
            // display columns.
            cm =
                "ALTER PROCEDURE [dbo].[usp_ProductionLossProductSelectAllByProductionId] (\r\n\t@GProductionId uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT plp.*,pk.ProductionLossKindName, ti.InvCode, ti.InvName, tk.KalaNo, tk.KalaName, tk.vahed1, su.SecUnitName, tk.FaniNo,\r\nSr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n       Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\nFROM   dbo.ProductionLossProduct AS plp LEFT OUTER JOIN\r\n    dbo.tblKala AS tk ON plp.GKalaId = tk.GKalaID LEFT OUTER JOIN\r\n\tdbo.ProductionLossKind pk on plp.ProductionLossKindId = pk.ProductionLossKindId LEFT OUTER JOIN\r\n    dbo.tblInv AS ti ON plp.GInvID = ti.GInvID LEFT OUTER JOIN\r\n    dbo.tblSecondaryUnits AS su ON plp.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN\r\n     dbo.View_SaleRequestMaster AS Sr ON plp.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n     dbo.View_CenterProjects AS Vcp1 ON plp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n     dbo.View_CenterProjects AS Vcp2 ON plp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n     dbo.MasrafUnit AS Mu ON plp.MasrafUnitId = Mu.MasrafUnitId\r\nWHERE  GProductionId = @GProductionId";
            ExecuteCommand(cm);

            // Creates Vw_Production with a simple body so that the ALTER VIEW that follows has a
            // view to replace.
            cm =
                "CREATE VIEW [dbo].[Vw_Production]\r\nAS\r\nSELECT * FROM   dbo.Production";
            ExecuteCommand(cm);

            // Combines main production output (TolidType 1) with loss rows of ProductionLossKindId
            // 2 (TolidType 2). A loss row takes its item, inventory, amount, secondary-unit, order
            // and tracking values from ProductionLossProduct and the rest from its parent
            // Production row. The OUTER APPLY adds up the same two sources for each GProductionId,
            // and TPrcnt is the row's Amount divided by that sum. For example, a production Amount
            // of 80 and a kind-2 loss of 20 give a sum of 100, so TPrcnt is 0.8 and 0.2. A sum of
            // 0 gives TPrcnt 0 instead of dividing by zero.
            cm = "ALTER VIEW [dbo].[Vw_Production]\r\nAS\r\nSELECT ProductionId, GProductionId, TolidType, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount,\r\n\t\tFinancialYear, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n\t\tRealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6,\r\n\t\tCASE Sum_Tolid WHEN 0 THEN 0 ELSE Amount / Sum_Tolid END AS TPrcnt\r\nFROM (\tSELECT ProductionId, GProductionId, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount,\r\n\t\t\tFinancialYear, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n\t\t\tRealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, 1 AS TolidType\r\n\t\tFROM   dbo.Production\r\n\t\tUNION ALL\r\n\t\tSELECT Pd.ProductionId, PLP.GProductionId, GFormulaId, PLP.GInvID, PLP.GKalaId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, PLP.Amount,\r\n\t\t\tFinancialYear, PLP.RadyabiNo, PLP.SefareshNo, GWorkShiftId, PLP.GKalaSecUnitID, PLP.SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n\t\t\tRealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, 2 AS TolidType\r\n\t\tFROM   dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId\r\n\t\tWHERE ProductionLossKindId = 2) AS Prdn OUTER APPLY\r\n\t\t(SELECT SUM(Amount) AS Sum_Tolid FROM\r\n\t\t\t   (SELECT GProductionId, Amount FROM dbo.Production\r\n\t\t\t\tUNION ALL\r\n\t\t\t\tSELECT PLP.GProductionId, PLP.Amount FROM dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId\r\n\t\t\t\tWHERE ProductionLossKindId = 2) AS Prdo\r\n\t\t WHERE Prdo.GProductionId = Prdn.GProductionId) AS Tolids";
            ExecuteCommand(cm);
        }

        /// <summary>
        /// Creates LossToOperator, which ties a quantity of a production's loss product to an
        /// employee, and then adds the same optional link columns as the other tables.
        /// </summary>
        private void Create_LossToOperator()
        {
            var cm = "CREATE TABLE [dbo].[LossToOperator](\r\n\t[GLossToOperatorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GProductionId] [uniqueidentifier] NOT NULL,\r\n\t[GProductionLossProductId] [uniqueidentifier] NOT NULL,\r\n\t[GEmployId] [uniqueidentifier] NOT NULL,\r\n\t[LossQuantity] [decimal](20, 8) NOT NULL,\r\n CONSTRAINT [PK_LossToOperator] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GLossToOperatorId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(cm);

            // The newid() default fills GLossToOperatorId when an insert leaves it out, so callers
            // do not have to create the key themselves.
            cm = "ALTER TABLE [dbo].[LossToOperator] ADD  CONSTRAINT [DF_LossToOperator_GLossToOperatorId]  DEFAULT (newid()) FOR [GLossToOperatorId]";
            ExecuteCommand(cm);

            cm = "ALTER TABLE LossToOperator ALTER COLUMN LossQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(cm);

            // The link columns are nullable, so existing operator-loss rows keep NULL and new rows
            // may leave any of them unset.
            cm = "ALTER TABLE dbo.LossToOperator ADD\r\n\tGSaleRequestID uniqueidentifier NULL,\r\n\tCenterProjectId1 uniqueidentifier NULL,\r\n    CenterProjectId2 uniqueidentifier NULL,\r\n    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(cm);
        }
    }
}
