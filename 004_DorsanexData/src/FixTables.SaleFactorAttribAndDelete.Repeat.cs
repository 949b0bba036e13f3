/*
 * Extends the schema-upgrade class with two steps that send literal T-SQL through ExecuteCommand,
 * one statement per call. SaleFactorAttrib creates an attribute header table and its detail table,
 * each followed by a default that fills its GUID key with newid(). SaleFactorDelete installs a
 * stored procedure that stamps an invoice as deleted and then removes it with its linked rows.
 * Each step relies on its statements running in the order shown.
 */
#region

using System.Data.SqlClient;
using DORSANEX.Common;
using DORSANEX.Core;
using DORSANEX.Core.DataAccessLayer;
using DORSANEX.Core.General;

#endregion

namespace Dorsanex.Data
{
    /// <summary>
    ///     بروزرسانی جداول
    /// </summary>
    public partial class FixTables
    {
        /// <summary>
        /// Each ALTER needs the table created by the command just before it, so the four commands
        /// must keep this order.
        /// </summary>
        private void SaleFactorAttrib()
        {
            // The name allows 50 characters and each of the six titles allows 10. All eight text
            // columns are NOT NULL, so inserts must supply every one of them.
            var sql =
                "CREATE TABLE [dbo].[SaleFactorAttrib](\r\n\t[SaleFactorAttribId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[SaleFactorAttribCode] " +
                "[nvarchar](10) NOT NULL,\r\n\t[SaleFactorAttribName] [nvarchar](50) NOT NULL,\r\n\t[AttribeTitle1] [nvarchar](10) NOT NULL,\r\n\t[AttribeTitle2] " +
                "[nvarchar](10) NOT NULL,\r\n\t[AttribeTitle3] [nvarchar](10) NOT NULL,\r\n\t[AttribeTitle4] [nvarchar](10) NOT NULL,\r\n\t[AttribeTitle5] " +
                "[nvarchar](10) NOT NULL,\r\n\t[AttribeTitle6] [nvarchar](10) NOT NULL,\r\n CONSTRAINT [PK_SaleFactorAttrib] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n\t[SaleFactorAttribId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS " +
                "= ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            sql =
                "ALTER TABLE [dbo].[SaleFactorAttrib] ADD  CONSTRAINT [DF_SaleFactorAttrib_SaleFactorAttribId]  DEFAULT (newid()) FOR [SaleFactorAttribId]";
            ExecuteCommand(sql);

            // Detail rows refer to a header through SaleFactorAttribId, but no foreign key is
            // declared, so the database does not stop a detail row from naming a missing header.
            sql =
                "CREATE TABLE [dbo].[SaleFactorAttribDetail](\r\n\t[SaleFactorAttribDetailId] [uniqueidentifier] NOT NULL,\r\n\t[SaleFactorAttribId] " +
                "[uniqueidentifier] NOT NULL,\r\n\t[SaleFactorAttribTypeCode] [int] NOT NULL,\r\n\t[SaleFactorAttribDetailCode] [nvarchar](5) NOT NULL,\r\n\t" +
                "[SaleFactorAttribDetailTitle] [nvarchar](50) NOT NULL,\r\n CONSTRAINT [PK_SaleFactorAttribDetail] PRIMARY KEY CLUSTERED\r\n" +
                "(\r\n\t[SaleFactorAttribDetailId] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS " +
                "= ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sql);

            // With this default in place, inserts may omit the key and the server generates a new
            // GUID.
            sql =
                "ALTER TABLE [dbo].[SaleFactorAttribDetail] ADD  CONSTRAINT [DF_SaleFactorAttribDetail_SaleFactorAttribDetailId]  DEFAULT (newid()) FOR " +
                "[SaleFactorAttribDetailId]";
            ExecuteCommand(sql);
        }

