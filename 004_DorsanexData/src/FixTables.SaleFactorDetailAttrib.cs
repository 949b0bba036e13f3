/*
 * Builds the SaleFactorDetailAttrib table with two SQL commands, run in order: the table with its
 * clustered GUID key, then a default for that key.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
 public   partial class FixTables
    {
        void SaleFactorDetailAttrib()
        {
            // Each row stores three GUID ids plus six required attribute texts of up to 50
            // characters.
            string qry = @"CREATE TABLE [dbo].[SaleFactorDetailAttrib](
	[SaleFactorDetailAttribId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GSaleFactorMasterId] [uniqueidentifier] NOT NULL,
	[SaleFactorDetailUniqueId] [uniqueidentifier] NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[SaleFactorDetailAttrib1] [nvarchar](50) NOT NULL,
	[SaleFactorDetailAttrib2] [nvarchar](50) NOT NULL,
	[SaleFactorDetailAttrib3] [nvarchar](50) NOT NULL,
	[SaleFactorDetailAttrib4] [nvarchar](50) NOT NULL,
	[SaleFactorDetailAttrib5] [nvarchar](50) NOT NULL,
	[SaleFactorDetailAttrib6] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SaleFactorDetailAttrib] PRIMARY KEY CLUSTERED
(
	[SaleFactorDetailAttribId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(qry);
            // Must follow the CREATE, since ALTER TABLE needs the table; inserts may then omit
            // SaleFactorDetailAttribId and get newid().
            qry = "ALTER TABLE [dbo].[SaleFactorDetailAttrib] ADD  CONSTRAINT [DF_SaleFactorDetailAttrib_SaleFactorDetailAttribId]  DEFAULT (newid()) FOR [SaleFactorDetailAttribId]";
            ExecuteCommand(qry);
        }
    }
}
