/*
 * Applies two schema changes by sending raw T-SQL through ExecuteCommand, one statement per call.
 * SaleFactorAghsat creates a table and then gives its key column a newid() default. BranchVisitor
 * adds two nullable columns and then redefines a view to expose them. In each method the second
 * statement depends on the first.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleFactorAghsat()
        {
            var q = @"CREATE TABLE [dbo].[SaleFactorAghsat](
	[SaleFactorAghsatId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleFactorMasterId] [uniqueidentifier] NOT NULL,
	[FactorPrice] [decimal](18, 0) NOT NULL,
	[RaasPrice] [decimal](18, 0) NOT NULL,
	[SaveToCRM] [bit] NOT NULL,
	[CrmDate] [nvarchar](10) NULL,
	[UserId] [nvarchar](50) NULL,
	[CRMActivityKindId] [int] NOT NULL,
	[NaghdPrice] [decimal](18, 0) NOT NULL,
	[TedadGhest] [decimal](18, 0) NOT NULL,
	[GhestPercent] [decimal](18, 2) NOT NULL,
 CONSTRAINT [PK_SaleFactorAghsat] PRIMARY KEY CLUSTERED
(
	[SaleFactorAghsatId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(q);

            // Needs the table created above, and lets inserts omit SaleFactorAghsatId and still
            // get a generated key.
            q = @"ALTER TABLE [dbo].[SaleFactorAghsat] ADD  CONSTRAINT [DF_Table_1_SaleFactorAghsatID]  DEFAULT (newid()) FOR [SaleFactorAghsatId]";
            ExecuteCommand(q);
        }
        private void BranchVisitor()
        {
            var q = @"ALTER TABLE [dbo].[BranchVisitor] ADD
    StartDate nvarchar(10) NULL,
    EndDate nvarchar(10) NULL";
            ExecuteCommand(q);


            // Selects BVi.StartDate and BVi.EndDate, so it only succeeds after the ALTER TABLE
            // above has added those columns.
            q = @"ALTER VIEW [dbo].[View_BranchVizitor]
AS
SELECT BVi.BranchVisitorId, BVi.GBranchVisitorId, BVi.GBranchId, BVi.GVizitorId, Vis.VizitorCode, Vis.VizitorName, BVi.GCompanyID,
       Vis.GSubDetailID AS GVisitorSubDetailID, dbo.Branches.GSubDetailID AS GBranchSubDetailID, BVi.StartDate, BVi.EndDate
FROM   dbo.Branches INNER JOIN dbo.BranchVisitor AS BVi ON dbo.Branches.GBranchId = BVi.GBranchId INNER JOIN
       dbo.View_AllVisitors AS Vis ON BVi.GVizitorId = Vis.GVisitorID";
            ExecuteCommand(q);
        }
    }
}
