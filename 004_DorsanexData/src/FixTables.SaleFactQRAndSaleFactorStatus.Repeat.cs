/*
 * Two upgrade steps of the partial FixTables class, each sending literal T-SQL through
 * ExecuteCommand. SaleFactQR creates the QR-code table and then attaches a default to its key, so
 * its two commands must run in that order. SaleFactorStatus adds one status row with code 9.
 */
using System.Data.SqlClient;
using Dorsanex.Core.Classes;
using Dorsanex.Core;
using Dorsanex.Core.Enums;
using System.Data.Linq;
using Dorsanex.CommonLibrary;
using Dorsanex.Core.Interfaces;
using DORSANEX.CommonLibrary;
using Dorsanex.Core.ViewModel;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleFactQR()
        {
            // All fifteen columns are NOT NULL, and QRCodeId is the clustered primary key, marked
            // ROWGUIDCOL.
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

            // With the newid() default, inserts may leave out QRCodeId only; this constraint needs
            // the table created above to exist.
            sql = "ALTER TABLE [dbo].[SaleFactQR] ADD CONSTRAINT [DF_SaleFactQR_QRCodeId]  DEFAULT (newid()) FOR [QRCodeId]";
            ExecuteCommand(sql);
        }

        private void SaleFactorStatus()
        {
            // The N prefix sends the status name as Unicode text, which the nvarchar data needs.
            string sql = "INSERT INTO [dbo].[SaleFactorStatus] ([SaleFactorStatusCode],[SaleFactorStatusName]) VALUES (9, N'یادداشت')";
            ExecuteCommand(sql);
        }
    }
}
