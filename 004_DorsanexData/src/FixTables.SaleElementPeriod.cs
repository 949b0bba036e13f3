/*
 * Brings the SaleElementPeriod table, its view and its stored procedures in line with a
 * two-decimal ElementValue, and adds a date-range delete procedure. Each statement is a T-SQL
 * string passed in turn to ExecuteCommand. The column change runs first, so the view and the
 * procedures that follow are redefined against the new column type.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleElementPeriod()
        {
            // decimal(5, 2) allows at most three digits before the point and two after it, so the
            // largest value is 999.99. SQL Server rounds extra decimals when converting, so 12.345
            // is stored as 12.35.
            string command = "ALTER TABLE dbo.SaleElementPeriod ALTER COLUMN ElementValue decimal(5, 2)";
            ExecuteCommand(command);

            // The INNER JOIN on GSaleElementsID yields one row per period, carrying its sale
            // element's fields. Elements with no period rows do not appear in the view.
            command = @"ALTER VIEW [dbo].[View_SaleElementPeriod]
AS
SELECT SE.SaleElementsID, SE.GSaleElementsID, SE.ElementName, SE.CalcPreority, SE.PrintPreority, SE.LatinElementName, SE.ElementKindCode,
	SE.CalcKindCode, SE.OperativeCode, SE.RelationKindCode, SE.CanditionKindCode, SE.PriceElemanTAShimKindCode, SE.UseInDocumentCode,
	SE.PriceKindCode, SE.ShowInHesabDocument, SE.ShowInSaleDocument, SE.ShowElemanInFactor, SE.Active, SE.KhonsaElemanHesabKindCode,
	SEP.SaleElementPeriodID, SEP.GSaleElementPeriodID, SEP.FromDate, SEP.ToDate, SEP.ElementValue, SEP.GBranchID, SE.DarsadMaliat,
	SE.GCompanyID, SE.GAccID, SE.GSubDetailID4, SE.GSubDetailID5, SE.GSubDetailID6, SEP.FromPrice, SEP.ToPrice, IsVAT, IsTAX
FROM dbo.SaleElement AS SE INNER JOIN dbo.SaleElementPeriod AS SEP ON SE.GSaleElementsID = SEP.GSaleElementsID";
            ExecuteCommand(command);

            // The new key comes from NEWID() on the server. It is returned through the final
            // SELECT, so callers read GSaleElementPeriodID from the result set rather than from a
            // row count, which SET NOCOUNT ON suppresses.
            command = @"ALTER PROCEDURE [dbo].[usp_SaleElementPeriodInsert]
(
    @GSaleElementsID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @ElementValue decimal(5, 2),
    @FromPrice decimal(18, 0),
    @ToPrice decimal(18, 0),
    @GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @GSaleElementPeriodID uniqueidentifier
SET @GSaleElementPeriodID = NEWID()
INSERT INTO [SaleElementPeriod] (
    [GSaleElementPeriodID],
    [GSaleElementsID],
    [GBranchID],
    [FromDate],
    [ToDate],
    [ElementValue],
    [FromPrice],
    [ToPrice],
    [GCompanyID]
) VALUES (
    @GSaleElementPeriodID,
    @GSaleElementsID,
    @GBranchID,
    @FromDate,
    @ToDate,
    @ElementValue,
    @FromPrice,
    @ToPrice,
    @GCompanyID
)
SELECT @GSaleElementPeriodID AS GSaleElementPeriodID";
            ExecuteCommand(command);

            // Both joins are INNER, so a period whose GBranchID or GSaleElementsID has no matching
            // Branches or SaleElement row returns nothing, even though the period row itself
            // exists.
            command = @"ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelect]
(
    @GSaleElementPeriodID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,
    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice
FROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID
WHERE  [GSaleElementPeriodID] = @GSaleElementPeriodID";
            ExecuteCommand(command);

            // This uses the same column list and inner joins as the single-row select, but has no
            // WHERE clause.
            command = @"ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelectAll] AS
SET NOCOUNT ON
SELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,
    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice
FROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN
    dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID";
            ExecuteCommand(command);

            // The filter names the SaleElementPeriod column explicitly because both joined tables
            // carry a GSaleElementsID column.
            command = @"ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelectByGSaleElementsID]
(
    @GSaleElementsID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,
    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,
    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice
FROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN
        dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID
WHERE dbo.SaleElementPeriod.[GSaleElementsID] = @GSaleElementsID";
            ExecuteCommand(command);

            // GCompanyID and the row key are not in the SET list, so an update keeps the company
            // assigned at insert.
            command = @"ALTER PROCEDURE [dbo].[usp_SaleElementPeriodUpdate]
(
    @GSaleElementPeriodID uniqueidentifier,
    @GSaleElementsID uniqueidentifier,
    @GBranchID uniqueidentifier,
    @FromDate nvarchar(10),
    @ToDate nvarchar(10),
    @ElementValue decimal(5, 2),
    @FromPrice decimal(18, 0),
    @ToPrice decimal(18, 0)
)
AS
SET NOCOUNT ON
UPDATE
    [SaleElementPeriod]
SET
    [GSaleElementsID] = @GSaleElementsID,
    [GBranchID] = @GBranchID,
    [FromDate] = @FromDate,
    [ToDate] = @ToDate,
    [ElementValue] = @ElementValue,
    [FromPrice] = @FromPrice,
    [ToPrice] = @ToPrice
WHERE
    [GSaleElementPeriodID] = @GSaleElementPeriodID";
            ExecuteCommand(command);

            // Unlike the ALTER statements above, this CREATE needs the procedure to be absent from
            // the database. BETWEEN on nvarchar(10) compares strings, so it follows date order
            // only when every date uses the same fixed-width, zero-padded format. A row is deleted
            // when its start or end falls inside the range. A period that starts before @FromDate
            // and ends after @ToDate matches neither test and is kept.
            command = @"CREATE PROCEDURE [dbo].[usp_SaleElementPeriodDeleteByDate]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SET NOCOUNT ON
DELETE FROM [SaleElementPeriod]
WHERE  FromDate BETWEEN @FromDate AND @ToDate
	OR ToDate BETWEEN @FromDate AND @ToDate";
            ExecuteCommand(command);
        }
    }
}
