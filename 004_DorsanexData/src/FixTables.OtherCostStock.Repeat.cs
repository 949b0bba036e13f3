/*
 * Upgrades dbo.OtherCostStock and the stored procedures built on it in one ordered pass. New
 * nullable columns are added first, existing rows get a zero VAT price, and only then are the
 * insert procedure and the two report procedures altered to read and write those columns. Each
 * statement is a plain SQL string passed to ExecuteCommand in sequence, so the procedures that
 * name the new columns run after the ALTER TABLE statements that create them.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Each column addition assumes the column is not yet on dbo.OtherCostStock, and each ALTER
        /// PROCEDURE assumes the procedure already exists.
        /// </summary>
        private void OtherCostStock()
        {
            // The currency columns stay nullable, so rows saved before this step keep NULL; the
            // insert procedure below defaults both amounts to 0 when callers omit them.
            string sql = @"ALTER TABLE dbo.OtherCostStock ADD
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyPrice decimal(18, 2) NULL,
	CurrencyRate decimal(18, 2) NULL";
            ExecuteCommand(sql);

            // VATPrice has scale 0 like Price, unlike the two-decimal currency columns, so
            // fractional VAT amounts are rounded on storage.
            sql = @"ALTER TABLE dbo.OtherCostStock ADD VATPrice decimal(18, 0) NULL";
            ExecuteCommand(sql);

            // The backfill makes older rows read 0 instead of NULL, which matches the insert
            // procedure's default of 0 for new rows.
            sql = @"UPDATE dbo.OtherCostStock SET VATPrice = 0 WHERE VATPrice IS NULL";
            ExecuteCommand(sql);

            sql = @"ALTER TABLE dbo.OtherCostStock ADD
	GAttachFileId uniqueidentifier NULL,
	TaxId nvarchar(50) NULL";
            ExecuteCommand(sql);

            // SupplierPayment is not backfilled, so older rows keep NULL, while rows inserted
            // through the procedure get 0 unless the caller passes a value.
            sql = @"ALTER TABLE dbo.OtherCostStock ADD SupplierPayment bit NULL";
            ExecuteCommand(sql);

            // The new parameters come last and all have defaults, so callers that pass only the
            // first eleven keep working. The key is generated inside with NEWID() and returned as
            // a one-row result named GId, and SET NOCOUNT ON keeps the row-count message out of
            // that result.
            sql = @"ALTER PROCEDURE [dbo].[usp_OtherCostStockInsert]
(
    @Description nvarchar(50),
    @Price decimal(18, 0),
    @GCompanyID uniqueidentifier,
    @GRecieptStockId uniqueidentifier,
    @OtherCostTypeCode int,
    @GMoinId uniqueidentifier,
    @GTafzilId uniqueidentifier,
    @GTafzil5Id uniqueidentifier,
    @GTafzil6Id uniqueidentifier,
    @GOtherCostStockTypeID uniqueidentifier,
    @PardakhtTypeCode tinyint,
	@GCurrencyTypeID uniqueidentifier = NULL,
	@CurrencyPrice decimal(18, 2) = 0,
	@CurrencyRate decimal(18, 2) = 0,
    @VATPrice decimal(18, 0) = 0,
    @GAttachFileId uniqueidentifier = NULL,
	@TaxId nvarchar(50) = NULL,
    @SupplierPayment bit = 0
)
AS
SET NOCOUNT ON
DECLARE @GId uniqueidentifier
SET @GId = NEWID()
INSERT INTO [OtherCostStock] (
    [Description],
    [Price],
    [GId],
    [GCompanyID],
    [GRecieptStockId],
    [OtherCostTypeCode],
    [GMoinId],
    [GTafzilId],
    [GTafzil5Id],
    [GTafzil6Id],
    [GOtherCostStockTypeID],
    [PardakhtTypeCode],
    [GCurrencyTypeID],
	[CurrencyPrice],
	[CurrencyRate],
    [VATPrice],
    [GAttachFileId],
	[TaxId],
    [SupplierPayment]
) VALUES (
    @Description,
    @Price,
    @GId,
    @GCompanyID,
    @GRecieptStockId,
    @OtherCostTypeCode,
    @GMoinId,
    @GTafzilId,
    @GTafzil5Id,
    @GTafzil6Id,
    @GOtherCostStockTypeID,
    @PardakhtTypeCode,
	@GCurrencyTypeID,
	@CurrencyPrice,
	@CurrencyRate,
    @VATPrice,
    @GAttachFileId,
	@TaxId,
    @SupplierPayment
)
SELECT @GId AS GId";
            ExecuteCommand(sql);

            // Gives totals per account. It joins receipt items to their receipt and to that
            // receipt's extra costs, keeps only OtherCostTypeCode 1 within the financial year, and
            // sums OtherCost per account and sub-detail combination. A NULL @GInvID, @GKalaID or
            // @GCustID switches that filter off. The dates are nvarchar, so BETWEEN compares them
            // as text. Each cost row is repeated for every item of its receipt: a receipt with 3
            // items and 2 cost rows gives 6 joined rows before grouping. Description joins the
            // bracketed names that are not empty, so an AccName of A with only Sdtl4 name B gives
            // "[A] [B] ".
            sql = @"ALTER PROCEDURE [dbo].[usp_OtherCostStock_SelectKalaKoliReport]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GCustID uniqueidentifier,
	@FinancialYear int
)
AS
SELECT OCS.GMoinId, OCS.GTafzilId, OCS.GTafzil5Id, OCS.GTafzil6Id, SUM(ISNULL(OSI.OtherCost, 0)) AS SumOtherCost, OCS.TaxId,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl5.SubDetailCode AS Tafzil5Code, Sdtl6.SubDetailCode AS Tafzil6Code,
	CASE PardakhtTypeCode WHEN 1 THEN N'نقدی از صندوق' WHEN 2 THEN N'پرداخت الکترونیک' WHEN 3 THEN N'پرداخت از تنخواه'
	WHEN 4 THEN N'پرداخت نشده (بدهی)' END AS PardakhtTypeName, BF.BuyFactureOtherCostTypeName,
	CASE ISNULL(AccName, '') WHEN '' THEN '' ELSE '[' + AccName + '] ' END + CASE ISNULL(Sdtl4.SubDetailName, '')
    WHEN '' THEN '' ELSE '[' + Sdtl4.SubDetailName + '] ' END + CASE ISNULL(Sdtl5.SubDetailName, '')
    WHEN '' THEN '' ELSE '[' + Sdtl5.SubDetailName + '] ' END + CASE ISNULL(Sdtl6.SubDetailName, '')
    WHEN '' THEN '' ELSE '[' + Sdtl6.SubDetailName + ']' END AS Description, dbo.tblCoding.AccCode AS MoinCode, OCS.SupplierPayment
FROM  dbo.tblReceiptStockItem AS OSI INNER JOIN
    dbo.tblReceiptStock AS RS ON OSI.GReceiptStockID = RS.GReceiptStockID INNER JOIN
    dbo.OtherCostStock AS OCS ON RS.GReceiptStockID = OCS.GRecieptStockId LEFT OUTER JOIN
    dbo.tblCoding ON OCS.GMoinId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON OCS.GTafzilId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON OCS.GTafzil5Id = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON OCS.GTafzil6Id = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.BuyFactureOtherCostType AS BF ON OCS.OtherCostTypeCode = BF.BuyFactureOtherCostTypeCode
WHERE   (RS.GInvID = @GInvID OR @GInvID IS NULL)
	AND (RS.ReceiptStockDate BETWEEN @FromDate AND @ToDate)
	AND (OSI.GKalaID = @GKalaID OR @GKalaID IS NULL)
	AND OCS.OtherCostTypeCode = 1
	AND (RS.FinancialYear = @FinancialYear)
GROUP BY OCS.GMoinId, OCS.GTafzilId, OCS.GTafzil5Id, OCS.GTafzil6Id, Sdtl5.SubDetailCode, Sdtl4.SubDetailCode,
	Sdtl5.SubDetailCode, Sdtl6.SubDetailCode, Sdtl5.SubDetailName, Sdtl4.SubDetailName, Sdtl6.SubDetailName,
	Sdtl5.SubDetailName, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, BuyFactureOtherCostTypeName, PardakhtTypeCode, OCS.TaxId, OCS.SupplierPayment
HAVING
(
	OCS.GTafzilId = @GCustID OR
	OCS.GTafzil5Id = @GCustID OR
	OCS.GTafzil6Id = @GCustID OR
	@GCustID IS NULL
)";
            ExecuteCommand(sql);

            // Uses the same joins and filters as the previous procedure but returns one row per
            // item and cost pair with no grouping, adding the receipt ID, number and date. Because
            // nothing is aggregated, the customer test is in WHERE rather than HAVING.
            // PardakhtTypeName is NULL for any code outside 1 to 4.
            sql = @"ALTER PROCEDURE [dbo].[usp_OtherCostStock_SelectRecieptKoliReport]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@GInvID uniqueidentifier,
	@GKalaID uniqueidentifier,
	@GCustID uniqueidentifier,
	@FinancialYear int
)
AS
SELECT RS.ReceiptStockID, RS.GReceiptStockID, OCS.GMoinId, OCS.GTafzilId, OCS.TaxId,
	OCS.GTafzil5Id, OCS.GTafzil6Id, ISNULL(OSI.OtherCost, 0) AS OtherCost, AccCode AS MoinCode,
	Sdtl4.SubDetailCode AS TafzilCode, Sdtl5.SubDetailCode AS Tafzil5Code, Sdtl6.SubDetailCode AS Tafzil6Code,
	CASE PardakhtTypeCode WHEN 1 THEN N'نقدی از صندوق' WHEN 2 THEN N'پرداخت الکترونیک' WHEN 3 THEN N'پرداخت از تنخواه'
	WHEN 4 THEN N'پرداخت نشده (بدهی)' END AS PardakhtTypeName, BF.BuyFactureOtherCostTypeName,
	CASE ISNULL(AccName, '') WHEN '' THEN '' ELSE '[' + AccName + '] ' END + CASE ISNULL(Sdtl4.SubDetailName, '')
	WHEN '' THEN '' ELSE '[' + Sdtl4.SubDetailName + '] ' END + CASE ISNULL(Sdtl5.SubDetailName, '')
	WHEN '' THEN '' ELSE '[' + Sdtl5.SubDetailName + '] ' END + CASE ISNULL(Sdtl6.SubDetailName, '')
	WHEN '' THEN '' ELSE '[' + Sdtl6.SubDetailName + ']' END AS [Description], RS.ReceiptStockNo, RS.ReceiptStockDate, OCS.SupplierPayment
FROM  dbo.tblReceiptStockItem AS OSI INNER JOIN
    dbo.tblReceiptStock AS RS ON OSI.GReceiptStockID = RS.GReceiptStockID INNER JOIN
    dbo.OtherCostStock AS OCS ON RS.GReceiptStockID = OCS.GRecieptStockId LEFT OUTER JOIN
    dbo.tblCoding ON OCS.GMoinId = dbo.tblCoding.GAccID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl4 ON OCS.GTafzilId = Sdtl4.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl5 ON OCS.GTafzil5Id = Sdtl5.GSubDetailID LEFT OUTER JOIN
    dbo.tblSubDetailGroup AS Sdtl6 ON OCS.GTafzil6Id = Sdtl6.GSubDetailID LEFT OUTER JOIN
    dbo.BuyFactureOtherCostType AS BF ON OCS.OtherCostTypeCode = BF.BuyFactureOtherCostTypeCode
WHERE   (RS.GInvID = @GInvID OR @GInvID IS NULL)
	AND (RS.ReceiptStockDate BETWEEN @FromDate AND @ToDate)
	AND (OSI.GKalaID = @GKalaID OR @GKalaID IS NULL)
	AND OCS.OtherCostTypeCode = 1
	AND (RS.FinancialYear = @FinancialYear)
	AND
	(
		OCS.GTafzilId = @GCustID OR
		OCS.GTafzil5Id = @GCustID OR
		OCS.GTafzil6Id = @GCustID OR
		@GCustID IS NULL
	)";
            ExecuteCommand(sql);
        }
    }
}
