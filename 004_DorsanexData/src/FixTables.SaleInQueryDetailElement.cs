/*
 * Creates the per-line element table and the procedures that add, read, change and remove element
 * rows by their GUID keys. Each element row holds a CalcKindCode, a percent and a price for one
 * inquiry line. The view of inquiry lines sums ElementPrice by the linked SaleElement's
 * CalcKindCode to get a line's other cost and discount. The table is created first, then its
 * default, then the procedures that use its columns.
 */
namespace Dorsanex.Data
{
    using System.Data.SqlClient;


    public partial class FixTables
    {
        private void SaleInQueryDetailElement()
        {
            // Rows carry both int and GUID references to the line, inquiry and element, but the
            // procedures here only read and write the GUID ones. ElementPercent is decimal(5, 2),
            // so it holds values up to 999.99. ElementPrice holds whole numbers. No unique
            // constraint stops the same element from being added twice to a line, and the view
            // would then count it twice.
            string Qry = "CREATE TABLE [dbo].[SaleInQueryDetailElement](\r\n	[SaleInQueryDetailElementID] [int] IDENTITY(1,1) NOT NULL,\r\n	[SaleInQueryDetailID] [int] NULL,\r\n	[SaleInQueryID] [int] NULL,\r\n	[ElementID] [int] NULL,\r\n	[CalcKindCode] [tinyint] NOT NULL,\r\n	[ElementPercent] [decimal](5, 2) NOT NULL,\r\n	[ElementPrice] [decimal](18, 0) NOT NULL,\r\n	[GSaleInQueryDetailID] [uniqueidentifier] NULL,\r\n	[GSaleInQueryID] [uniqueidentifier] NULL,\r\n	[GElementID] [uniqueidentifier] NULL,\r\n	[GSaleInQueryDetailElementID] [uniqueidentifier] ROWGUIDCOL  NULL,\r\n	[GCompanyID] [uniqueidentifier] NULL,\r\n CONSTRAINT [PK_SaleInQueryDetailElement] PRIMARY KEY CLUSTERED \r\n(\r\n	[SaleInQueryDetailElementID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            this.ExecuteCommand(Qry);

            // This default gives rows inserted without the GUID column a key, since the column
            // itself is nullable.
            Qry = "ALTER TABLE [dbo].[SaleInQueryDetailElement] ADD  CONSTRAINT [DF_SaleInQueryDetailElement_GSaleInQueryDetailElementID]  DEFAULT (newid()) FOR [GSaleInQueryDetailElementID]";
            this.ExecuteCommand(Qry);

            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementDelete] (
	@GSaleInQueryDetailElementID uniqueidentifier
)
AS
SET NOCOUNT ON
DELETE FROM
	[SaleInQueryDetailElement]
WHERE
	[GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            this.ExecuteCommand(Qry);

            // The key is generated here and returned by the final SELECT, so the caller learns the
            // new row's GUID.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementInsert] (
	@GSaleInQueryDetailID uniqueidentifier,
	@GSaleInQueryID uniqueidentifier,
	@GElementID uniqueidentifier,
	@CalcKindCode tinyint,
	@ElementPercent decimal(5, 2),
	@ElementPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleInQueryDetailElementID uniqueidentifier
SET @GSaleInQueryDetailElementID = NEWID()
INSERT INTO [SaleInQueryDetailElement] (
	[GSaleInQueryDetailElementID],
	[GSaleInQueryDetailID],
	[GSaleInQueryID],
	[GElementID],
	[CalcKindCode],
	[ElementPercent],
	[ElementPrice],
	GCompanyID
) VALUES (
	@GSaleInQueryDetailElementID,
	@GSaleInQueryDetailID,
	@GSaleInQueryID,
	@GElementID,
	@CalcKindCode,
	@ElementPercent,
	@ElementPrice,
	@GCompanyID
)
SELECT @GSaleInQueryDetailElementID AS GSaleInQueryDetailElementID";
            this.ExecuteCommand(Qry);

            // This is an inner join with SaleElement, so a row whose GElementID has no SaleElement
            // match is not returned, even though it exists.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementSelect] (
	@GSaleInQueryDetailElementID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleInQueryDetailElement.SaleInQueryDetailElementID, dbo.SaleInQueryDetailElement.GSaleInQueryDetailID, dbo.SaleInQueryDetailElement.GSaleInQueryID,
       dbo.SaleInQueryDetailElement.GElementID, dbo.SaleInQueryDetailElement.CalcKindCode, dbo.SaleInQueryDetailElement.ElementPercent,
       dbo.SaleInQueryDetailElement.ElementPrice, dbo.SaleElement.ElementName, dbo.SaleInQueryDetailElement.GSaleInQueryDetailElementID
FROM   dbo.SaleInQueryDetailElement INNER JOIN dbo.SaleElement ON dbo.SaleInQueryDetailElement.GElementID = dbo.SaleElement.GSaleElementsID
WHERE [GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            this.ExecuteCommand(Qry);

            // This filters on the element row's own CalcKindCode. The inquiry view groups by
            // SaleElement.CalcKindCode instead, so the two differ if the codes disagree.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementSelectAll]
(
	@GSaleInQueryDetailID uniqueidentifier,
	@CalcKindCode tinyint
)
AS
SET NOCOUNT ON
SELECT dbo.SaleInQueryDetailElement.SaleInQueryDetailElementID, dbo.SaleInQueryDetailElement.GSaleInQueryDetailID, dbo.SaleInQueryDetailElement.GSaleInQueryID,
       dbo.SaleInQueryDetailElement.GElementID, dbo.SaleInQueryDetailElement.CalcKindCode, dbo.SaleInQueryDetailElement.ElementPercent,
       dbo.SaleInQueryDetailElement.ElementPrice, dbo.SaleElement.ElementName, dbo.SaleInQueryDetailElement.GSaleInQueryDetailElementID
FROM   dbo.SaleInQueryDetailElement INNER JOIN dbo.SaleElement ON dbo.SaleInQueryDetailElement.GElementID = dbo.SaleElement.GSaleElementsID
WHERE  (dbo.SaleInQueryDetailElement.CalcKindCode = @CalcKindCode) AND (dbo.SaleInQueryDetailElement.GSaleInQueryDetailID = @GSaleInQueryDetailID)";
            this.ExecuteCommand(Qry);

            // Every listed column is overwritten from the parameters. GCompanyID is not among
            // them, so it keeps the value from insert.
            Qry =
@"CREATE PROCEDURE [dbo].[usp_SaleInQueryDetailElementUpdate] (
	@GSaleInQueryDetailElementID uniqueidentifier,
	@GSaleInQueryDetailID uniqueidentifier,
	@GSaleInQueryID uniqueidentifier,
	@GElementID uniqueidentifier,
	@CalcKindCode tinyint,
	@ElementPercent decimal(5, 2),
	@ElementPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
	[SaleInQueryDetailElement]
SET
	[GSaleInQueryDetailID] = @GSaleInQueryDetailID,
	[GSaleInQueryID] = @GSaleInQueryID,
	[GElementID] = @GElementID,
	[CalcKindCode] = @CalcKindCode,
	[ElementPercent] = @ElementPercent,
	[ElementPrice] = @ElementPrice
WHERE
	[GSaleInQueryDetailElementID] = @GSaleInQueryDetailElementID";
            this.ExecuteCommand(Qry);
        }
    }
}