        /// <summary>
        /// Adds usp_SaleFactorMaster_DeleteAll. It takes the invoice id, the id written to
        /// DeletedBy, and a date kept as text of at most 10 characters.
        /// </summary>
        private void SaleFactorDelete()
        {
            // Rows in SaleFactorLoyal, Gift, Ghest, Element, DetailElement, DetailAttrib and
            // Detail are removed before the master row. tblSanadrad and tblSanad are found through
            // the master's GSanadID. SanadKala, tblOrderStockItems and tblOrderStock are found
            // through SalefactorOrderStock. Those lookups must run before the master and
            // SalefactorOrderStock rows are deleted, or they would match nothing and leave rows
            // behind. SaleFactorDetailElement alone is matched on its GSaleFactorId column.
            var sql = "CREATE PROCEDURE [dbo].[usp_SaleFactorMaster_DeleteAll]\r\n(\r\n\t@GSaleFactorMasterID uniqueidentifier,\r\n\t@GuCode uniqueidentifier,\r\n\t" +
                      "@DeletedDate nvarchar(10)\r\n)\r\nAS\r\nBEGIN\r\n\t UPDATE SaleFactorMaster SET DeletedBy = @GuCode, DeletedDate = @DeletedDate WHERE " +
                      "GSaleFactorMasterID = @GSaleFactorMasterID\r\n\tDELETE FROM [dbo].[SaleFactorLoyal] WHERE GSaleFactorMasterId = @GSaleFactorMasterId\r\n\t" +
                      "DELETE FROM [dbo].[SaleFactorGift] WHERE GSaleFactorMasterId = @GSaleFactorMasterId\r\n\tDELETE FROM [dbo].[SaleFactorGhest] WHERE " +
                      "GSaleFactorMasterId = @GSaleFactorMasterId\r\n\tDELETE FROM [dbo].[SaleFactorElement] WHERE GSaleFactorMasterId = @GSaleFactorMasterId\r\n\t" +
                      "DELETE FROM [dbo].[SaleFactorDetailElement] WHERE GSaleFactorId = @GSaleFactorMasterId\r\n\tDELETE FROM [dbo].[SaleFactorDetailAttrib] WHERE " +
                      "GSaleFactorMasterId = @GSaleFactorMasterId\r\n\tDELETE FROM [dbo].[SaleFactorDetail] WHERE GSaleFactorMasterId = @GSaleFactorMasterId\r\n\t" +
                      "DELETE FROM [dbo].tblSanadrad WHERE GSanadID IN (SELECT GSanadID FROM SaleFactorMaster WHERE GSaleFactorMasterID = " +
                      "@GSaleFactorMasterId)\r\n\tDELETE FROM [dbo].tblSanad WHERE GSanadID IN (SELECT GSanadID FROM SaleFactorMaster WHERE GSaleFactorMasterID " +
                      "= @GSaleFactorMasterId)\r\n\tDELETE FROM [dbo].SanadKala WHERE GOperID IN (SELECT OrderStockId FROM [SalefactorOrderStock] WHERE SaleFactorId " +
                      "= @GSaleFactorMasterId)\r\n\tDELETE FROM [dbo].tblOrderStockItems WHERE GOrderStockID IN (SELECT OrderStockId FROM [SalefactorOrderStock] " +
                      "WHERE SaleFactorId = @GSaleFactorMasterId)\r\n\tDELETE FROM [dbo].tblOrderStock WHERE GOrderStockID IN (SELECT OrderStockId FROM " +
                      "[SalefactorOrderStock] WHERE SaleFactorId = @GSaleFactorMasterId)\r\n\tDELETE FROM [dbo].[SalefactorOrderStock] WHERE SaleFactorId " +
                      "= @GSaleFactorMasterId\r\n\tDELETE FROM [dbo].[SaleFactorMaster] WHERE GSaleFactorMasterId = @GSaleFactorMasterId\r\nEND";
            ExecuteCommand(sql);
        }
    }
}
