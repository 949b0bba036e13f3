/*
 * Applies one schema upgrade to the sale element period data by sending a fixed series of SQL
 * statements, one per ExecuteCommand call, in a set order. The column is widened first. The view
 * and the existing stored procedures are then altered so their columns and parameters match the
 * new type. Last, a new delete-by-date procedure is created. Every ALTER needs its object to exist
 * already, while the final CREATE needs its procedure to be absent, so the step succeeds only once
 * against a given database.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void SaleElementPeriod()
        {
            // decimal(5, 2) holds at most three digits before the point and two after, so 999.99
            // is the largest value, and 9.5 is kept as 9.50. Every existing row must fit this type
            // or the ALTER raises an error before any later statement runs.
            string sql = "ALTER TABLE dbo.SaleElementPeriod ALTER COLUMN ElementValue decimal(5, 2)";
            ExecuteCommand(sql);

            // The view keeps its join and exposes ElementValue with the element settings. Because
            // the join is inner, periods whose GSaleElementsID has no SaleElement row never appear
            // in it.
            sql = "ALTER VIEW [dbo].[View_SaleElementPeriod]\r\nAS\r\nSELECT SE.SaleElementsID, SE.GSaleElementsID, SE.ElementName, SE.CalcPreority, SE.PrintPreority, SE.LatinElementName, SE.ElementKindCode,\r\n\tSE.CalcKindCode, SE.OperativeCode, SE.RelationKindCode, SE.CanditionKindCode, SE.PriceElemanTAShimKindCode, SE.UseInDocumentCode,\r\n\tSE.PriceKindCode, SE.ShowInHesabDocument, SE.ShowInSaleDocument, SE.ShowElemanInFactor, SE.Active, SE.KhonsaElemanHesabKindCode,\r\n\tSEP.SaleElementPeriodID, SEP.GSaleElementPeriodID, SEP.FromDate, SEP.ToDate, SEP.ElementValue, SEP.GBranchID, SE.DarsadMaliat,\r\n\tSE.GCompanyID, SE.GAccID, SE.GSubDetailID4, SE.GSubDetailID5, SE.GSubDetailID6, SEP.FromPrice, SEP.ToPrice, IsVAT, IsTAX\r\nFROM dbo.SaleElement AS SE INNER JOIN dbo.SaleElementPeriod AS SEP ON SE.GSaleElementsID = SEP.GSaleElementsID";
            ExecuteCommand(sql);

            // ElementValue is declared with the column's new type. The key is made inside the
            // procedure with NEWID and returned as a one-row result, so callers read the new
            // GSaleElementPeriodID from that result instead of supplying it.
            sql = "ALTER PROCEDURE [dbo].[usp_SaleElementPeriodInsert]\r\n(\r\n    @GSaleElementsID uniqueidentifier,\r\n    @GBranchID uniqueidentifier,\r\n    @FromDate nvarchar(10),\r\n    @ToDate nvarchar(10),\r\n    @ElementValue decimal(5, 2),\r\n    @FromPrice decimal(18, 0),\r\n    @ToPrice decimal(18, 0),\r\n    @GCompanyID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDECLARE @GSaleElementPeriodID uniqueidentifier\r\nSET @GSaleElementPeriodID = NEWID()\r\nINSERT INTO [SaleElementPeriod] (\r\n    [GSaleElementPeriodID],\r\n    [GSaleElementsID],\r\n    [GBranchID],\r\n    [FromDate],\r\n    [ToDate],\r\n    [ElementValue],\r\n    [FromPrice],\r\n    [ToPrice],\r\n    [GCompanyID]\r\n) VALUES (\r\n    @GSaleElementPeriodID,\r\n    @GSaleElementsID,\r\n    @GBranchID,\r\n    @FromDate,\r\n    @ToDate,\r\n    @ElementValue,\r\n    @FromPrice,\r\n    @ToPrice,\r\n    @GCompanyID\r\n)\r\nSELECT @GSaleElementPeriodID AS GSaleElementPeriodID";
            ExecuteCommand(sql);

            // Inner joins to Branches and SaleElement mean a period is returned only when both its
            // branch and its element rows exist. With no match the result set is empty rather than
            // an error.
            sql = "ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelect]\r\n(\r\n    @GSaleElementPeriodID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,\r\n    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,\r\n    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice\r\nFROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN\r\n    dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID\r\nWHERE  [GSaleElementPeriodID] = @GSaleElementPeriodID";
            ExecuteCommand(sql);

            // Same column list and joins as the single-row select, without a filter, so every
            // period with a known branch and element comes back.
            sql = "ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelectAll] AS\r\nSET NOCOUNT ON\r\nSELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,\r\n    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,\r\n    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice\r\nFROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN\r\n    dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID";
            ExecuteCommand(sql);

            // Filters on the period's own GSaleElementsID, so an element with no periods yields an
            // empty result.
            sql = "ALTER PROCEDURE [dbo].[usp_SaleElementPeriodSelectByGSaleElementsID]\r\n(\r\n    @GSaleElementsID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nSELECT dbo.SaleElementPeriod.GSaleElementPeriodID, dbo.SaleElementPeriod.GSaleElementsID, dbo.SaleElementPeriod.GBranchID, dbo.SaleElementPeriod.FromDate,\r\n    dbo.SaleElementPeriod.ToDate, dbo.SaleElementPeriod.ElementValue, dbo.SaleElementPeriod.SaleElementPeriodID, dbo.SaleElementPeriod.GCompanyID,\r\n    dbo.Branches.BranchCode, dbo.Branches.BranchName, dbo.SaleElement.ElementName, dbo.SaleElement.ElementKindCode, FromPrice, ToPrice\r\nFROM   dbo.SaleElementPeriod INNER JOIN dbo.Branches ON dbo.SaleElementPeriod.GBranchID = dbo.Branches.GBranchId INNER JOIN\r\n        dbo.SaleElement ON dbo.SaleElementPeriod.GSaleElementsID = dbo.SaleElement.GSaleElementsID\r\nWHERE dbo.SaleElementPeriod.[GSaleElementsID] = @GSaleElementsID";
            ExecuteCommand(sql);

            // Every column except the key and GCompanyID is overwritten, so the company stays as
            // set at insert. ElementValue again takes the widened type.
            sql = "ALTER PROCEDURE [dbo].[usp_SaleElementPeriodUpdate]\r\n(\r\n    @GSaleElementPeriodID uniqueidentifier,\r\n    @GSaleElementsID uniqueidentifier,\r\n    @GBranchID uniqueidentifier,\r\n    @FromDate nvarchar(10),\r\n    @ToDate nvarchar(10),\r\n    @ElementValue decimal(5, 2),\r\n    @FromPrice decimal(18, 0),\r\n    @ToPrice decimal(18, 0)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nUPDATE\r\n    [SaleElementPeriod]\r\nSET\r\n    [GSaleElementsID] = @GSaleElementsID,\r\n    [GBranchID] = @GBranchID,\r\n    [FromDate] = @FromDate,\r\n    [ToDate] = @ToDate,\r\n    [ElementValue] = @ElementValue,\r\n    [FromPrice] = @FromPrice,\r\n    [ToPrice] = @ToPrice\r\nWHERE\r\n    [GSaleElementPeriodID] = @GSaleElementPeriodID";
            ExecuteCommand(sql);

            // Dates are nvarchar(10), so BETWEEN compares text and follows calendar order only
            // when all dates share one fixed-width layout. A period is removed when its start or
            // its end falls inside the range, for any element and branch. A period that starts
            // before the range and ends after it has neither date inside, so it stays.
            sql = "CREATE PROCEDURE [dbo].[usp_SaleElementPeriodDeleteByDate]\r\n(\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10)\r\n)\r\nAS\r\nSET NOCOUNT ON\r\nDELETE FROM [SaleElementPeriod]\r\nWHERE  FromDate BETWEEN @FromDate AND @ToDate\r\n\tOR ToDate BETWEEN @FromDate AND @ToDate";
            ExecuteCommand(sql);
        }
    }
}
