/*
 * Builds the SQL Server schema for aggregate production records by sending a fixed sequence of
 * T-SQL batches through ExecuteCommand. It creates a master table, three detail tables that point
 * at the master through GIndAggregateProductionMasterId, and a link table pairing a master with a
 * GProductionId. It then adds foreign keys and GUID defaults, creates a lookup procedure, and
 * applies later column and procedure changes. The steps depend on one another, so their order
 * matters: referenced tables before constraints, and columns before the procedure text that reads
 * them.
 */
using System.Data.SqlClient;
using DataBase;
using jdebug;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs each schema step as its own ExecuteCommand call, strictly in the written order.
        /// Tables come first, then keys and defaults, then the procedure, then the later changes.
        /// </summary>
        private void Alter_AggregateProduction()
        {
            // Detail rows carry both an int identity and a GUID, but the clustered primary key is
            // the GUID. Amount as decimal(20, 8) holds 12 digits before the point and 8 after, for
            // example 123456789012.12345678.
            var sql =
                "CREATE TABLE [dbo].[IndAggregateProduction](\r\n\t[IndAggregateProductionId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[StartTime] [nvarchar](5) NOT NULL,\r\n\t[EndTime] [nvarchar](5) NOT NULL,\r\n\t[Amount] [decimal](20, 8) NULL," +
                "\r\n\t[RadyabiNo] [nvarchar](20) NULL,\r\n\t[SefareshNo] [nvarchar](20) NULL,\r\n\t[GIndAggregateProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GIndAggregateProductionMasterId] [uniqueidentifier] NULL," +
                "\r\n\t[GFormulaId] [uniqueidentifier] NULL,\r\n\t[GWorkShiftId] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_IndAggregateProduction] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GIndAggregateProductionId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            // Each table is created in its own batch. The foreign keys further down can then refer
            // to tables that already exist.
            ExecuteCommand(sql);
            // Ingredient rows require a master GUID (NOT NULL), unlike the production and loss
            // rows, where that column allows NULL.
            sql = "CREATE TABLE [dbo].[IndAggregateProductionIngredients](\r\n\t[IndAggregateProductionIngredientsId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[Amount] [decimal](20, 8) NULL,\r\n" +
                  "\t[GIndAggregateProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,\r\n\t[GKalaId] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL," +
                  "\r\n CONSTRAINT [PK_IndAggregateProductionIngredients] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GIndAggregateProductionIngredientsId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]" +
                  "\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Cost is decimal(18, 0), so it keeps no fractional digits; SQL Server rounds a value
            // such as 12.75 to 13 when storing it.
            sql = "CREATE TABLE [dbo].[IndAggregateProductionLossProduct](\r\n\t[IndAggregateProductionLossProductId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[Amount] [decimal](20, 8) NULL,\r\n\t[Cost] [decimal](18, 0) NOT NULL," +
                  "\r\n\t[GIndAggregateProductionLossProductId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[GIndAggregateProductionMasterId] [uniqueidentifier] NULL,\r\n\t[GKalaId] [uniqueidentifier] NULL,\r\n\t[GInvID] [uniqueidentifier] NULL," +
                  "\r\n CONSTRAINT [PK_IndAggregateProductionLossProduct] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GIndAggregateProductionLossProductId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]"
                ;
            ExecuteCommand(sql);
            // The master has no ROWGUIDCOL marker, but its GUID is still the clustered key. Every
            // foreign key below points at this column.
            sql = "CREATE TABLE [dbo].[IndAggregateProductionMaster](\r\n\t[IndAggregateProductionMasterId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL," +
                  "\r\n\t[IndAggregateProductionDate] [datetime] NOT NULL,\r\n\t[IndAggregateProductionNo] [nvarchar](50) NOT NULL,\r\n    [FinancialYear] [int] NOT NULL,\r\n CONSTRAINT [PK_IndAggregateProductionMaster] PRIMARY KEY CLUSTERED" +
                  "\r\n(\r\n\t[GIndAggregateProductionMasterId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]"
                ;
            // The master table has to exist before the next batch runs. The ALTER TABLE statements
            // there reference it and would fail otherwise.
            ExecuteCommand(sql);
            // Three ALTER TABLE statements share one batch. WITH CHECK validates existing rows
            // against the new key. ON DELETE CASCADE means deleting one master row also removes
            // its production, ingredient and loss rows.
            sql =
                "ALTER TABLE [dbo].[IndAggregateProduction]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])" +
                "\r\nREFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\nON DELETE CASCADE" +
                "\r\nALTER TABLE [dbo].[IndAggregateProductionIngredients]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])" +
                "\r\nREFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\nON DELETE CASCADE" +
                "\r\nALTER TABLE [dbo].[IndAggregateProductionLossProduct]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])" +
                "\r\nREFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\nON DELETE CASCADE";

            // The constraints must be in place before CHECK CONSTRAINT in the next batch can name
            // them.
            ExecuteCommand(sql);
            // CHECK CONSTRAINT re-enables each foreign key. The newid() defaults let an INSERT
            // that omits the GUID column still get a unique key, which the NOT NULL primary keys
            // require.
            sql = "ALTER TABLE [dbo].[IndAggregateProduction] CHECK CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProduction] ADD  CONSTRAINT [DF_IndAggregateProduction_GIndAggregateProductionId]  DEFAULT (newid()) FOR [GIndAggregateProductionId]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProductionIngredients] CHECK CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProductionIngredients] ADD  CONSTRAINT [DF_IndAggregateProductionIngredients_GIndAggregateProductionIngredientsId]  DEFAULT (newid()) FOR [GIndAggregateProductionIngredientsId]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProductionLossProduct] CHECK CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProductionLossProduct] ADD  CONSTRAINT [DF_IndAggregateProductionLossProduct_GIndAggregateProductionLossProductId]  DEFAULT (newid()) FOR [GIndAggregateProductionLossProductId]" +
                  "\r\nALTER TABLE [dbo].[IndAggregateProductionMaster] ADD  CONSTRAINT [DF_IndAggregateProductionMaster_GIndAggregateProductionMasterId]  DEFAULT (newid()) FOR [GIndAggregateProductionMasterId]";

            // The defaults are in place before any procedure or later step relies on rows being
            // insertable without explicit GUIDs.
            ExecuteCommand(sql);
            // CREATE PROCEDURE must be the only statement in its batch, so it is sent alone. The
            // procedure returns the production rows of one master, enriched with formula,
            // inventory, product and work shift names.
            sql = "CREATE PROCEDURE dbo.IndAggregateProductionSelectAll" +
                  "\r\n(" +
                  "\r\n    @GIndAggregateProductionMasterId uniqueidentifier" +
                  "\r\n)" +
                  "\r\nAS" +
                  "\r\nSELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime," +
                  "\r\n                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo," +
                  "\r\n                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId," +
                  "\r\n                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode," +
                  "\r\n                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle" +
                  "\r\nFROM         dbo.IndAggregateProduction INNER JOIN" +
                  "\r\n                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN" +
                  "\r\n                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN" +
                  "\r\n                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN" +
                  "\r\n                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId" +
                  "\r\nWHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            // Because the joins are INNER, a production row is left out if its GFormulaId or
            // GWorkShiftId is NULL or has no match. The same happens if the formula's inventory or
            // product has no row in tblInv or tblKala.
            ExecuteCommand(sql);
            // Links a master to a GProductionId, one row per pair. This method declares no foreign
            // key on either column.
            sql = "CREATE TABLE [dbo].[IndAggregareToProduction](\r\n\t[IndAggregareToProductionId] [int] IDENTITY(1,1) NOT NULL,\r\n\t[GIndAggregareToProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL," +
                  "\r\n\t[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,\r\n\t[GProductionId] [uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_IndAggregareToProduction] PRIMARY KEY CLUSTERED\r\n(" +
                  "\r\n\t[GIndAggregareToProductionId] ASC\r\n)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);
            // Gives the link table's GUID key a newid() default, the same way as the other tables.
            sql = "ALTER TABLE [dbo].[IndAggregareToProduction] ADD  CONSTRAINT [DF_Table_1_GIndAggregareToProduction]  DEFAULT (newid()) FOR [GIndAggregareToProductionId]";
            ExecuteCommand(sql);
            // AtfNo is added as a nullable nvarchar(10). Existing rows get NULL in it.
            sql = "ALTER TABLE IndAggregateProduction ADD AtfNo nvarchar(10)";
            ExecuteCommand(sql);
            // Redefines the procedure so its result also includes AtfNo. This must run after the
            // column is added, because SQL Server rejects a procedure that names a column the
            // table does not have.
            sql = "ALTER PROCEDURE dbo.IndAggregateProductionSelectAll" +
                  "\r\n(" +
                  "\r\n    @GIndAggregateProductionMasterId uniqueidentifier" +
                  "\r\n)" +
                  "\r\nAS" +
                  "\r\nSELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime," +
                  "\r\n                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo," +
                  "\r\n                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId," +
                  "\r\n                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode," +
                  "\r\n                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle, IndAggregateProduction.AtfNo" +
                  "\r\nFROM         dbo.IndAggregateProduction INNER JOIN" +
                  "\r\n                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN" +
                  "\r\n                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN" +
                  "\r\n                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN" +
                  "\r\n                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId" +
                  "\r\nWHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            // The procedure's parameter and filter are unchanged. Only the selected column list
            // grows by AtfNo.
            ExecuteCommand(sql);
            // Restates Amount as decimal(20, 8) on the production table.
            sql = "ALTER TABLE dbo.IndAggregateProduction ALTER COLUMN [Amount] [decimal](20, 8)";
            ExecuteCommand(sql);
            // Applies the same decimal(20, 8) Amount definition to the ingredients table.
            sql = "ALTER TABLE dbo.IndAggregateProductionIngredients ALTER COLUMN [Amount] [decimal](20, 8)";
            ExecuteCommand(sql);
            // Applies the same decimal(20, 8) Amount definition to the loss table, completing the
            // three detail tables.
            sql = "ALTER TABLE dbo.IndAggregateProductionLossProduct ALTER COLUMN [Amount] [decimal](20, 8)";
            ExecuteCommand(sql);
        }
    }
}
