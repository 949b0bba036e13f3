/*
 * Replaces the bodies of five existing SQL Server stored procedures that produce VAT purchase and
 * sale figures, sending one ALTER PROCEDURE batch at a time through ExecuteCommand. Two procedures
 * return a fixed-row summary for a date range. Two return per-customer rows plus one grouped row
 * for customers whose net amount is under a threshold. One tags voucher lines in tblSanadrad with
 * a VAT party, kind and taxable kind. The sales summary runs the tagging procedure before reading
 * those tags, and both per-customer procedures pick voucher lines by the VATKind and
 * GSubDetailIDVAT columns it fills.
 */
namespace Dorsanex.Data
{
    using System.Data.SqlClient;

    public partial class FixTables
    {
        /// <summary>
        /// Sends five ALTER PROCEDURE statements in a fixed order, reusing one string variable, and
        /// executes each before the variable is overwritten. ALTER only replaces a body, so running
        /// the method again leaves the same procedure text in place. It does assume every procedure
        /// already exists, because ALTER does not create one. The method takes no input, returns
        /// nothing and keeps no state of its own. All amounts, rates and date filtering happen
        /// inside the database when the procedures are later called.
        /// </summary>
        private void EVAT_Fasli()
        {
            // The purchase summary returns four rows ordered by the row number. Row 1 starts from
            // the net debit of voucher lines posted to the year's VAT or avarez accounts in
            // tblGlobalValue, and scales it by 100/9, 6/9 and 3/9. For example, a net debit of 900
            // gives a base of 10000, tax of 600 and avarez of 300. Rows 2 and 4 subtract return
            // (order kind 2) amounts from receipt amounts for zero-VAT lines. Row 3 splits net VAT
            // two thirds to tax and one third to avarez, so 90 becomes 60 and 30. The outer select
            // rounds every amount to whole units.
            string install = @"ALTER PROCEDURE [dbo].[usp_BuyEVAT]
(
    @FromDate char(10),
    @ToDate char(10),
    @AccYear int
)
AS
BEGIN
SELECT [ردیف], [شرح], ROUND([مبلغ_خرید], 0) AS [مبلغ_خرید], ROUND([مالیات], 0) AS [مالیات], ROUND([عوارض], 0) AS [عوارض]
FROM (
        SELECT 1 AS [ردیف] , N'خرید کالاها و خدمات مشمول با پرداخت مالیات و عوارض' AS [شرح], 100 * (ISNULL(SUM(Debit - Credit),0) / 9) AS [مبلغ_خرید] ,
        	6 * (ISNULL(SUM(Debit - Credit),0) / 9) AS [مالیات] , 3 * (ISNULL(SUM(Debit - Credit),0) / 9) AS [عوارض]
        FROM (  SELECT s.GSanadID, GSanadradID, GOperID, s.OperKind, sr.Credit, sr.Debit, sr.MashmolKind
				FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID INNER JOIN
						(SELECT DISTINCT GAccID, GSubDetailID4 FROM
        					(SELECT GVATAccID AS GAccID, GVATSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear
        					 UNION ALL
        					 SELECT GAvarezAccID AS GAccID, GAvarezSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear) t2
        				) vat ON sr.GAccID = vat.GAccID AND
					ISNULL(sr.GSubDetailID, '00000000-0000-0000-0000-000000000000') = ISNULL(vat.GSubDetailID4, '00000000-0000-0000-0000-000000000000')
					WHERE (OperKind = 133 AND s.SanadDate BETWEEN @FromDate AND @ToDate AND MashmolKind = 1)
					   OR (OperKind = 134 AND s.SanadDate BETWEEN @FromDate AND @ToDate AND MashmolKind = 1)
					   OR (OperKind = 101 AND s.SanadDate BETWEEN @FromDate AND @ToDate)
					   OR (OperKind = 102 AND s.SanadDate BETWEEN @FromDate AND @ToDate)
					   OR (OperKind = 138 AND s.SanadDate BETWEEN @FromDate AND @ToDate)
					   OR (OperKind = 110 AND s.SanadDate BETWEEN @FromDate AND @ToDate AND MashmolKind = 1 AND s.GSanadID IN (SELECT GOperID From VatOperation))
			) Kharid
        UNION ALL
        SELECT 2 AS [ردیف] , N'خرید کالاها و خدمات معاف' AS [شرح], ISNULL(SUM(BuyPrice), 0) - ISNULL(SUM(BuyRPrice), 0) AS [مبلغ_خرید],
			   0 AS [مالیات] , 0 AS [عوارض]
        FROM (
			SELECT (d.Quantityv1 * d.UnitPrice) - d.DiscountPrice AS BuyPrice, 0 AS BuyRPrice
			FROM tblReceiptStockItem d INNER JOIN tblReceiptStock m
				On d.GReceiptStockID = m.GReceiptStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 2 --AND ReciveKindCode = 1
				AND m.ReceiptStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			UNION All
			SELECT (d.Quantityv1 * d.UnitPrice) - d.DiscountPrice AS BuyPrice, 0 AS BuyRPrice
			FROM tblReceiptStockItem d INNER JOIN tblReceiptStock m
				On d.GReceiptStockID = m.GReceiptStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 1 --AND ReciveKindCode = 1
				AND m.ReceiptStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			UNION ALL
			SELECT 0 AS BuyPrice, d.Quantityv1 * d.UnitPrice AS BuyRPrice
			FROM tblOrderStockItems d INNER JOIN tblOrderStock m
				On d.GOrderStockID = m.GOrderStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 2 AND OrderKindCode = 2
				AND m.OrderStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			UNION All
			SELECT 0 AS BuyPrice, d.Quantityv1 * d.UnitPrice AS BuyRPrice
			FROM tblOrderStockItems d INNER JOIN tblOrderStock m
				On d.GOrderStockID = m.GOrderStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 1 AND OrderKindCode = 2
				AND m.OrderStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			) fm
        UNION ALL
        SELECT 3 AS [ردیف] , N'واردات کالاها و خدمات مشمول' AS [شرح], ISNULL(SUM(BuyPrice), 0) - ISNULL(SUM(BuyRPrice), 0) AS [مبلغ_خرید],
			   SUM(ISNULL(VATPrice_KH, 0) - ISNULL(VATPrice_BKH, 0)) * 2 / 3 AS [مالیات], SUM(ISNULL(VATPrice_KH, 0) - ISNULL(VATPrice_BKH, 0)) / 3 AS [عوارض]
        FROM (
			SELECT (d.Quantityv1 * d.UnitPrice) - d.DiscountPrice AS BuyPrice, VATPrice AS VATPrice_KH, 0 AS BuyRPrice, 0 AS VATPrice_BKH
			FROM tblReceiptStockItem d INNER JOIN tblReceiptStock m
				On d.GReceiptStockID = m.GReceiptStockID
			WHERE d.VATPrice > 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 3 --AND ReciveKindCode = 1
				AND m.ReceiptStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			UNION All
			SELECT 0 AS BuyPrice, 0 AS VATPrice_KH, d.Quantityv1 * d.UnitPrice AS BuyRPrice, VATPrice AS VATPrice_BKH
			FROM tblOrderStockItems d INNER JOIN tblOrderStock m
				On d.GOrderStockID = m.GOrderStockID
			WHERE d.VATPrice > 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 3 AND OrderKindCode = 2
				AND m.OrderStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			) fm
        UNION ALL
        SELECT 4 AS [ردیف] , N'واردات کالاها و خدمات معاف' AS [شرح], ISNULL(SUM(BuyPrice), 0) - ISNULL(SUM(BuyRPrice), 0) AS [مبلغ_خرید],
			   0 AS [مالیات] , 0 AS [عوارض]
        FROM (
			SELECT (d.Quantityv1 * d.UnitPrice) - d.DiscountPrice AS BuyPrice, 0 AS BuyRPrice
			FROM tblReceiptStockItem d INNER JOIN tblReceiptStock m
				On d.GReceiptStockID = m.GReceiptStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 4 --AND ReciveKindCode = 1
				AND m.ReceiptStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			UNION All
			SELECT 0 AS BuyPrice, d.Quantityv1 * d.UnitPrice AS BuyRPrice
			FROM tblOrderStockItems d INNER JOIN tblOrderStock m
				On d.GOrderStockID = m.GOrderStockID
			WHERE d.VATPrice = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 4 AND OrderKindCode = 2
				AND m.OrderStockDate BETWEEN @FromDate AND @ToDate AND m.FinancialYear = @AccYear
			) fm
    ) t1 ORDER BY [ردیف]
END";
            // CREATE and ALTER PROCEDURE must be the first statement in a batch, so each procedure
            // text is sent as its own command rather than joined into one string. The variable is
            // reassigned right after this call, so this execution has to happen before the next
            // ALTER text replaces it. If this ALTER fails, that procedure keeps its previous body,
            // and the later steps still run against whatever is already installed.
            this.ExecuteCommand(install);

            // The per-customer purchase report first fills #Opers with the IDs of source documents
            // in range. These are VatOperation payments of kind 101, legal receipts, legal
            // petty-cash costs and legal order returns of kind 2. Voucher lines are only counted
            // when their GOperID is absent from #Opers, so a document read directly is not also
            // counted through its voucher; a voucher with no GOperID is checked by its own
            // GSanadID, so it is counted. A voucher debit D becomes a purchase with base
            // D*100/@SumNerkh, and a credit becomes a return. With the default 6 and 3, a debit of
            // 90 gives a base of 1000. Payment and petty-cash lines work the other way and derive
            // VAT as Price*@SumNerkh/100.
            install = @"ALTER PROCEDURE [dbo].[usp_BuyEVATFasli]
(
	@FromDate char(10),
	@ToDate char(10),
	@BasePrice decimal(18) = 1,
	@NerkhTax decimal(5,2) = 6,
	@NerkhVat decimal(5,2) = 3
)
AS
BEGIN
	DECLARE @SumNerkh decimal (5, 2)
	SET @SumNerkh = @NerkhTax + @NerkhVat
	DECLARE @EmptyGuid AS uniqueidentifier
	SET @EmptyGuid = '00000000-0000-0000-0000-000000000000'
	SELECT GOperId INTO #Opers FROM (
	SELECT GPardakhtID AS GOperId
	FROM tblPardakht
	WHERE PardakhtDate BETWEEN @FromDate AND @ToDate AND GPardakhtID IN (SELECT GOperID FROM VatOperation WHERE OperKindCode = 101)
	UNION ALL
	SELECT GReceiptStockID
	FROM tblReceiptStock
	WHERE IsLegal = 1 AND ReceiptStockDate BETWEEN @FromDate AND @ToDate  --AND ReciveKindCode = 1
	UNION ALL
	SELECT GTankhahCostID
	FROM TankhahCost
	WHERE IsLegal = 1 AND FromDate BETWEEN @FromDate AND @ToDate
	UNION ALL
	SELECT GOrderStockID
	FROM tblOrderStock
	WHERE IsLegal = 1 AND OrderKindCode = 2 AND OrderStockDate BETWEEN @FromDate AND @ToDate) AS Tmmp
	SELECT BargashtType_Id, SUM(BuyPrice) AS BuyPrice, SUM(BuyRPrice) AS BuyRPrice, SUM(VATPrice) AS VATPrice, SUM(VATRPrice) AS VATRPrice, GCustomerID
	INTO #tmpSale
	FROM (
			SELECT 0 AS BargashtType_Id, sr.Debit * 100 / @SumNerkh AS BuyPrice, 0 AS BuyRPrice, sr.Debit AS VATPrice, 0 AS VATRPrice, c.GCustomerID
			FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID INNER JOIN
				tblCustomer c ON sr.GSubDetailIDVAT = c.GSubDetailID
			WHERE VATKind IN (133, 134, 110133, 110134) AND s.SanadDate BETWEEN @FromDate AND @ToDate AND sr.Debit > 0
				AND ISNULL(GOperID, s.GSanadId) NOT IN (SELECT GOperID FROM #Opers)
			UNION ALL
			SELECT 1 AS BargashtType_Id, 0 AS BuyPrice, sr.Credit * 100 / @SumNerkh AS BuyRPrice, 0 AS VATPrice, sr.Credit AS VATRPrice, c.GCustomerID
			FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID INNER JOIN
				tblCustomer c ON sr.GSubDetailIDVAT = c.GSubDetailID
			WHERE VATKind IN (133, 134, 110133, 110134) AND s.SanadDate BETWEEN @FromDate AND @ToDate AND sr.Credit > 0
				AND ISNULL(GOperID, s.GSanadId) NOT IN (SELECT GOperID FROM #Opers)
			UNION ALL
			SELECT 0 AS BargashtType_Id, sr.Price AS BuyPrice, 0 AS BuyRPrice, sr.Price * @SumNerkh / 100 AS VATPrice, 0 AS VATRPrice, c.GCustomerID
			FROM tblPardakht s INNER JOIN PardakhtDetail sr ON s.GPardakhtID = sr.GPardakhtID OUTER APPLY
				(SELECT TOP 1 GCustomerID FROM tblCustomer cc WHERE sr.GTafzilID = cc.GSubDetailID OR sr.GTafzilID5 = cc.GSubDetailID OR sr.GTafzilID6 = cc.GSubDetailID) AS c
			WHERE s.PardakhtDate BETWEEN @FromDate AND @ToDate AND sr.Price > 0 AND s.GPardakhtID IN (SELECT GOperID FROM VatOperation WHERE OperKindCode = 101)
			UNION ALL
			SELECT 0 AS BargashtType_Id, rd.UnitPrice * rd.Quantityv1 - rd.DiscountPrice AS BuyPrice, 0 AS BuyRPrice, rd.VATPrice, 0 AS VATRPrice, c.GCustomerID
			FROM tblReceiptStock rec INNER JOIN tblReceiptStockItem rd On rd.GReceiptStockID = rec.GReceiptStockID INNER JOIN
				tblCustomer c ON rec.GCustID = c.GSubDetailID
			WHERE rec.IsLegal = 1 AND rec.ReceiptStockDate BETWEEN @FromDate AND @ToDate AND (rd.UnitPrice * rd.Quantityv1 - rd.DiscountPrice > 0) --AND ReciveKindCode = 1
			UNION ALL
			SELECT 0 AS BargashtType_Id, td.Price AS BuyPrice, 0 AS BuyRPrice, td.Price * @SumNerkh / 100 AS VATPrice, 0 AS VATRPrice, c.GCustomerID
			FROM TankhahCost t INNER JOIN TankhahCostDetail td ON t.GTankhahCostID = td.GTankhahCostID INNER JOIN
				tblCustomer c ON td.GCustomerId = c.GCustomerId
			WHERE t.IsLegal = 1 AND t.FromDate BETWEEN @FromDate AND @ToDate AND td.Price > 0
			UNION ALL
			SELECT 1 AS BargashtType_Id, 0 AS BuyPrice, rd.UnitPrice * rd.Quantityv1 AS BuyRPrice, 0 AS VATPrice, rd.VATPrice AS VATRPrice, c.GCustomerID
			FROM tblOrderStock ord INNER JOIN tblOrderStockItems rd On rd.GOrderStockID = ord.GOrderStockID INNER JOIN
				tblCustomer c ON ord.GTafzilID = c.GSubDetailID
			WHERE ord.IsLegal = 1 AND ord.OrderKindCode = 2 AND ord.OrderStockDate BETWEEN @FromDate AND @ToDate
		) AS T2
	GROUP BY GCustomerID, BargashtType_Id
	SELECT Code AS [کد مشتری], Name AS [نام مشتری], BuyPrice AS [جمع خرید], BuyRPrice AS [جمع برگشت از خرید], BuyPrice - BuyRPrice AS [مبلغ],
		(VATPrice - VATRPrice) * @NerkhTax / @SumNerkh AS مالیات, (VATPrice - VATRPrice) * @NerkhVat / @SumNerkh AS عوارض, CASE CustomerTypeCode WHEN 1 THEN N'حقیقی' ELSE 'حقوقی' END AS [نوع شخص],
		CASE CustomerTaxType WHEN 5 THEN N'مودی مشمول ثبت نام در نظام مالیاتی' WHEN 6 THEN N'مشمولین حقیقی ماده 81 ق.م.م' WHEN 7 THEN
		N'اشخاصی که ملزم به ثبت نام در نظام مالیاتی نیستند' ELSE N'' END AS [نوع فروشنده], NationalID AS [کد ملی], EconomNo AS [کد اقتصادی],
		RegistNo AS [شماره ثبت], PostCode AS [کد پستی], Address AS آدرس, Phone AS تلفن, Mobile AS موبایل, FaxNo AS فکس, EshterakNo AS [شماره اشتراک],
		CompanyName AS نام, Email AS ایمیل, CityTelCode AS [پیش شماره تلفن], ProvinceName AS استان, CityNameFarsi AS شهر, CrmIndustryTitle AS صنعت,
		0 AS Sarjam_Id, BargashtType_Id, BuyPrice - BuyRPrice AS Price_Id, (VatPrice - VatRPrice) * @NerkhTax / @SumNerkh AS TaxPrice_Id,
		(VatPrice - VatRPrice) * @NerkhVat / @SumNerkh AS AvzPrice_Id, c.CustomerTypeCode AS CustomerTypeCode_Id, PostCode AS PostCode_Id, CityTelCode AS CityTelCode_Id,
		Phone AS Phone_Id, [Address] AS Address_Id, CompanyName AS CompanyName_Id, Name AS CustName_Id, EconomNo AS EconomNo_Id, NationalId,
		CustomerTaxType AS CustomerTaxType_Id, ProvinceCode AS ProvinceCode_Id, CitiesCode AS CityCode_Id, 0 AS ArzType_Id, 0 AS Arz_Price_Id,
		0 AS Arz_Tax_Id, 0 AS Arz_Avz_Id, 0 AS ArzBarabari_Price_Id, 0 AS ArzBarabari_Tax_Id, 0 AS ArzBarabari_avz_Id, 0 AS MoadelRialiPrice_Id,
		0 AS MoadelRialiTaxId, 0 AS MoadelRialiAvz_Id
	FROM #tmpSale tmp INNER JOIN View_Customer c On tmp.GCustomerID = c.GCustomerID
	WHERE BuyPrice - BuyRPrice >= @BasePrice
	UNION ALL
	SELECT '' AS [کد مشتری], 'سایر' AS [نام مشتری], SUM(BuyPrice) AS [جمع خرید], SUM(BuyRPrice) AS [جمع برگشت از خرید], SUM(BuyPrice - BuyRPrice) AS [خالص خرید],
		SUM(VATPrice) AS مالیات, SUM(AvzPrice) AS عوارض, '' AS [نوع شخص], 'اشخاصی که ملزم به ثبت نام در نظام مالیاتی نیستند' AS [نوع خریدار],
		'' AS [کد ملی], '' AS [کد اقتصادی], '' AS [شماره ثبت], '' AS [کد پستی], '' AS آدرس, '' AS تلفن, '' AS موبایل, '' AS فکس, '' AS [شماره اشتراک], '' AS نام,
		'' AS ایمیل, '' AS [پیش شماره تلفن], '' AS استان, '' AS شهر, '' AS صنعت, 1 AS Sarjam_Id, BargashtType_Id, SUM(Price_Id) AS Price_Id, SUM(TaxPrice_Id) AS TaxPrice_Id,
		SUM(AvzPrice_Id) AS AvzPrice_Id, 0 AS CustomerTypeCode_Id, '' AS PostCode_Id, '' AS CityTelCode_Id, '' AS Phone_Id, '' AS Address_Id, '' AS CompanyName_Id,
		'' AS CustName_Id, '' AS EconomNo_Id, '' AS NationalId, 7 AS CustomerTaxType_Id, 0 AS ProvinceCode_Id, 0 AS CityCode_Id, 0 AS ArzType_Id, 0 AS Arz_Price_Id,
		0 AS Arz_Tax_Id, 0 AS Arz_Avz_Id, 0 AS ArzBarabari_Price_Id, 0 AS ArzBarabari_Tax_Id, 0 AS ArzBarabari_avz_Id, 0 AS MoadelRialiPrice_Id, 0 AS MoadelRialiTaxId, 0 AS MoadelRialiAvz_Id
	FROM (SELECT BuyPrice, BuyRPrice, (VATPrice - VATRPrice) * @NerkhTax / @SumNerkh AS VATPrice, (VATPrice - VATRPrice) * @NerkhVat / @SumNerkh AS AvzPrice,
			BargashtType_Id, (BuyPrice - BuyRPrice) AS Price_Id, (VATPrice - VATRPrice) * @NerkhTax / @SumNerkh AS TaxPrice_Id, (VatPrice - VatRPrice) * @NerkhVat / @SumNerkh AS AvzPrice_Id
		  FROM #tmpSale
		  WHERE BuyPrice - BuyRPrice < @BasePrice
		  UNION ALL
		  SELECT 0 AS BuyPrice, 0 AS BuyRPrice, 0 AS VATPrice, 0 AS AvzPrice, 0 AS BargashtType_Id, 0 AS Price_Id, 0 AS TaxPrice_Id, 0 AS AvzPrice_Id
		  FROM #tmpSale) AS Sayer
	GROUP BY BargashtType_Id
	DROP TABLE #tmpSale
END";
            // Grouping is by customer and BargashtType_Id, so a customer can have one purchase row
            // (0) and one return row (1). Each row is checked against @BasePrice on its own. A
            // return row has a BuyPrice of 0, so its net is negative; with the default @BasePrice
            // of 1 it falls into the "other" group 1. The "other" subquery adds one zero row with
            // BargashtType_Id 0 for each #tmpSale row. As a result, group 0 appears whenever
            // #tmpSale has any row, even if every customer reaches the threshold. Net VAT of 90
            // splits into 60 tax and 30 avarez at the default rates.
            this.ExecuteCommand(install);

            // The tagging procedure first clears GSubDetailIDVAT, VATKind and MashmolKind on every
            // line of vouchers with OperKind 131, 133, 134 or 137 in range. Because of this reset,
            // lines that no longer match a legal document lose their old tags. Four updates then
            // copy the operation kind, the document's MashmolKindCode and the customer's
            // sub-detail onto lines posted to VAT accounts. Kinds 131 and 137 join sale invoices
            // (status below 3) and sale returns, with accounts taken from SaleElement rows flagged
            // IsVAT or IsTAX. Kinds 133 and 134 join receipts and order stock, with accounts taken
            // from tblGlobalValue for @AccYear. ISNULL on both sides lets a line without a
            // sub-detail match an account configured without one.
            install = @"ALTER PROCEDURE [dbo].[usp_FillEVATSanadrad]
(
	@FromDate char(10),
	@ToDate char(10),
	@AccYear int
)
AS
BEGIN
DECLARE @EmptyGuid AS uniqueidentifier = '00000000-0000-0000-0000-000000000000'
UPDATE tblSanadrad SET GSubDetailIDVAT = @EmptyGuid, VATKind = 0, MashmolKind = 0
	WHERE GSanadID IN (Select GSanadID FROM tblSanad
							WHERE (OperKind = 131 OR OperKind = 133 OR OperKind = 134 OR OperKind = 137)
							AND SanadDate Between @FromDate AND @ToDate)
UPDATE tblSanadrad SET GSubDetailIDVAT = c.GSubDetailID, VATKind = s.OperKind, MashmolKind = sale.MashmolKindCode
FROM  tblSanad s INNER JOIN tblSanadrad sr On s.GSanadID = sr.GSanadID INNER JOIN
	SaleFactorMaster sale On sale.GSaleFactorMasterID = s.GOperID INNER JOIN
	tblCustomer c On sale.GCustomerID = c.GCustomerID INNER JOIN
	(SELECT DISTINCT GAccID, GSubDetailID4 FROM SaleElement WHERE IsVAT = 1 OR IsTAX = 1) vat
        On sr.GAccID = vat.GAccID AND ISNULL(sr.GSubDetailID, @EmptyGuid) = ISNULL(vat.GSubDetailID4, @EmptyGuid)
WHERE (s.OperKind = 131 AND s.SanadDate Between @FromDate AND @ToDate AND sale.IsLegal = 1 AND sale.SaleFactorStatusCode < 3)
UPDATE tblSanadrad SET GSubDetailIDVAT = c.GSubDetailID, VATKind = s.OperKind, MashmolKind = saler.MashmolKindCode
From
tblSanad s INNER JOIN tblSanadrad sr On s.GSanadID = sr.GSanadID
INNER JOIN SaleReturnFactorMaster saler On saler.GSaleReturnFactorMasterID = s.GOperID
INNER JOIN tblCustomer c On saler.GCustomerID = c.GCustomerID
INNER JOIN (SELECT DISTINCT GAccID, GSubDetailID4 FROM SaleElement WHERE IsVAT = 1 OR IsTAX = 1) vat
        ON sr.GAccID = vat.GAccID AND
            ISNULL(sr.GSubDetailID, @EmptyGuid) = ISNULL(vat.GSubDetailID4, @EmptyGuid)
WHERE (s.OperKind = 137 AND s.SanadDate Between @FromDate AND @ToDate AND Saler.IsLegal = 1)
UPDATE  tblSanadrad SET GSubDetailIDVAT = c.GSubDetailID, VATKind = s.OperKind, MashmolKind = rec.MashmolKindCode
FROM
tblSanad s INNER JOIN tblSanadrad sr On s.GSanadID = sr.GSanadID
INNER JOIN tblReceiptStock rec On s.GOperID = rec.GReceiptStockID
INNER JOIN tblCustomer c On rec.GCustID = c.GSubDetailID
INNER JOIN (SELECT DISTINCT GAccID, GSubDetailID4 FROM
        (SELECT GVATAccID AS GAccID, GVATSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear
        UNION All
        SELECT GAvarezAccID AS GAccID, GAvarezSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear) t2
        ) vat
    On sr.GAccID = vat.GAccID AND
        ISNULL(sr.GSubDetailID, @EmptyGuid) = ISNULL(vat.GSubDetailID4, @EmptyGuid)
        WHERE (OperKind = 133 AND s.SanadDate Between @FromDate AND @ToDate AND rec.IsLegal = 1)
UPDATE  tblSanadrad SET GSubDetailIDVAT = c.GSubDetailID, VATKind = s.OperKind, MashmolKind = ord.MashmolKindCode
FROM
tblSanad s INNER JOIN tblSanadrad sr On s.GSanadID = sr.GSanadID
INNER JOIN tblOrderStock ord On s.GOperID = ord.GOrderStockID
INNER JOIN tblCustomer c On ord.GTafzilID = c.GSubDetailID
INNER JOIN (SELECT DISTINCT GAccID, GSubDetailID4 FROM
        (SELECT GVATAccID AS GAccID, GVATSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear
        UNION All
        SELECT GAvarezAccID AS GAccID, GAvarezSubDetailID4 AS GSubDetailID4 FROM tblGlobalValue WHERE AccYear = @AccYear) t2
        ) vat
    On sr.GAccID = vat.GAccID AND
        ISNULL(sr.GSubDetailID, @EmptyGuid) = ISNULL(vat.GSubDetailID4, @EmptyGuid)
        WHERE (OperKind = 134 AND s.SanadDate Between @FromDate AND @ToDate AND ord.IsLegal = 1)
END";
            // The tagging procedure is installed ahead of the sales summary that calls it. That
            // procedure also drives the tags that the purchase summary reads through MashmolKind.
            // It also drives the tags that both per-customer reports read through VATKind and
            // GSubDetailIDVAT. A report run over a range the tagging procedure has not processed
            // sees whatever tags earlier runs left. In that range, lines reset to zero drop out of
            // every VATKind and MashmolKind filter.
            this.ExecuteCommand(install);

            // The sales summary has no BEGIN and END, so its body runs to the end of the batch. It
            // derives @AccYear from the first four characters of @FromDate, so the date string
            // must begin with a four-digit year. It then runs the tagging procedure for the same
            // range, so row 1 reads fresh VATKind and MashmolKind values. Row 1 scales net credits
            // on sale VAT accounts with MashmolKind 1 by 100/9, 6/9 and 3/9. Row 2 subtracts
            // zero-OtherCost return lines from zero-OtherCost sale lines after both discounts. Row
            // 3 treats OtherCost on MashmolKindCode 3 lines as VAT and splits it two thirds and
            // one third.
            install = @"ALTER PROCEDURE [dbo].[usp_SaleEVAT]
(
    @FromDate char(10),
    @ToDate char(10)
)
AS
DECLARE @EmptyGuid AS uniqueidentifier = '00000000-0000-0000-0000-000000000000'
DECLARE @AccYear INT = CAST(SUBSTRING(@FromDate, 1 ,4) AS int)
Exec usp_FillEVATSanadrad @FromDate, @ToDate , @AccYear
SELECT [ردیف], [شرح], ROUND([مبلغ_فروش], 0) AS [مبلغ_فروش], ROUND([مالیات], 0) AS [مالیات], ROUND([عوارض], 0) AS [عوارض]
FROM (
		SELECT 1 AS [ردیف] , N'فروش کالاها و خدمات مشمول' AS [شرح], 100 * (ISNULL(SUM(Credit - Debit),0) / 9) AS [مبلغ_فروش] ,
				6 * (ISNULL(SUM(Credit - Debit),0) / 9) AS [مالیات] , 3 * (ISNULL(SUM(Credit - Debit),0) / 9) AS [عوارض]
	FROM (
			SELECT sr.Credit, sr.Debit
			FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID
				 INNER JOIN (SELECT DISTINCT GAccID, GSubDetailID4 FROM SaleElement WHERE IsVAT = 1 OR IsTAX = 1) vat
            		ON sr.GAccID = vat.GAccID AND
            			ISNULL(sr.GSubDetailID, @EmptyGuid) = ISNULL(vat.GSubDetailID4, @EmptyGuid)
			WHERE (sr.VATKind = 137 OR sr.VATKind = 131 OR sr.VATKind = 110131) AND sr.MashmolKind = 1
            			AND s.SanadDate BETWEEN @FromDate AND @ToDate
			) Forosh
	UNION ALL
		SELECT 2 AS [ردیف] , N'فروش کالاها و خدمات معاف' AS [شرح] ,
			ISNULL(SUM(SalePrice),0) - ISNULL(SUM(SaleRPrice),0) AS [مبلغ_فروش] , 0 AS [مالیات] , 0 AS [عوارض]
		FROM (
			SELECT (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SalePrice, 0 AS SaleRPrice
			FROM SaleFactorDetail d INNER JOIN SaleFactorMaster m
				ON d.GSaleFactorMasterID = m.GSaleFactorMasterID
			WHERE (d.OtherCost = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 2)
				AND m.SaleFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			UNION All
			SELECT (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SalePrice, 0 AS SaleRPrice
			FROM SaleFactorDetail d INNER JOIN SaleFactorMaster m
				ON d.GSaleFactorMasterID = m.GSaleFactorMasterID
			WHERE (d.OtherCost = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 1)
				AND m.SaleFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			UNION ALL
			SELECT 0 AS SalePrice, (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SaleRPrice
			FROM SaleReturnFactorDetail d INNER JOIN SaleReturnFactorMaster m
				ON d.GSaleReturnFactorMasterID = m.GSaleReturnFactorMasterID
			WHERE (d.OtherCost = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 2)
				AND m.SaleReturnFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			UNION All
			SELECT 0 AS SalePrice, (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SaleRPrice
			FROM SaleReturnFactorDetail d INNER JOIN SaleReturnFactorMaster m
				ON d.GSaleReturnFactorMasterID = m.GSaleReturnFactorMasterID
			WHERE (d.OtherCost = 0 AND m.IsLegal = 1 AND m.MashmolKindCode = 1)
				AND m.SaleReturnFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			) fm
	UNION All
		SELECT 3 AS [ردیف] , N'صادرات کالاها و خدمات (معاف و غیرمعاف)' AS [شرح], ISNULL(SUM(SalePrice),0) - ISNULL(SUM(SaleRPrice),0) AS [مبلغ_فروش] ,
		SUM(ISNULL(FVAT, 0) - ISNULL(RFVAT, 0)) * 2 /3 AS [مالیات], SUM(ISNULL(FVAT, 0) - ISNULL(RFVAT, 0)) / 3 AS [عوارض]
		FROM (
			SELECT (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SalePrice, d.OtherCost AS FVAT, 0 AS SaleRPrice, 0 AS RFVAT
			FROM SaleFactorDetail d INNER JOIN SaleFactorMaster m
				ON d.GSaleFactorMasterID = m.GSaleFactorMasterID
			WHERE m.IsLegal = 1 AND m.MashmolKindCode = 3
				AND m.SaleFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			UNION ALL
			SELECT 0 AS SalePrice, 0 AS FVAT, (d.Quantity * d.UnitPrice) - d.Discount - d.Discount_Koli AS SaleRPrice, d.OtherCost AS RFVAT
			FROM SaleReturnFactorDetail d INNER JOIN SaleReturnFactorMaster m
				ON d.GSaleReturnFactorMasterID = m.GSaleReturnFactorMasterID
			WHERE m.IsLegal = 1 AND m.MashmolKindCode = 3
				AND m.SaleReturnFactorDate BETWEEN @FromDate AND @ToDate AND m.AccYear = @AccYear
			) fmm
   ) t1 ORDER BY [ردیف]";
            // Only the sales summary reruns the tagging before it reports. The purchase summary
            // and both per-customer procedures read tags as they stand when they are called.
            // Because of this, running the sales summary for a range also refreshes the tags those
            // other reports rely on for the same range. It refreshes only the kinds 131, 133, 134
            // and 137 and only within the given dates. Lines of other kinds, or dated outside the
            // range, keep whatever tags they had before.
            this.ExecuteCommand(install);

            // The per-customer sales report excludes a voucher credit when its GOperID is a legal
            // sale invoice in range. It excludes a voucher debit when its GOperID is a legal sale
            // return in range. When GOperID is NULL, the voucher's own GSanadID is tested instead,
            // so the NOT IN check never compares against a NULL. Invoice lines carry the gross
            // UnitPrice*Quantity with both discounts kept in a separate column, and OtherCost is
            // used as VAT. Net sales are SalePrice-Discount-SaleRPrice+RDiscount. For example,
            // 1000 sold, 100 discount, 200 returned and 20 return discount give 720. The "other"
            // row is typed 8, matching that CASE label.
            install = @"ALTER PROCEDURE [dbo].[usp_SaleEVATFasli]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@BasePrice decimal(18),
	@NerkhTax decimal(5,2),
	@NerkhVat decimal(5,2)
)
AS
BEGIN
	DECLARE @SumNerkh decimal (5, 2)
	SET @SumNerkh = @NerkhTax + @NerkhVat
	SELECT BargashtType_Id, SUM(SalePrice) AS SalePrice, SUM(Discount) AS Discount, SUM(SaleRPrice) AS SaleRPrice, SUM(RDiscount) AS RDiscount, SUM(VATPrice) AS VatPrice, SUM(VATRPrice) AS VatRPrice, GCustomerID INTO #tmpSale
	FROM (  SELECT 0 AS BargashtType_Id, sr.Credit * 100 / @SumNerkh AS SalePrice, 0 AS Discount, 0 AS SaleRPrice, 0 AS RDiscount, sr.Credit AS VATPrice, 0 AS VATRPrice, c.GCustomerID
			FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID INNER JOIN
				tblCustomer c ON sr.GSubDetailIDVAT = c.GSubDetailID
			WHERE VATKind IN (131, 137, 110131, 110137) AND s.SanadDate BETWEEN @FromDate AND @ToDate
	            AND ISNULL(GOperID, s.GSanadId) NOT IN (SELECT GSaleFactorMasterID FROM SaleFactorMaster WHERE IsLegal = 1 AND SaleFactorDate BETWEEN @FromDate AND @ToDate)
			UNION ALL
			SELECT 1 AS BargashtType_Id, 0 AS SalePrice, 0 AS Discount, sr.Debit * 100 / @SumNerkh AS SaleRPrice, 0 AS RDiscount, 0 AS VATPrice, sr.Debit AS VATRPrice, c.GCustomerID
			FROM tblSanad s INNER JOIN tblSanadrad sr ON s.GSanadID = sr.GSanadID INNER JOIN
				tblCustomer c ON sr.GSubDetailIDVAT = c.GSubDetailID
			WHERE VATKind IN (131, 137, 110131, 110137) AND s.SanadDate BETWEEN @FromDate AND @ToDate
                AND ISNULL(GOperID, s.GSanadId) NOT IN (SELECT GSaleReturnFactorMasterID FROM SaleReturnFactorMaster WHERE IsLegal = 1 AND SaleReturnFactorDate BETWEEN @FromDate AND @ToDate)
			UNION ALL
			SELECT 0 AS BargashtType_Id, sd.UnitPrice * sd.Quantity AS SalePrice, sd.Discount + sd.Discount_Koli AS Discount, 0 AS SaleRPrice, 0 AS RDiscount, sd.OtherCost AS VATPrice, 0 AS VatRPrice, sm.GCustomerID
			FROM SaleFactorMaster sm INNER JOIN SaleFactorDetail sd On sd.GSaleFactorMasterID = sm.GSaleFactorMasterID
			WHERE sm.IsLegal = 1 AND sm.SaleFactorDate BETWEEN @FromDate AND @ToDate AND sm.SaleFactorStatusCode < 3
			UNION ALL
			SELECT 1 AS BargashtType_Id, 0 AS SalePrice, 0 AS Discount, sd.UnitPrice * sd.Quantity AS SaleRPrice, sd.Discount + sd.Discount_Koli AS RDiscount, 0 AS VATPrice, sd.OtherCost AS VATRPrice, sm.GCustomerID
			FROM SaleReturnFactorMaster sm INNER JOIN SaleReturnFactorDetail sd On sd.GSaleReturnFactorMasterID = sm.GSaleReturnFactorMasterID
			WHERE sm.IsLegal = 1 AND sm.SaleReturnFactorDate BETWEEN @FromDate AND @ToDate
		) AS T2
	GROUP BY GCustomerID, BargashtType_Id
	SELECT Code AS [کد مشتری], Name AS [نام مشتری], SalePrice AS [جمع فروش], Discount AS [تخفیف فروش], SaleRPrice AS [جمع برگشت از فروش],
		RDiscount AS [تخفیف برگشت از فروش], SalePrice - Discount - SaleRPrice + RDiscount AS [فروش], (VatPrice - VatRPrice) * @NerkhTax / @SumNerkh AS مالیات,
		(VatPrice - VatRPrice) * @NerkhVat / @SumNerkh AS عوارض, CASE CustomerTypeCode WHEN 1 THEN N'حقیقی' ELSE 'حقوقی' END AS [نوع شخص],
		CASE CustomerTaxType WHEN 5 THEN N'مودی مشمول ثبت نام در نظام مالیاتی' WHEN 6 THEN N'مشمولین حقیقی ماده 81 ق.م.م' WHEN 7 THEN
		N'اشخاصی که ملزم به ثبت نام در نظام مالیاتی نیستند' WHEN 8 THEN N'مصرف کننده نهایی' ELSE N'' END AS [نوع خریدار],
		NationalID AS [کد ملی], EconomNo AS [کد اقتصادی], RegistNo AS [شماره ثبت], PostCode AS [کد پستی], [Address] AS آدرس, Phone AS تلفن,
		Mobile AS موبایل, FaxNo AS فکس, EshterakNo AS [شماره اشتراک], CompanyName AS نام, Email AS ایمیل, CityTelCode AS [پیش شماره تلفن],
		ProvinceName AS استان, CityNameFarsi AS شهر, CrmIndustryTitle AS صنعت, 0 AS Sarjam_Id, BargashtType_Id, SalePrice - SaleRPrice AS Price_Id, Discount - RDiscount AS Discount_Id,
		(VatPrice - VatRPrice) * @NerkhTax / @SumNerkh AS TaxPrice_Id, (VatPrice - VatRPrice) * @NerkhVat / @SumNerkh AS AvzPrice_Id, c.CustomerTypeCode AS CustomerTypeCode_Id,
		PostCode AS PostCode_Id, CityTelCode AS CityTelCode_Id, Phone AS Phone_Id, [Address] AS Address_Id, CompanyName AS CompanyName_Id,
		Name AS CustName_Id, EconomNo AS EconomNo_Id, NationalId, CustomerTaxType AS CustomerTaxType_Id, ProvinceCode AS ProvinceCode_Id,
		CitiesCode AS CityCode_Id, 0 AS ArzType_Id, 0 AS Arz_Price_Id, 0 AS Arz_Tax_Id, 0 AS Arz_Avz_Id, 0 AS ArzBarabari_Price_Id,
		0 AS ArzBarabari_Tax_Id, 0 AS ArzBarabari_avz_Id, 0 AS MoadelRialiPrice_Id, 0 AS MoadelRialiTaxId, 0 AS MoadelRialiAvz_Id
	FROM #tmpSale tmp INNER JOIN View_Customer c On tmp.GCustomerID = c.GCustomerID
	WHERE SalePrice - Discount - SaleRPrice + RDiscount >= @BasePrice
	UNION ALL
	SELECT N'' AS [کد مشتری], N'سایر' AS [نام مشتری], SUM(SalePrice) AS [جمع فروش], SUM(Discount) AS [تخفیف فروش], SUM(SaleRPrice) AS [جمع برگشت از فروش],
		SUM(RDiscount) AS [تخفیف برگشت از فروش], SUM(SalePrice - Discount - SaleRPrice + RDiscount) AS [خالص فروش], SUM(VATPrice) AS مالیات, SUM(AvzPrice) AS عوارض,
		'' AS [نوع شخص], 'مصرف کننده نهایی' AS [نوع خریدار], N'' AS [کد ملی], N'' AS [کد اقتصادی], N'' AS [شماره ثبت], N'' AS [کد پستی], N'' AS آدرس, N'' AS تلفن,
		N'' AS موبایل, N'' AS فکس, N'' AS [شماره اشتراک], N'' AS نام, N'' AS ایمیل, N'' AS [پیش شماره تلفن],
		N'' AS استان, N'' AS شهر, N'' AS صنعت, 1 AS Sarjam_Id, BargashtType_Id, SUM(Price_Id) AS Price_Id, SUM(Discount_Id) AS Discount_Id,
		SUM(TaxPrice_Id) AS TaxPrice_Id, SUM(AvzPrice_Id) AS AvzPrice_Id, 0 AS CustomerTypeCode_Id,
		'' AS PostCode_Id, '' AS CityTelCode_Id, '' AS Phone_Id, '' AS Address_Id, '' AS CompanyName_Id,
		'' AS CustName_Id, '' AS EconomNo_Id, '' AS NationalId, 8 AS CustomerTaxType_Id, 0 AS ProvinceCode_Id,
		0 AS CityCode_Id, 0 AS ArzType_Id, 0 AS Arz_Price_Id, 0 AS Arz_Tax_Id, 0 AS Arz_Avz_Id, 0 AS ArzBarabari_Price_Id,
		0 AS ArzBarabari_Tax_Id, 0 AS ArzBarabari_avz_Id, 0 AS MoadelRialiPrice_Id, 0 AS MoadelRialiTaxId, 0 AS MoadelRialiAvz_Id
	FROM (SELECT SalePrice, SaleRPrice, Discount, RDiscount, (VATPrice - VATRPrice) * @NerkhTax / @SumNerkh AS VATPrice, (VATPrice - VATRPrice) * @NerkhVat / @SumNerkh AS AvzPrice,
			BargashtType_Id, (SalePrice - SaleRPrice) AS Price_Id, Discount - RDiscount AS Discount_Id, (VATPrice - VATRPrice) * @NerkhTax / @SumNerkh AS TaxPrice_Id, (VatPrice - VatRPrice) * @NerkhVat / @SumNerkh AS AvzPrice_Id
		  FROM #tmpSale
		  WHERE SalePrice - Discount - SaleRPrice + RDiscount < @BasePrice
		  UNION ALL
		  SELECT 0 AS SalePrice, 0 AS SaleRPrice, 0 AS Discount, 0 AS RDiscount, 0 AS VATPrice, 0 AS AvzPrice, 0 AS BargashtType_Id, 0 AS Price_Id, 0 AS Discount_Id, 0 AS TaxPrice_Id, 0 AS AvzPrice_Id
		  FROM #tmpSale) AS Sayer
	GROUP BY BargashtType_Id
	DROP TABLE #tmpSale
END";
            // This is the last of the five batches. None of the procedures is called here; they
            // only run when the reports ask for them. Each per-customer procedure drops #tmpSale
            // before it ends. A temporary table created inside a procedure is also removed when
            // that procedure's scope ends, so several calls on one connection do not collide over
            // the #tmpSale or #Opers names. Each call builds these tables again from its own date
            // range and rates.
            this.ExecuteCommand(install);
        }
    }
}
