/*
 * Builds schema for sales invoices through two private steps of a partial class, each sending raw
 * SQL to ExecuteCommand. SaleFactQR creates a table keyed by a GUID, then adds a newid() default
 * to that key. SaleFactorStatus adds one status row with code 9.
 */
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region تربیب

        private void SaleFactQR()
        {
            // All columns are NOT NULL, so every insert must supply each text field.
            string sql = @"CREATE TABLE [dbo].[SaleFactQR]
(
	[QRCodeId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GSaleFactorMasterId] [uniqueidentifier] NOT NULL,
	[SaleFactorNo] [nvarchar](50) NOT NULL,
	[SaleFactorDate] [nvarchar](10) NOT NULL,
	[CustomerNo] [nvarchar](50) NOT NULL,
	[CustomerName] [nvarchar](100) NOT NULL,
	[GKalaId] [uniqueidentifier] NOT NULL,
	[GroupCode] [nvarchar](50) NOT NULL,
	[GroupName] [nvarchar](100) NOT NULL,
	[KalaNo] [nvarchar](50) NOT NULL,
	[KalaName] [nvarchar](100) NOT NULL,
	[Vahed] [nvarchar](50) NOT NULL,
	[QrCode1] [nvarchar](100) NOT NULL,
	[QrCode2] [nvarchar](100) NOT NULL,
	[QrCode3] [nvarchar](100) NOT NULL,
 CONSTRAINT [PK_SaleFactQR] PRIMARY KEY CLUSTERED
(
	[QRCodeId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";

            ExecuteCommand(sql);

            // The ALTER names the new table, so it has to run after the CREATE.
            sql = @"ALTER TABLE [dbo].[SaleFactQR] ADD CONSTRAINT [DF_SaleFactQR_QRCodeId]  DEFAULT (newid()) FOR [QRCodeId]";

            ExecuteCommand(sql);
        }

        private void SaleFactorStatus()
        {
            // Nothing checks for an existing row, so a second run tries to insert code 9 again.
            string sql = @"INSERT INTO [dbo].[SaleFactorStatus] ([SaleFactorStatusCode],[SaleFactorStatusName]) VALUES (9, N'یادداشت')";

            ExecuteCommand(sql);
        }


        #endregion تربیب

    }
}
