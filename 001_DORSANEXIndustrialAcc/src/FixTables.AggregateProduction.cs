/*
 * Builds the SQL Server schema for an aggregate production record by sending a fixed series of
 * T-SQL statements, one batch at a time, through ExecuteCommand. A master table holds the header
 * row, and three child tables point to it by GIndAggregateProductionMasterId with cascading
 * deletes; a fourth table pairs a master with a production id. A stored procedure reads one
 * master's detail rows joined to formula, inventory, product and work shift data. Later steps add
 * the AtfNo column, redefine the procedure to return it and reset the Amount columns, so each step
 * depends on the ones before it.
 */
using System.Data.SqlClient;
using System.Windows.Forms;

namespace DORSANEX.IndustrialAcc
{
    public partial class FixTables
    {
        /// <summary>
        /// Takes no input and returns nothing. Every step is a literal statement, so the outcome
        /// depends only on the current database and on how ExecuteCommand handles a statement that
        /// fails, such as a CREATE for a table that already exists.
        /// </summary>
        private void Alter_AggregateProduction()
        {

            // Holds the detail rows of a run. The int IDENTITY column numbers rows, but the
            // clustered primary key is the GUID column, which gets a newid() default further down.
            // StartTime and EndTime hold at most five characters, enough for a value such as
            // 08:30. Amount as decimal(20,8) keeps 12 digits before the point and 8 after, so
            // 123.456789012 is stored as 123.45678901.
            string Sql = "CREATE TABLE [dbo].[IndAggregateProduction](\r\n" +
                              "	[IndAggregateProductionId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                              "	[StartTime] [nvarchar](5) NOT NULL,\r\n" +
                              "	[EndTime] [nvarchar](5) NOT NULL,\r\n" +
                              "	[Amount] [decimal](20, 8) NULL,\r\n" +
                              "	[RadyabiNo] [nvarchar](20) NULL,\r\n" +
                              "	[SefareshNo] [nvarchar](20) NULL,\r\n" +
                              "	[GIndAggregateProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                              "	[GIndAggregateProductionMasterId] [uniqueidentifier] NULL,\r\n" +
                              "	[GFormulaId] [uniqueidentifier] NULL,\r\n" +
                              "	[GWorkShiftId] [uniqueidentifier] NULL,\r\n" +
                              " CONSTRAINT [PK_IndAggregateProduction] PRIMARY KEY CLUSTERED \r\n" +
                              "(\r\n" +
                              "	[GIndAggregateProductionId] ASC\r\n" +
                              ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                              ") ON [PRIMARY]";

            ExecuteCommand(Sql);

            // Holds ingredient rows. Unlike the detail and loss tables, the master id here is NOT
            // NULL, so an ingredient row cannot be inserted without a master.
            Sql = "CREATE TABLE [dbo].[IndAggregateProductionIngredients](\r\n" +
                             "	[IndAggregateProductionIngredientsId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                             "	[Amount] [decimal](20, 8) NULL,\r\n" +
                             "	[GIndAggregateProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                             "	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,\r\n" +
                             "	[GKalaId] [uniqueidentifier] NULL,\r\n" +
                             "	[GInvID] [uniqueidentifier] NULL,\r\n" +
                             " CONSTRAINT [PK_IndAggregateProductionIngredients] PRIMARY KEY CLUSTERED \r\n" +
                             "(\r\n" +
                             "	[GIndAggregateProductionIngredientsId] ASC\r\n" +
                             ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                             ") ON [PRIMARY]";

            ExecuteCommand(Sql);

            // Holds loss product rows. Cost is decimal(18,0) and NOT NULL, so every insert must
            // supply it, and fractions are rounded away: 12.6 is stored as 13.
            Sql = "CREATE TABLE [dbo].[IndAggregateProductionLossProduct](\r\n" +
                             "	[IndAggregateProductionLossProductId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                             "	[Amount] [decimal](20, 8) NULL,\r\n" +
                             "	[Cost] [decimal](18, 0) NOT NULL,\r\n" +
                             "	[GIndAggregateProductionLossProductId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                             "	[GIndAggregateProductionMasterId] [uniqueidentifier] NULL,\r\n" +
                             "	[GKalaId] [uniqueidentifier] NULL,\r\n" +
                             "	[GInvID] [uniqueidentifier] NULL,\r\n" +
                             " CONSTRAINT [PK_IndAggregateProductionLossProduct] PRIMARY KEY CLUSTERED \r\n" +
                             "(\r\n" +
                             "	[GIndAggregateProductionLossProductId] ASC\r\n" +
                             ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                             ") ON [PRIMARY]";

            ExecuteCommand(Sql);

            // Creates the header table. Its GUID is the key that the three child tables reference
            // and the procedure filters on. Date, number and FinancialYear are all required.
            Sql = "CREATE TABLE [dbo].[IndAggregateProductionMaster](\r\n" +
                             "	[IndAggregateProductionMasterId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                             "	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,\r\n" +
                             "	[IndAggregateProductionDate] [datetime] NOT NULL,\r\n" +
                             "	[IndAggregateProductionNo] [nvarchar](50) NOT NULL,\r\n" +
                             "    [FinancialYear] [int] NOT NULL,\r\n" +
                             " CONSTRAINT [PK_IndAggregateProductionMaster] PRIMARY KEY CLUSTERED \r\n" +
                             "(\r\n" +
                             "	[GIndAggregateProductionMasterId] ASC\r\n" +
                             ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                             ") ON [PRIMARY]";

            ExecuteCommand(Sql);

            // These foreign keys can only be added once the master table exists, which is why this
            // step follows the four CREATE statements. WITH CHECK validates any rows already
            // present. ON DELETE CASCADE means that deleting a master row also removes its detail,
            // ingredient and loss rows.
            Sql = "ALTER TABLE [dbo].[IndAggregateProduction]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])\r\n" +
                        "REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\n" +
                        "ON DELETE CASCADE\r\n" +
                        "\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionIngredients]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])\r\n" +
                        "REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\n" +
                        "ON DELETE CASCADE\r\n" +
                        "\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionLossProduct]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])\r\n" +
                        "REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])\r\n" +
                        "ON DELETE CASCADE";

            ExecuteCommand(Sql);

            // The CHECK CONSTRAINT lines enable the foreign keys just added for later inserts and
            // updates. The DEFAULT (newid()) constraints let inserts omit the GUID key columns and
            // still get a unique value for the clustered primary key.
            Sql = "ALTER TABLE [dbo].[IndAggregateProduction] CHECK CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProduction] ADD  CONSTRAINT [DF_IndAggregateProduction_GIndAggregateProductionId]  DEFAULT (newid()) FOR [GIndAggregateProductionId]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionIngredients] CHECK CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionIngredients] ADD  CONSTRAINT [DF_IndAggregateProductionIngredients_GIndAggregateProductionIngredientsId]  DEFAULT (newid()) FOR [GIndAggregateProductionIngredientsId]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionLossProduct] CHECK CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionLossProduct] ADD  CONSTRAINT [DF_IndAggregateProductionLossProduct_GIndAggregateProductionLossProductId]  DEFAULT (newid()) FOR [GIndAggregateProductionLossProductId]\r\n" +
                        "ALTER TABLE [dbo].[IndAggregateProductionMaster] ADD  CONSTRAINT [DF_IndAggregateProductionMaster_GIndAggregateProductionMasterId]  DEFAULT (newid()) FOR [GIndAggregateProductionMasterId]";

            ExecuteCommand(Sql);

            // SQL Server requires CREATE PROCEDURE to be the first statement in its batch, so it
            // is sent on its own. All four joins are INNER, so a detail row is left out of the
            // result if its GFormulaId or GWorkShiftId is null, or if its formula has no matching
            // inventory or product row.
            Sql = "CREATE PROCEDURE dbo.IndAggregateProductionSelectAll\r\n" +
                       "(\r\n" +
                        "    @GIndAggregateProductionMasterId uniqueidentifier\r\n" +
                       ")\r\n" +
                       "AS\r\n" +
                        "SELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime, \r\n" +
                        "                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo, \r\n" +
                        "                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId, \r\n" +
                        "                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode, \r\n" +
                        "                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle\r\n" +
                        "FROM         dbo.IndAggregateProduction INNER JOIN\r\n" +
                        "                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n" +
                        "                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                        "                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                        "                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId\r\n" +
                        "WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";

            ExecuteCommand(Sql);

            // Creates the link table between a master and a production id. It gets a newid()
            // default for its key, but no foreign key is declared for it here, so the database
            // does not check either id against another table.
            Sql = "CREATE TABLE [dbo].[IndAggregareToProduction](\r\n" +
                              "	[IndAggregareToProductionId] [int] IDENTITY(1,1) NOT NULL,\r\n" +
                              "	[GIndAggregareToProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n" +
                              "	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,\r\n" +
                              "	[GProductionId] [uniqueidentifier] NOT NULL,\r\n" +
                              " CONSTRAINT [PK_IndAggregareToProduction] PRIMARY KEY CLUSTERED \r\n" +
                              "(\r\n" +
                              "	[GIndAggregareToProductionId] ASC\r\n" +
                              ")WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]\r\n" +
                              ") ON [PRIMARY]";

            ExecuteCommand(Sql);

            // The key column is NOT NULL. Without this default, every insert into the link table
            // would have to supply its own GUID.
            Sql = "ALTER TABLE [dbo].[IndAggregareToProduction] ADD  CONSTRAINT [DF_Table_1_GIndAggregareToProduction]  DEFAULT (newid()) FOR [GIndAggregareToProductionId]";

            ExecuteCommand(Sql);

            // The new column is nullable and has no default, so rows already in the table get NULL
            // for AtfNo.
            Sql = "ALTER TABLE IndAggregateProduction ADD AtfNo nvarchar(10)";

            ExecuteCommand(Sql);

            // Must run after the AtfNo column exists, because the new SELECT list names it. It
            // replaces the definition created above, keeping the same joins and filter and adding
            // AtfNo as the last result column.
            Sql = "ALTER PROCEDURE dbo.IndAggregateProductionSelectAll\r\n" +
                      "(\r\n" +
                       "    @GIndAggregateProductionMasterId uniqueidentifier\r\n" +
                      ")\r\n" +
                      "AS\r\n" +
                       "SELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime, \r\n" +
                       "                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo, \r\n" +
                       "                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId, \r\n" +
                       "                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode, \r\n" +
                       "                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle, IndAggregateProduction.AtfNo\r\n" +
                       "FROM         dbo.IndAggregateProduction INNER JOIN\r\n" +
                       "                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN\r\n" +
                       "                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN\r\n" +
                       "                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN\r\n" +
                       "                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId\r\n" +
                       "WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";

            ExecuteCommand(Sql);

            // Sets Amount to decimal(20,8), the same type the CREATE statements declare, so this
            // column ends at that precision on each of the three child tables.
            Sql = "ALTER TABLE dbo.IndAggregateProduction ALTER COLUMN [Amount] [decimal](20, 8)";

            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.IndAggregateProductionIngredients ALTER COLUMN [Amount] [decimal](20, 8)";

            ExecuteCommand(Sql);

            Sql = "ALTER TABLE dbo.IndAggregateProductionLossProduct ALTER COLUMN [Amount] [decimal](20, 8)";

            ExecuteCommand(Sql);
        }
    }
}
