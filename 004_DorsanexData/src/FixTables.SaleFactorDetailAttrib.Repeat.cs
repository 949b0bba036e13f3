using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleFactorDetailAttrib()
        {
            // All six attribute columns are NOT NULL, so inserts must supply each one, using an
            // empty string where unused. Each value is capped at 50 characters.
            string query = @"CREATE TABLE [dbo].[SaleFactorDetailAttrib](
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

            ExecuteCommand(query);

            // The default is added only after the table exists, so this must follow the CREATE.
            // With it, inserts that omit SaleFactorDetailAttribId get a new GUID instead of
            // failing the NOT NULL key.
            query = "ALTER TABLE [dbo].[SaleFactorDetailAttrib] ADD  CONSTRAINT [DF_SaleFactorDetailAttrib_SaleFactorDetailAttribId]  DEFAULT (newid()) FOR [SaleFactorDetailAttribId]";
            ExecuteCommand(query);

        }
    }
}
