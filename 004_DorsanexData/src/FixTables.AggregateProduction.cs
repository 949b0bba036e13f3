/*
 * Builds the batch production schema in SQL Server by sending a fixed series of SQL batches
 * through ExecuteCommand, one batch per call. It creates a header table, three child tables (runs,
 * consumed ingredients and loss products) that cascade from the header, a table pairing headers
 * with production records, and a listing procedure for runs. Order matters: the header table and
 * its primary key must exist before the foreign keys are added, and the AtfNo column must exist
 * before the procedure is altered to return it.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs every step with no existence checks, so a second run stops at the first CREATE
        /// TABLE, which SQL Server rejects when the table already exists.
        /// </summary>
        private void Alter_AggregateProduction()
        {
            // Run rows: StartTime and EndTime hold at most five characters, such as "08:30". The
            // clustered key is the GUID, not the identity int. GFormulaId and GWorkShiftId may be
            // null here, but the listing procedure drops such rows.
            var query = @"CREATE TABLE [dbo].[IndAggregateProduction](
	[IndAggregateProductionId] [int] IDENTITY(1,1) NOT NULL,
	[StartTime] [nvarchar](5) NOT NULL,
	[EndTime] [nvarchar](5) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[RadyabiNo] [nvarchar](20) NULL,
	[SefareshNo] [nvarchar](20) NULL,
	[GIndAggregateProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GIndAggregateProductionMasterId] [uniqueidentifier] NULL,
	[GFormulaId] [uniqueidentifier] NULL,
	[GWorkShiftId] [uniqueidentifier] NULL,
 CONSTRAINT [PK_IndAggregateProduction] PRIMARY KEY CLUSTERED
(
	[GIndAggregateProductionId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // The child tables are created before the header table; this works because no foreign
            // key is declared until all four tables exist.
            this.ExecuteCommand(query);

            // Unlike the run and loss tables, ingredients require a header id, so an ingredient
            // row cannot be saved without one.
            query = @"CREATE TABLE [dbo].[IndAggregateProductionIngredients](
	[IndAggregateProductionIngredientsId] [int] IDENTITY(1,1) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[GIndAggregateProductionIngredientsId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_IndAggregateProductionIngredients] PRIMARY KEY CLUSTERED
(
	[GIndAggregateProductionIngredientsId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Cost has scale 0 and no default, so every insert must give it and fractions are
            // rounded, for example 12.7 is stored as 13.
            query = @"CREATE TABLE [dbo].[IndAggregateProductionLossProduct](
	[IndAggregateProductionLossProductId] [int] IDENTITY(1,1) NOT NULL,
	[Amount] [decimal](20, 8) NULL,
	[Cost] [decimal](18, 0) NOT NULL,
	[GIndAggregateProductionLossProductId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GIndAggregateProductionMasterId] [uniqueidentifier] NULL,
	[GKalaId] [uniqueidentifier] NULL,
	[GInvID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_IndAggregateProductionLossProduct] PRIMARY KEY CLUSTERED
(
	[GIndAggregateProductionLossProductId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Header rows: the GUID key has no default until the constraint batch below runs, so
            // inserts before that point must supply it.
            query = @"CREATE TABLE [dbo].[IndAggregateProductionMaster](
	[IndAggregateProductionMasterId] [int] IDENTITY(1,1) NOT NULL,
	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,
	[IndAggregateProductionDate] [datetime] NOT NULL,
	[IndAggregateProductionNo] [nvarchar](50) NOT NULL,
    [FinancialYear] [int] NOT NULL,
 CONSTRAINT [PK_IndAggregateProductionMaster] PRIMARY KEY CLUSTERED
(
	[GIndAggregateProductionMasterId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Each child table gets a foreign key to the header's GUID with ON DELETE CASCADE, so
            // deleting one header removes all of its runs, ingredients and loss rows. WITH CHECK
            // validates existing rows, and these tables are still empty at this point. A null
            // header id in runs or loss products passes the check.
            query = @"ALTER TABLE [dbo].[IndAggregateProduction]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])
REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])
ON DELETE CASCADE
ALTER TABLE [dbo].[IndAggregateProductionIngredients]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])
REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])
ON DELETE CASCADE
ALTER TABLE [dbo].[IndAggregateProductionLossProduct]  WITH CHECK ADD  CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster] FOREIGN KEY([GIndAggregateProductionMasterId])
REFERENCES [dbo].[IndAggregateProductionMaster] ([GIndAggregateProductionMasterId])
ON DELETE CASCADE";
            this.ExecuteCommand(query);

            // Adds newid() defaults to every GUID key, so callers may omit them on insert and let
            // the server assign them.
            query = @"ALTER TABLE [dbo].[IndAggregateProduction] CHECK CONSTRAINT [FK_IndAggregateProduction_IndAggregateProductionMaster]
ALTER TABLE [dbo].[IndAggregateProduction] ADD  CONSTRAINT [DF_IndAggregateProduction_GIndAggregateProductionId]  DEFAULT (newid()) FOR [GIndAggregateProductionId]
ALTER TABLE [dbo].[IndAggregateProductionIngredients] CHECK CONSTRAINT [FK_IndAggregateProductionIngredients_IndAggregateProductionMaster]
ALTER TABLE [dbo].[IndAggregateProductionIngredients] ADD  CONSTRAINT [DF_IndAggregateProductionIngredients_GIndAggregateProductionIngredientsId]  DEFAULT (newid()) FOR [GIndAggregateProductionIngredientsId]
ALTER TABLE [dbo].[IndAggregateProductionLossProduct] CHECK CONSTRAINT [FK_IndAggregateProductionLossProduct_IndAggregateProductionMaster]
ALTER TABLE [dbo].[IndAggregateProductionLossProduct] ADD  CONSTRAINT [DF_IndAggregateProductionLossProduct_GIndAggregateProductionLossProductId]  DEFAULT (newid()) FOR [GIndAggregateProductionLossProductId]
ALTER TABLE [dbo].[IndAggregateProductionMaster] ADD  CONSTRAINT [DF_IndAggregateProductionMaster_GIndAggregateProductionMasterId]  DEFAULT (newid()) FOR [GIndAggregateProductionMasterId]";
            this.ExecuteCommand(query);

            // Lists the runs of one header. The inner joins return a run only when its formula,
            // that formula's inventory and product, and its work shift all match rows. The product
            // code, name and unit come through the formula's GProductId, not from the run itself.
            query = @"CREATE PROCEDURE dbo.IndAggregateProductionSelectAll
(
    @GIndAggregateProductionMasterId uniqueidentifier
)
AS
SELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime,
                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo,
                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId,
                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode,
                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle
FROM         dbo.IndAggregateProduction INNER JOIN
                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN
                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId
WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            this.ExecuteCommand(query);

            // Pairs a batch header with a production record by GUID. Both ids are required.
            query = @"CREATE TABLE [dbo].[IndAggregareToProduction](
	[IndAggregareToProductionId] [int] IDENTITY(1,1) NOT NULL,
	[GIndAggregareToProductionId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GIndAggregateProductionMasterId] [uniqueidentifier] NOT NULL,
	[GProductionId] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_IndAggregareToProduction] PRIMARY KEY CLUSTERED
(
	[GIndAggregareToProductionId] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY]";
            this.ExecuteCommand(query);

            // Gives the pairing table's key a newid() default, under the constraint name as
            // written.
            query = @"ALTER TABLE [dbo].[IndAggregareToProduction] ADD  CONSTRAINT [DF_Table_1_GIndAggregareToProduction]  DEFAULT (newid()) FOR [GIndAggregareToProductionId]";
            this.ExecuteCommand(query);

            // Adds AtfNo as a nullable column, so rows that already exist get NULL. This must run
            // before the procedure below selects the column.
            query = @"ALTER TABLE IndAggregateProduction ADD AtfNo nvarchar(10)";
            this.ExecuteCommand(query);

            // Redefines the listing procedure with the same joins and filter, and adds AtfNo at
            // the end of the select list. ALTER requires the procedure created above to exist.
            query = @"ALTER PROCEDURE dbo.IndAggregateProductionSelectAll
(
    @GIndAggregateProductionMasterId uniqueidentifier
)
AS
SELECT     dbo.IndAggregateProduction.IndAggregateProductionId, dbo.IndAggregateProduction.StartTime, dbo.IndAggregateProduction.EndTime,
                      dbo.IndAggregateProduction.Amount, dbo.IndAggregateProduction.RadyabiNo, dbo.IndAggregateProduction.SefareshNo,
                      dbo.IndAggregateProduction.GIndAggregateProductionId, dbo.IndAggregateProduction.GIndAggregateProductionMasterId, dbo.IndAggregateProduction.GFormulaId,
                      dbo.IndAggregateProduction.GWorkShiftId, dbo.Formula.FormulaCode, dbo.Formula.FormulaName, dbo.tblInv.InvName, dbo.tblKala.KalaNo AS ProductCode,
                      dbo.tblKala.KalaName AS ProductName, dbo.tblKala.vahed1 AS ProductUnit, dbo.WorkShift.WorkShiftTitle, IndAggregateProduction.AtfNo
FROM         dbo.IndAggregateProduction INNER JOIN
                      dbo.Formula ON dbo.IndAggregateProduction.GFormulaId = dbo.Formula.GFormulaId INNER JOIN
                      dbo.tblInv ON dbo.Formula.GInvID = dbo.tblInv.GInvID INNER JOIN
                      dbo.tblKala ON dbo.Formula.GProductId = dbo.tblKala.GKalaID INNER JOIN
                      dbo.WorkShift ON dbo.IndAggregateProduction.GWorkShiftId = dbo.WorkShift.GWorkShiftId
WHERE GIndAggregateProductionMasterId = @GIndAggregateProductionMasterId";
            this.ExecuteCommand(query);

            // Sets Amount to decimal(20,8), which allows 12 digits before the point and 8 after.
            // For example, 1.123456789 is stored as 1.12345679. With no NOT NULL given, the column
            // stays nullable.
            query = @"ALTER TABLE dbo.IndAggregateProduction ALTER COLUMN [Amount] [decimal](20, 8)";
            this.ExecuteCommand(query);

            // Gives ingredient amounts the same precision and scale as run amounts.
            query = @"ALTER TABLE dbo.IndAggregateProductionIngredients ALTER COLUMN [Amount] [decimal](20, 8)";
            this.ExecuteCommand(query);

            // Gives loss amounts the same precision and scale. Cost keeps its scale of 0.
            query = @"ALTER TABLE dbo.IndAggregateProductionLossProduct ALTER COLUMN [Amount] [decimal](20, 8)";
            this.ExecuteCommand(query);
        }
    }
}
