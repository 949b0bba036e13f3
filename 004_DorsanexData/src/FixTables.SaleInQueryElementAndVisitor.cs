/*
 * Creates two SQL Server tables, SaleInQueryElement and SaleInQueryToVisitor, along with their
 * default constraints and stored procedures, by passing each T-SQL statement in turn to
 * ExecuteCommand. Each method reuses one sql variable and runs the CREATE TABLE first, then the
 * ALTER TABLE that adds a newid() default to the rowguid column, then the procedures. The order
 * matters because the constraints and procedures refer to the table, so it must exist before they
 * are created.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleInQueryElement()
        {
            var sql = @"CREATE TABLE [dbo].[SaleInQueryElement](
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
            ExecuteCommand(sql);
            // The guid column is NOT NULL, so this default lets inserts that omit it still succeed
            // with a fresh value.
            sql = @"ALTER TABLE [dbo].[SaleInQueryElement] ADD  CONSTRAINT [DF_SaleInQueryElement_GSaleInQueryElementID]  DEFAULT (newid()) FOR [GSaleInQueryElementID]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementDelete] (
	@GSaleInQueryElementID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryElement]
WHERE
	[GSaleInQueryElementID] = @GSaleInQueryElementID";
            ExecuteCommand(sql);

            // Removes all elements of one master in a single call; a master guid with no rows
            // deletes nothing and raises no error.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementDeleteBySaleInQueryMasterID] (
	@GSaleInQueryMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryElement]
WHERE
	[GSaleInQueryMasterID] = @GSaleInQueryMasterID";
            ExecuteCommand(sql);

            // The procedure makes the guid itself with NEWID() instead of relying on the column
            // default, so it can return the key as a one-row result. SET NOCOUNT ON keeps
            // row-count messages from coming before that result.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementInsert] (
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
            ExecuteCommand(sql);

            // Returns every column for all rows of the given master guid, or an empty result when
            // none match.
            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryElementSelectBySaleInQueryMasterID] (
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
            ExecuteCommand(sql);

        }
        /// <summary>
        /// Follows the same pattern for the visitor table. Porsant is NOT NULL there, so every
        /// insert must supply it.
        /// </summary>
        private void SaleInQueryToVisitor()
        {
            var sql = @"CREATE TABLE [dbo].[SaleInQueryToVisitor](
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
            ExecuteCommand(sql);
            sql = @"ALTER TABLE [dbo].[SaleInQueryToVisitor] ADD  CONSTRAINT [DF__SaleReque__GSale__12B5B331]  DEFAULT (newid()) FOR [GSaleInQueryToVisitorId]";
            ExecuteCommand(sql);

            sql = @"CREATE PROCEDURE [dbo].[usp_SaleInQueryToVisitorInsert]
AS
SET NOCOUNT ON
SELECT * FROM [SaleInQueryToVisitor]";
            ExecuteCommand(sql);

            // Final insert body, which returns the new guid under the column name
            // GSaleInQueryToVisitorId.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleInQueryToVisitorInsert]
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
            ExecuteCommand(sql);
        }

    }
}
