/*
 * Creates two tables for a sales inquiry, each with a primary key, a NEWID() default on its GUID
 * column, and the stored procedures that read and write it. Each method sends its statements one
 * at a time through ExecuteCommand, in a fixed order: the table, then the ALTER TABLE that needs
 * it, then the procedures. Rows link to their inquiry, element, visitor and company through GUID
 * columns. Every CREATE here fails in SQL Server if the object already exists.
 */
using System.Data.SqlClient;
using Dorsanex.Core;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleInQueryElement()
        { 
            // ElementPrice is decimal(18,0), so fractions are rounded away when stored: 1250.6
            // becomes 1251. ElementPercent, as decimal(5,2), holds at most 999.99.
            string sqlText = @"CREATE TABLE [dbo].[SaleInQueryElement](
	[SaleInQueryElementID] [int] IDENTITY(1,1) NOT NULL,
	[SaleElementID] [int] NULL,
	[SaleInQueryMasterID] [int] NULL,
	[ElementPrice] [decimal](18, 0) NULL,
	[GSaleInQueryElementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GCompanyID] [uniqueidentifier] NULL,
	[ElementPercent] [decimal](5, 2) NULL,
	[GSaleInQueryMasterID] [uniqueidentifier] NULL,
	[GSaleElementID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryElement] PRIMARY KEY CLUSTERED
(
	[SaleInQueryElementID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlText);

            sqlText = "ALTER TABLE [dbo].[SaleInQueryElement] ADD  CONSTRAINT [DF_SaleInQueryElement_GSaleInQueryElementID]  DEFAULT (newid()) FOR [GSaleInQueryElementID]";
            ExecuteCommand(sqlText);

            // CREATE PROCEDURE must open its own batch in SQL Server, so each procedure is sent as
            // a separate command.
            sqlText = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementDelete] (
	@GSaleInQueryElementID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryElement]
WHERE
	[GSaleInQueryElementID] = @GSaleInQueryElementID";
            ExecuteCommand(sqlText);

            // Removes every price line of one inquiry at once, matched on the inquiry's GUID.
            sqlText = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementDeleteBySaleInQueryMasterID] (
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryElement]
WHERE
	[GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(sqlText);

            // The key is made here with NEWID() rather than left to the column default, so the
            // final SELECT can return it to the caller as a one-row result.
            sqlText = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementInsert] (
	@GSaleInQueryMasterID uniqueidentifier,
	@GSaleElementID uniqueidentifier,
	@ElementPrice decimal(18, 0),
	@ElementPercent decimal(5,2),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryElementID uniqueidentifier
SET @GSaleInQueryElementID = NEWID()
INSERT INTO [SaleInQueryElement] (
	[GSaleInQueryElementID],
	[GSaleInQueryMasterID],
	[GSaleElementID],
	[ElementPrice],
	[ElementPercent],
	GCompanyID
) VALUES (
	@GSaleInQueryElementID,
	@GSaleInQueryMasterID,
	@GSaleElementID,
	@ElementPrice,
	@ElementPercent,
	@GCompanyID
)
SELECT @GSaleInQueryElementID AS GSaleInQueryElementID";
            ExecuteCommand(sqlText);

            // SELECT * returns columns in table order, so any reader that takes them by position
            // depends on the CREATE TABLE layout above.
            sqlText = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementSelectBySaleInQueryMasterID] (
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT
*
FROM
	[SaleInQueryElement]
WHERE
	[GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(sqlText);
        
        }

        private void SaleInQueryToVisitor()
        {
            // Porsant is NOT NULL and has no default, so an insert that passes NULL for @Porsant
            // fails.
            string sqlText = @"CREATE TABLE [dbo].[SaleInQueryToVisitor](
	[SaleInQueryToVisitorId] [int] IDENTITY(1,1) NOT NULL,
	[GSaleInQueryToVisitorId] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[GVisitorID] [uniqueidentifier] NULL,
	[GSaleInQueryId] [uniqueidentifier] NULL,
	[Porsant] [decimal](18, 2) NOT NULL,
	[IsTafzil5] [bit] NULL,
	[GCompanyID] [uniqueidentifier] NULL,
 CONSTRAINT [PK_SaleInQueryToVisitor] PRIMARY KEY CLUSTERED
(
	[SaleInQueryToVisitorId] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            ExecuteCommand(sqlText);


            sqlText = "ALTER TABLE [dbo].[SaleInQueryToVisitor] ADD  CONSTRAINT [DF__SaleReque__GSale__12B5B331]  DEFAULT (newid()) FOR [GSaleInQueryToVisitorId]";
            ExecuteCommand(sqlText);


            // The procedure is first created with a parameterless body and then altered below. The
            // ALTER only succeeds after this CREATE has run, so the two must stay in this order.
            sqlText = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryToVisitorInsert]
AS
SET NOCOUNT ON
SELECT * FROM [SaleInQueryToVisitor]";
            ExecuteCommand(sqlText);

            // Returns the generated key under the column name GSaleInQueryToVisitorId.
            sqlText = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryToVisitorInsert]
(
	@GVisitorID uniqueidentifier,
	@GSaleInQueryId uniqueidentifier,
	@IsTafzil5 bit,
	@Porsant decimal(18, 2),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryToVisitorID uniqueidentifier
SET @GSaleInQueryToVisitorID = NEWID()
INSERT INTO [SaleInQueryToVisitor] (
	[GSaleInQueryToVisitorID],
	[GVisitorID],
	[GSaleInQueryId],
	[IsTafzil5],
	[Porsant],
	GCompanyID
) VALUES (
	@GSaleInQueryToVisitorID,
	@GVisitorID,
	@GSaleInQueryId,
	@IsTafzil5,
	@Porsant,
	@GCompanyID
)
SELECT @GSaleInQueryToVisitorID AS GSaleInQueryToVisitorId";
            ExecuteCommand(sqlText);
        }
    }

}
