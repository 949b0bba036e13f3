/*
 * Applies schema changes for production data to a SQL Server database by building T-SQL text and
 * passing it, one statement or batch at a time, to ExecuteCommand. One method creates a kardex
 * table for productions, adds its procedures and seeds it from Production. Two others widen and
 * extend the ingredient and loss-product tables, then replace their insert and select procedures
 * to match the new columns; the loss-product method also defines a view that merges productions
 * with kind-2 losses. The fourth creates a table linking losses to employees. Within each method,
 * columns and tables are created before the procedures, views and updates that name them.
 */
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Dorsanex.CommonLibrary;
using Dorsanex.Core.Classes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Creates ProductionKardex, links it to Production, adds its insert, select and delete
        /// procedures, and seeds it with one row per existing production; the steps must run in
        /// this order because each later statement depends on the table created first.
        /// </summary>
        private void Create_ProductionKardex()
        {
            // Each row is a kardex entry for one production. ProductionKardexId is an identity
            // starting at 1 and rising by 1, and every column is NOT NULL, so inserts must give
            // empty strings rather than NULL for text fields; Amount and SecUnitAmount hold up to
            // 12 integer and 8 fractional digits.
            string query =
                "CREATE TABLE [dbo].[ProductionKardex](\r\n" +
                "	[ProductionKardexId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                "	[GProductionId] [uniqueidentifier] NOT NULL,\r\n" +
                "	[KardexDate] [nvarchar](10) NOT NULL,\r\n" +
                "	[Amount] [decimal](20, 8) NOT NULL,\r\n" +
                "	[SecUnitAmount] [decimal](20, 8) NOT NULL,\r\n" +
                "	[RadyabiNo] [nvarchar](50) NOT NULL,\r\n" +
                "	[SefareshNo] [nvarchar](50) NOT NULL,\r\n" +
                "	[KardexDesc] [nvarchar](200) NOT NULL,\r\n" +
                " CONSTRAINT [PK_ProductionKardex] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[ProductionKardexId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            // The statements go to ExecuteCommand separately because CREATE PROCEDURE and CREATE
            // VIEW must each begin their own batch in SQL Server.
            ExecuteCommand(query);

            // WITH CHECK validates existing rows, of which there are none because the table is
            // new. ON DELETE CASCADE removes a production's kardex rows when its Production row is
            // deleted, so no kardex entry can point at a missing production.
            query =
                "ALTER TABLE [dbo].[ProductionKardex]  WITH CHECK ADD  CONSTRAINT [FK_ProductionKardex_Production] FOREIGN KEY([GProductionId])\r\n" +
                "REFERENCES [dbo].[Production] ([GProductionId])\r\n" +
                "ON DELETE CASCADE\r\n" +
                "ALTER TABLE [dbo].[ProductionKardex] CHECK CONSTRAINT [FK_ProductionKardex_Production]";
            ExecuteCommand(query);

            // The new row's identity is returned via SCOPE_IDENTITY, which reads only values
            // created in this scope, so an identity generated by a trigger on another table is not
            // returned instead.
            query =
                "CREATE PROCEDURE [dbo].[usp_ProductionKardexInsert]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@KardexDate nvarchar(10),\r\n" +
                "	@Amount decimal(20, 8),\r\n" +
                "	@SecUnitAmount decimal(20, 8),\r\n" +
                "	@RadyabiNo nvarchar(50),\r\n" +
                "	@SefareshNo nvarchar(50),\r\n" +
                "	@KardexDesc nvarchar(200)\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "INSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])\r\n" +
                "     VALUES (@GProductionId, @KardexDate, @Amount, @SecUnitAmount, @RadyabiNo, @SefareshNo, @KardexDesc)\r\n" +
                "SELECT SCOPE_IDENTITY() AS ProductionKardexId";
            ExecuteCommand(query);

            // Returns every kardex row of one production; a production with no rows yields an
            // empty result set, not an error.
            query =
                "CREATE PROCEDURE [dbo].[usp_ProductionKardexSelectAll]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT [ProductionKardexId], [GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc]\r\n" +
                "FROM [ProductionKardex]\r\n" +
                "WHERE [GProductionId] = @GProductionId";
            ExecuteCommand(query);

            // Seeds the kardex from Production. The amount takes RealAmount unless it is NULL or
            // zero, then falls back to Amount: RealAmount NULL with Amount 12.5 gives 12.5,
            // RealAmount 10 with Amount 12.5 gives 10. NULL tracking and order numbers become
            // empty strings to satisfy the NOT NULL columns.
            query =
                "INSERT INTO [ProductionKardex] ([GProductionId], [KardexDate], [Amount], [SecUnitAmount], [RadyabiNo], [SefareshNo], [KardexDesc])\r\n" +
                "SELECT [GProductionId], dbo.DateMDToSHD2([ProductionDate]), CASE ISNULL([RealAmount], 0) WHEN 0 THEN Amount ELSE [RealAmount] END,\r\n" +
                "		[SecUnitQuantity], ISNULL([RadyabiNo], ''), ISNULL([SefareshNo], ''), N'' AS [KardexDesc]\r\n" +
                "FROM [Production]\r\n" +
                "WHERE [GProductionId] NOT IN (SELECT [GProductionId] FROM [ProductionKardex])\r\n" +
                "ORDER BY [ProductionDate]";
            // The NOT IN filter skips productions that already have a kardex row, so running this
            // again adds only newer productions; because ProductionKardex.GProductionId is NOT
            // NULL, the subquery never returns a NULL that would empty the result. ORDER BY
            // ProductionDate makes the new identity values follow production date order.
            ExecuteCommand(query);

            // Deletes all kardex rows of one production; the same rows are also removed by cascade
            // when the production itself is deleted.
            query =
                "CREATE PROCEDURE [dbo].[usp_ProductionKardexDeleteByProductionId]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DELETE FROM [ProductionKardex] WHERE [GProductionId] = @GProductionId";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Extends ProductionIngredients with secondary-unit, price, charge, tracking and
        /// cost-allocation columns, widens its quantities, and replaces its insert and select
        /// procedures; the columns must exist before the ALTER PROCEDURE statements that name them.
        /// </summary>
        private void Alter_ProductionIngredients()
        {
            // Both added columns are nullable, so existing ingredient rows keep NULL in them.
            string query =
                "ALTER TABLE dbo.ProductionIngredients ADD\r\n" +
                "	                            GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                "	                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(query);

            // A NOT NULL column can be added to a table that already has rows only with a default;
            // existing rows receive 0, and the price holds whole numbers only.
            query = "ALTER TABLE dbo.ProductionIngredients ADD UnitPrice decimal(18, 0) NOT NULL CONSTRAINT DF_ProductionIngredients_UnitPrice DEFAULT 0";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.ProductionIngredients ADD SefareshNo NVARCHAR(50) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.ProductionIngredients ADD RadyabiNo NVARCHAR(50) NULL";
            ExecuteCommand(query);

            // The three charge columns are added NOT NULL with default 0, so every existing row
            // starts with all charges at zero, which is the state the update further down looks
            // for.
            query =
                "ALTER TABLE dbo.ProductionIngredients ADD\r\n" +
                "	Charge1 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge1 DEFAULT 0,\r\n" +
                "	Charge2 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11 DEFAULT 0,\r\n" +
                "	Charge3 decimal(20, 8) NOT NULL CONSTRAINT DF_ProductionIngredients_Charge11_1 DEFAULT 0";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.ProductionIngredients ADD UsingUnit nvarchar(100) NULL";
            ExecuteCommand(query);

            // The four cost-allocation references are nullable; the insert procedure below takes
            // them as optional parameters.
            query =
                "ALTER TABLE dbo.ProductionIngredients ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            // Widens the quantity and charge columns to decimal(20, 8), allowing 12 integer digits
            // and 8 fractional ones, matching the parameter types of the insert procedure.
            query =
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Amount decimal(20, 8)\r\n" +
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge1 decimal(20, 8)\r\n" +
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge2 decimal(20, 8)\r\n" +
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN Charge3 decimal(20, 8)\r\n" +
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(query);

            // Moves the whole amount into the first charge for rows with no charge split yet:
            // Amount 5 with charges 0, 0, 0 becomes Charge1 5. Rows whose charges sum to anything
            // nonzero are left alone, and if any charge is NULL the sum is NULL and the row is
            // skipped.
            query = "UPDATE ProductionIngredients SET Charge1 = Amount WHERE Charge1 + Charge2 + Charge3 = 0";
            ExecuteCommand(query);

            // The procedure creates the key itself with NEWID() and returns it, so callers pass no
            // id. The four trailing parameters default to NULL, so a caller that omits them still
            // inserts, leaving those columns NULL.
            query =
                "ALTER PROCEDURE [dbo].[usp_ProductionIngredientsInsert]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@GKalaId uniqueidentifier,\r\n" +
                "	@Amount decimal(20, 8),\r\n" +
                "	@GInvID uniqueidentifier,\r\n" +
                "	@GKalaSecUnitID uniqueidentifier,\r\n" +
                "	@SecUnitQuantity decimal(20, 8),\r\n" +
                "    @UnitPrice decimal(18, 0),\r\n" +
                "    @Charge1 decimal(20, 8),\r\n" +
                "    @Charge2 decimal(20, 8),\r\n" +
                "    @Charge3 decimal(20, 8),\r\n" +
                "	@SefareshNo nvarchar(50),\r\n" +
                "	@RadyabiNo nvarchar(50),\r\n" +
                "	@UsingUnit nvarchar(100),\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "DECLARE @GProductionIngredientsId uniqueidentifier\r\n" +
                "SET @GProductionIngredientsId = NEWID()\r\n" +
                "INSERT INTO [ProductionIngredients] (\r\n" +
                "	[GProductionIngredientsId],\r\n" +
                "	[GProductionId],\r\n" +
                "	[GKalaId],\r\n" +
                "	[Amount],\r\n" +
                "	[GInvID],\r\n" +
                "	[GKalaSecUnitID],\r\n" +
                "	[SecUnitQuantity],\r\n" +
                "    [UnitPrice],\r\n" +
                "    [Charge1],\r\n" +
                "    [Charge2],\r\n" +
                "    [Charge3],\r\n" +
                "	[SefareshNo],\r\n" +
                "	[RadyabiNo],\r\n" +
                "	[UsingUnit],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionIngredientsId,\r\n" +
                "	@GProductionId,\r\n" +
                "	@GKalaId,\r\n" +
                "	@Amount,\r\n" +
                "	@GInvID,\r\n" +
                "	@GKalaSecUnitID,\r\n" +
                "	@SecUnitQuantity,\r\n" +
                "    @UnitPrice,\r\n" +
                "    @Charge1,\r\n" +
                "    @Charge2,\r\n" +
                "    @Charge3,\r\n" +
                "	@SefareshNo,\r\n" +
                "	@RadyabiNo,\r\n" +
                "	@UsingUnit,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "SELECT @GProductionIngredientsId AS GProductionIngredientsId";
            ExecuteCommand(query);

            // Kala and inventory are inner joins, so an ingredient whose GKalaId or GInvID finds
            // no match is left out. The secondary unit, sale request, both center-project lookups
            // and MasrafUnit are left joins, so rows with those ids NULL still appear, with NULL
            // names. ProductionIngredients.* includes the columns added above.
            query =
                "ALTER PROCEDURE [dbo].[usp_ProductionIngredientsSelectAllByProductionId]\r\n" +
                "(\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT dbo.ProductionIngredients.*, dbo.tblKala.KalaNo, dbo.tblKala.KalaName, dbo.tblKala.vahed1, dbo.tblKala.FaniNo,\r\n" +
                "    dbo.tblInv.InvCode, dbo.tblInv.InvName, dbo.tblSecondaryUnits.SecUnitName, Sr.SaleRequestNo,\r\n" +
                "	Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                "    Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM dbo.ProductionIngredients INNER JOIN\r\n" +
                "    dbo.tblKala ON dbo.ProductionIngredients.GKalaId = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                "    dbo.tblInv ON dbo.ProductionIngredients.GInvID = dbo.tblInv.GInvID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSecondaryUnits ON dbo.ProductionIngredients.GKalaSecUnitID = dbo.tblSecondaryUnits.GSecUnitID LEFT OUTER JOIN\r\n" +
                "    dbo.View_SaleRequestMaster AS Sr ON ProductionIngredients.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp1 ON ProductionIngredients.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "    dbo.View_CenterProjects AS Vcp2 ON ProductionIngredients.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "    dbo.MasrafUnit AS Mu ON ProductionIngredients.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "WHERE  [GProductionId] = @GProductionId";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Extends ProductionLossProduct much like the ingredient table, tags existing losses with
        /// a kind, replaces its insert and select procedures, and defines Vw_Production, which
        /// merges productions with kind-2 losses.
        /// </summary>
        private void Alter_ProductionLossProduct()
        {
            string query =
                "ALTER TABLE dbo.ProductionLossProduct ADD\r\n" +
                "	                            GKalaSecUnitID uniqueidentifier NULL,\r\n" +
                "	                            SecUnitQuantity decimal(20, 8) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.ProductionLossProduct ADD SefareshNo NVARCHAR(50) NULL";
            ExecuteCommand(query);

            query = "ALTER TABLE dbo.ProductionLossProduct ADD RadyabiNo NVARCHAR(50) NULL";
            ExecuteCommand(query);

            // The column is added as nullable so existing rows are accepted; the update that
            // follows fills it.
            query = "ALTER TABLE dbo.ProductionLossProduct ADD [ProductionLossKindId] [int] NULL";
            ExecuteCommand(query);

            // Rows with no kind become kind 1. Only kind-2 rows enter Vw_Production below, so
            // these older losses stay out of it.
            query = "UPDATE dbo.ProductionLossProduct SET [ProductionLossKindId] = 1 WHERE ProductionLossKindId IS NULL";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.ProductionLossProduct ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);

            query =
                "ALTER TABLE dbo.ProductionLossProduct ALTER COLUMN Amount decimal(20, 8)\r\n" +
                "ALTER TABLE dbo.ProductionIngredients ALTER COLUMN SecUnitQuantity decimal(20, 8)";
            ExecuteCommand(query);

            // Unlike the ingredient insert, the caller supplies GProductionLossProductId and the
            // procedure echoes it back. Cost is decimal(18, 0), whole numbers only, and the last
            // four parameters default to NULL.
            query =
                "ALTER PROCEDURE [dbo].[usp_ProductionLossProductInsert]\r\n" +
                "(\r\n" +
                "    @GProductionLossProductId uniqueidentifier,\r\n" +
                "	@GProductionId uniqueidentifier,\r\n" +
                "	@GKalaId uniqueidentifier,\r\n" +
                "	@Amount decimal(20, 8),\r\n" +
                "	@GInvID uniqueidentifier,\r\n" +
                "	@ProductionLossKindId int,\r\n" +
                "	@Cost decimal(18, 0),\r\n" +
                "	@GKalaSecUnitID uniqueidentifier,\r\n" +
                "	@SecUnitQuantity decimal(20, 8),\r\n" +
                "	@SefareshNo NVARCHAR(50),\r\n" +
                "	@RadyabiNo NVARCHAR(50),\r\n" +
                "    @GSaleRequestID uniqueidentifier = null,\r\n" +
                "    @CenterProjectId1 uniqueidentifier = NULL,\r\n" +
                "    @CenterProjectId2 uniqueidentifier = NULL,\r\n" +
                "    @MasrafUnitId uniqueidentifier = NULL\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "INSERT INTO [ProductionLossProduct] (\r\n" +
                "	[GProductionLossProductId],\r\n" +
                "	[GProductionId],\r\n" +
                "	[GKalaId],\r\n" +
                "	[Amount],\r\n" +
                "	[GInvID],\r\n" +
                "	[ProductionLossKindId],\r\n" +
                "	[Cost],\r\n" +
                "	[GKalaSecUnitID],\r\n" +
                "	[SecUnitQuantity],\r\n" +
                "    [SefareshNo],\r\n" +
                "    [RadyabiNo],\r\n" +
                "    [GSaleRequestID],\r\n" +
                "    [CenterProjectId1],\r\n" +
                "    [CenterProjectId2],\r\n" +
                "    [MasrafUnitId]\r\n" +
                ") VALUES (\r\n" +
                "	@GProductionLossProductId,\r\n" +
                "	@GProductionId,\r\n" +
                "	@GKalaId,\r\n" +
                "	@Amount,\r\n" +
                "	@GInvID,\r\n" +
                "	@ProductionLossKindId,\r\n" +
                "	@Cost,\r\n" +
                "	@GKalaSecUnitID,\r\n" +
                "	@SecUnitQuantity,\r\n" +
                "	@SefareshNo,\r\n" +
                "	@RadyabiNo,\r\n" +
                "    @GSaleRequestID,\r\n" +
                "    @CenterProjectId1,\r\n" +
                "    @CenterProjectId2,\r\n" +
                "    @MasrafUnitId\r\n" +
                ")\r\n" +
                "SELECT @GProductionLossProductId AS GProductionLossProductId";
            ExecuteCommand(query);

            // All joins are left joins, so every loss row of the production is returned even when
            // its kala, kind, inventory, unit or cost-allocation reference has no match; the
            // looked-up names are then NULL.
            query =
                "ALTER PROCEDURE [dbo].[usp_ProductionLossProductSelectAllByProductionId] (\r\n" +
                "	@GProductionId uniqueidentifier\r\n" +
                ")\r\n" +
                "AS\r\n" +
                "SET NOCOUNT ON\r\n" +
                "SELECT plp.*,pk.ProductionLossKindName, ti.InvCode, ti.InvName, tk.KalaNo, tk.KalaName, tk.vahed1, su.SecUnitName, tk.FaniNo,\r\n" +
                "Sr.SaleRequestNo, Sr.CustName AS SaleReqCustName, Mu.MasrafUnitCode, Vcp1.SubDetailCode AS VcpCode1, Vcp1.SubDetailName AS VcpName1,\r\n" +
                "       Vcp2.SubDetailCode AS VcpCode2, Vcp2.SubDetailName AS VcpName2, Mu.MasrafUnitName\r\n" +
                "FROM   dbo.ProductionLossProduct AS plp LEFT OUTER JOIN\r\n" +
                "    dbo.tblKala AS tk ON plp.GKalaId = tk.GKalaID LEFT OUTER JOIN\r\n" +
                "	dbo.ProductionLossKind pk on plp.ProductionLossKindId = pk.ProductionLossKindId LEFT OUTER JOIN\r\n" +
                "    dbo.tblInv AS ti ON plp.GInvID = ti.GInvID LEFT OUTER JOIN\r\n" +
                "    dbo.tblSecondaryUnits AS su ON plp.GKalaSecUnitID = su.GSecUnitID LEFT OUTER JOIN\r\n" +
                "     dbo.View_SaleRequestMaster AS Sr ON plp.GSaleRequestID = Sr.GSaleRequestMasterID LEFT OUTER JOIN\r\n" +
                "     dbo.View_CenterProjects AS Vcp1 ON plp.CenterProjectId1 = Vcp1.gID LEFT OUTER JOIN\r\n" +
                "     dbo.View_CenterProjects AS Vcp2 ON plp.CenterProjectId2 = Vcp2.gID LEFT OUTER JOIN\r\n" +
                "     dbo.MasrafUnit AS Mu ON plp.MasrafUnitId = Mu.MasrafUnitId\r\n" +
                "WHERE  GProductionId = @GProductionId";
            ExecuteCommand(query);

            // ALTER VIEW needs the view to exist already; this statement creates it with a
            // placeholder body that the next statement replaces.
            query =
                "CREATE VIEW [dbo].[Vw_Production]\r\n" +
                "AS\r\n" +
                "SELECT * FROM   dbo.Production";
            ExecuteCommand(query);

            // Lists production rows as TolidType 1 and kind-2 loss rows as TolidType 2, each loss
            // row taking header fields from its parent production. OUTER APPLY sums both kinds'
            // amounts per GProductionId, and TPrcnt is each row's share: production 90 with one
            // kind-2 loss of 10 gives Sum_Tolid 100, so TPrcnt is 0.9 and 0.1. A zero sum gives
            // TPrcnt 0 instead of dividing by zero.
            query =
                "ALTER VIEW [dbo].[Vw_Production]\r\n" +
                "AS\r\n" +
                "SELECT ProductionId, GProductionId, TolidType, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount,\r\n" +
                "		Financial" +
                "Year, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n" +
                "		RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6,\r\n" +
                "		CASE Sum_Tolid WHEN 0 THEN 0 ELSE Amount / Sum_Tolid END AS TPrcnt\r\n" +
                "FROM (\tSELECT ProductionId, GProductionId, GFormulaId, GInvID, GProductId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, Amount,\r\n" +
                "			Financial" +
                "Year, RadyabiNo, SefareshNo, GWorkShiftId, GKalaSecUnitID, SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n" +
                "			RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, 1 AS TolidType\r\n" +
                "		FROM   dbo.Production\r\n" +
                "		UNION ALL\r\n" +
                "		SELECT Pd.ProductionId, PLP.GProductionId, GFormulaId, PLP.GInvID, PLP.GKalaId, ProductionNo, ProductionDate, Atf, StartTime, EndTime, PLP.Amount,\r\n" +
                "			Financial" +
                "Year, PLP.RadyabiNo, PLP.SefareshNo, GWorkShiftId, PLP.GKalaSecUnitID, PLP.SecUnitQuantity, pDesc, GCustomerID, HavePeymankar,\r\n" +
                "			RealAmount, StatusCode, GKartSefareshId, GLastProductId, GAccId, GSubDetailId, GSubDetailId5, GSubDetailId6, 2 AS TolidType\r\n" +
                "		FROM   dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId\r\n" +
                "		WHERE ProductionLossKindId = 2) AS Prdn OUTER APPLY\r\n" +
                "		(SELECT SUM(Amount) AS Sum_Tolid FROM\r\n" +
                "			   (SELECT GProductionId, Amount FROM dbo.Production\r\n" +
                "				UNION ALL\r\n" +
                "				SELECT PLP.GProductionId, PLP.Amount FROM dbo.ProductionLossProduct AS PLP INNER JOIN Production AS Pd ON PLP.GProductionId = Pd.GProductionId\r\n" +
                "				WHERE ProductionLossKindId = 2) AS Prdo\r\n" +
                "		 WHERE Prdo.GProductionId = Prdn.GProductionId) AS Tolids";
            ExecuteCommand(query);
        }

        /// <summary>
        /// Creates LossToOperator, whose rows assign a quantity of a production loss to an
        /// employee, then adds a default for its key and the cost-allocation columns.
        /// </summary>
        private void Create_LossToOperator()
        {
            // Every column is NOT NULL, so each row must name a production, a loss product and an
            // employee; this statement declares no foreign keys for them.
            string query =
                "CREATE TABLE [dbo].[LossToOperator](\r\n" +
                "	[GLossToOperatorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                "	[GProductionId] [uniqueidentifier] NOT NULL,\r\n" +
                "	[GProductionLossProductId] [uniqueidentifier] NOT NULL,\r\n" +
                "	[GEmployId] [uniqueidentifier] NOT NULL,\r\n" +
                "	[LossQuantity] [decimal](20, 8) NOT NULL,\r\n" +
                " CONSTRAINT [PK_LossToOperator] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n" +
                "	[GLossToOperatorId] ASC\r\n" +
                ")WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n" +
                ") ON [PRIMARY]";
            ExecuteCommand(query);

            // With this default, an insert that leaves out GLossToOperatorId gets a new GUID from
            // newid().
            query = "ALTER TABLE [dbo].[LossToOperator] ADD  CONSTRAINT [DF_LossToOperator_GLossToOperatorId]  DEFAULT (newid()) FOR [GLossToOperatorId]";
            ExecuteCommand(query);

            query = "ALTER TABLE LossToOperator ALTER COLUMN LossQuantity decimal(20, 8) NOT NULL";
            ExecuteCommand(query);

            // These are the same four nullable cost-allocation columns as on ingredients and loss
            // products; existing rows keep NULL in them.
            query =
                "ALTER TABLE dbo.LossToOperator ADD\r\n" +
                "	GSaleRequestID uniqueidentifier NULL,\r\n" +
                "	CenterProjectId1 uniqueidentifier NULL,\r\n" +
                "    CenterProjectId2 uniqueidentifier NULL,\r\n" +
                "    MasrafUnitId uniqueidentifier NULL";
            ExecuteCommand(query);
        }
    }
}
