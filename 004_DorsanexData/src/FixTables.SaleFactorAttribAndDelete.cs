/*
 * Builds SQL Server schema objects for sale invoices by passing hand-written T-SQL strings to
 * ExecuteCommand. One method creates two attribute tables, each followed by an ALTER that gives
 * its key column a newid() default; the other creates a stored procedure that removes a sale
 * factor master and the rows tied to it. Each ALTER refers to the table created just before it, so
 * the statements must run in this order.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data {
    public partial class FixTables {
        /// <summary>
        /// Creates SaleFactorAttrib with six fixed title columns and SaleFactorAttribDetail, whose
        /// SaleFactorAttribId column holds the parent key; no foreign key constraint is declared
        /// between them.
        /// </summary>
        private void SaleFactorAttrib() {
            string Command = @"CREATE TABLE [dbo].[SaleFactorAttrib](
	[SaleFactorAttribId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[SaleFactorAttribCode] [nvarchar](10) NOT NULL,
	[SaleFactorAttribName] [nvarchar](50) NOT NULL,
	[AttribeTitle1] [nvarchar](10) NOT NULL,
	[AttribeTitle2] [nvarchar](10) NOT NULL,
	[AttribeTitle3] [nvarchar](10) NOT NULL,
	[AttribeTitle4] [nvarchar](10) NOT NULL,
	[AttribeTitle5] [nvarchar](10) NOT NULL,
	[AttribeTitle6] [nvarchar](10) NOT NULL,
 CONSTRAINT [PK_SaleFactorAttrib] PRIMARY KEY CLUSTERED
(
	[SaleFactorAttribId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Command);

           // With this default, an insert that omits SaleFactorAttribId gets a fresh GUID from
           // newid().
           Command = "ALTER TABLE [dbo].[SaleFactorAttrib] ADD  CONSTRAINT [DF_SaleFactorAttrib_SaleFactorAttribId]  DEFAULT (newid()) FOR [SaleFactorAttribId]";
            ExecuteCommand(Command);

           Command = @"CREATE TABLE [dbo].[SaleFactorAttribDetail](
	[SaleFactorAttribDetailId] [uniqueidentifier] NOT NULL,
	[SaleFactorAttribId] [uniqueidentifier] NOT NULL,
	[SaleFactorAttribTypeCode] [int] NOT NULL,
	[SaleFactorAttribDetailCode] [nvarchar](5) NOT NULL,
	[SaleFactorAttribDetailTitle] [nvarchar](50) NOT NULL,
 CONSTRAINT [PK_SaleFactorAttribDetail] PRIMARY KEY CLUSTERED
(
	[SaleFactorAttribDetailId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(Command);

           // Same default for the detail key, so detail rows can also be inserted without
           // supplying an id.
           Command = "ALTER TABLE [dbo].[SaleFactorAttribDetail] ADD  CONSTRAINT [DF_SaleFactorAttribDetail_SaleFactorAttribDetailId]  DEFAULT (newid()) FOR [SaleFactorAttribDetailId]";
            ExecuteCommand(Command);
        }
        private void SaleFactorDelete() {
            // The procedure first stamps DeletedBy and DeletedDate on the master, then deletes
            // child rows and finally the master row. The tblSanadrad and tblSanad deletes find
            // their rows through SaleFactorMaster.GSanadID, and the SanadKala, tblOrderStockItems
            // and tblOrderStock deletes go through SalefactorOrderStock. They must run before the
            // master row and that link table are deleted, or their subqueries would match nothing.
            string Command = @"CREATE PROCEDURE [dbo].[usp_SaleFactorMaster_DeleteAll]
(
	@GSaleFactorMasterID uniqueidentifier,
	@GuCode uniqueidentifier,
	@DeletedDate nvarchar(10)
)
AS
BEGIN
	 UPDATE SaleFactorMaster SET DeletedBy = @GuCode, DeletedDate = @DeletedDate WHERE GSaleFactorMasterID = @GSaleFactorMasterID
	DELETE FROM [dbo].[SaleFactorLoyal] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorGift] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorGhest] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorElement] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorDetailElement] WHERE GSaleFactorId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorDetailAttrib] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorDetail] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
	DELETE FROM [dbo].tblSanadrad WHERE GSanadID IN (SELECT GSanadID FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GSaleFactorMasterId)
	DELETE FROM [dbo].tblSanad WHERE GSanadID IN (SELECT GSanadID FROM SaleFactorMaster WHERE GSaleFactorMasterID = @GSaleFactorMasterId)
	DELETE FROM [dbo].SanadKala WHERE GOperID IN (SELECT OrderStockId FROM [SalefactorOrderStock] WHERE SaleFactorId = @GSaleFactorMasterId)
	DELETE FROM [dbo].tblOrderStockItems WHERE GOrderStockID IN (SELECT OrderStockId FROM [SalefactorOrderStock] WHERE SaleFactorId = @GSaleFactorMasterId)
	DELETE FROM [dbo].tblOrderStock WHERE GOrderStockID IN (SELECT OrderStockId FROM [SalefactorOrderStock] WHERE SaleFactorId = @GSaleFactorMasterId)
	DELETE FROM [dbo].[SalefactorOrderStock] WHERE SaleFactorId = @GSaleFactorMasterId
	DELETE FROM [dbo].[SaleFactorMaster] WHERE GSaleFactorMasterId = @GSaleFactorMasterId
END";
            // Running this only creates the procedure; nothing is deleted until it is called with
            // a master id.
            ExecuteCommand(Command);
        }
    }
}
