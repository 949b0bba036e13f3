/*
 * Applies schema changes by passing SQL text to ExecuteCommand, one statement at a time. Each
 * method's order matters, because later statements refer to objects the earlier ones create.
 */
using System.Data.SqlClient;
using Dorsanex.Core;
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleFactorAghsat()
        {
			string sql =
@"CREATE TABLE [dbo].[SaleFactorAghsat](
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
            ExecuteCommand(sql);

		 	// Gives SaleFactorAghsatId a newid() value whenever an insert leaves it out. The table
		 	// must already exist.
		 	sql =
				@"ALTER TABLE [dbo].[SaleFactorAghsat] ADD  CONSTRAINT [DF_Table_1_SaleFactorAghsatID]  DEFAULT (newid()) FOR [SaleFactorAghsatId]";
            ExecuteCommand(sql);

			// Nullable, so an installment row can be saved without a pre-invoice.
			sql = @"ALTER TABLE dbo.SaleFactorAghsat ADD PreFactorMasterId uniqueidentifier NULL";
			ExecuteCommand(sql);

		}

        private void BranchVisitor()
        {
            // Both dates are stored as strings of up to ten characters. They are nullable, so
            // existing BranchVisitor rows need no values.
            string sql = @"ALTER TABLE [dbo].[BranchVisitor] ADD
    StartDate nvarchar(10) NULL,
    EndDate nvarchar(10) NULL";
			ExecuteCommand(sql);
		 	// Must run after the columns are added, since the view selects BVi.StartDate and
		 	// BVi.EndDate.
		 	sql = @"ALTER VIEW [dbo].[View_BranchVizitor]
AS
SELECT BVi.BranchVisitorId, BVi.GBranchVisitorId, BVi.GBranchId, BVi.GVizitorId, Vis.VizitorCode, Vis.VizitorName, BVi.GCompanyID,
       Vis.GSubDetailID AS GVisitorSubDetailID, dbo.Branches.GSubDetailID AS GBranchSubDetailID, BVi.StartDate, BVi.EndDate
FROM   dbo.Branches INNER JOIN dbo.BranchVisitor AS BVi ON dbo.Branches.GBranchId = BVi.GBranchId INNER JOIN
       dbo.View_AllVisitors AS Vis ON BVi.GVizitorId = Vis.GVisitorID";
            ExecuteCommand(sql);
        }
    }
}
