/*
 * Upgrades the OtherCostStock table in place. It adds currency, VAT, attachment, tax and
 * supplier-payment columns, and fills VATPrice on existing rows. It then redefines the insert
 * procedure and two report procedures to read and write those columns. Every statement is built in
 * one reused sql string and sent through ExecuteCommand, one at a time. The column additions run
 * before the procedure changes because the new procedure bodies name those columns.
 */
using System.Web;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.SqlTypes;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void OtherCostStock()
        {
            // The currency columns are nullable, and CurrencyPrice and CurrencyRate keep two
            // decimal places, unlike Price and VATPrice.
            string sql = @"ALTER TABLE dbo.OtherCostStock ADD
	GCurrencyTypeID uniqueidentifier NULL,
	CurrencyPrice decimal(18, 2) NULL,
	CurrencyRate decimal(18, 2) NULL";
            ExecuteCommand(sql);

            // VATPrice has scale 0, so it holds whole amounts only; a value such as 12.5 written
            // to it loses its fraction.
            sql = @"ALTER TABLE dbo.OtherCostStock ADD VATPrice decimal(18, 0) NULL";
            ExecuteCommand(sql);

            // Rows that existed before the column was added hold NULL here; setting them to 0
            // makes them match what the insert procedure writes by default.
            sql = "UPDATE dbo.OtherCostStock SET VATPrice = 0 WHERE VATPrice IS NULL";
            ExecuteCommand(sql);

            // Both columns stay nullable and get no backfill; the insert procedure also defaults
            // them to NULL.
            sql = @"ALTER TABLE dbo.OtherCostStock ADD
	GAttachFileId uniqueidentifier NULL,
	TaxId nvarchar(50) NULL";
            ExecuteCommand(sql);

            // Added nullable with no backfill, so older rows keep NULL while the insert procedure
            // writes 0 when a caller omits it.
            sql = @"ALTER TABLE dbo.OtherCostStock ADD SupplierPayment bit NULL";
            ExecuteCommand(sql);

            // The procedure generates the new row's key with NEWID() and returns it as a one-row
            // result named GId. Every parameter after the first eleven has a default, so calls
            // that pass only those eleven still succeed with NULL or 0 in the new columns.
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
            // In SQL Server, ALTER PROCEDURE must start its own batch, so each procedure is sent
            // in a separate call.
            ExecuteCommand(sql);

            // Sums item other-cost amounts per account and sub-detail combination, for receipts
            // with cost type 1 in the given year. Dates are nvarchar and are compared as text,
            // inclusive at both ends. The payment CASE yields NULL for codes outside 1 to 4.
            // Description joins the non-empty names in brackets: account A, empty Sdtl4, Sdtl5 B
            // and empty Sdtl6 give "[A] [B] " with a trailing space. The customer filter can sit
            // in HAVING because all three sub-detail ids are grouping columns.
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
	Sdtl5.SubDetailName, dbo.tblCoding.AccCode, dbo.tblCoding.AccName, BuyFactureOtherCostTypeName, PardakhtTypeCode,
	OCS.TaxId, OCS.SupplierPayment
HAVING
(
	OCS.GTafzilId = @GCustID OR
	OCS.GTafzil5Id = @GCustID OR
	OCS.GTafzil6Id = @GCustID OR
	@GCustID IS NULL
)";
            ExecuteCommand(sql);

            // Uses the same joins, filters and display columns as the previous report, but returns
            // one unaggregated row per receipt item with its receipt number and date, so the
            // customer filter moves into WHERE. A NULL @GInvID, @GKalaID or @GCustID turns that
            // filter off; the date range and year always apply.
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
