/*
 * Rewrites five stored procedures that produce VAT reports, sending each through ExecuteCommand in
 * this order: a purchase summary, a per-customer purchase list, a voucher-line tagging procedure,
 * a sales summary and a per-customer sales list. The tagging procedure stamps tblSanadrad lines
 * with a customer sub-detail (GSubDetailIDVAT), a VATKind and a MashmolKind, and the sales summary
 * runs it before it reads anything. Both per-customer lists pick voucher lines by the stored
 * VATKind and find the customer through GSubDetailIDVAT. Neither list runs the tagging itself, so
 * its voucher part reflects the tags already in the table. The purchase summary likewise filters
 * on the stored MashmolKind of each line.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Alters the five VAT report procedures in place. ALTER PROCEDURE fails if a procedure
        /// does not already exist. Each statement is sent alone because a procedure definition must
        /// be the only statement in its batch.
        /// </summary>
        private void EVAT_Fasli()
        {
            // Rewrites the purchase summary; its four rows come back ordered by [ردیف]. Row 1
            // reads ledger lines on the year's VAT and levy accounts from tblGlobalValue and
            // treats the net debit as 9 percent of the base. For example, a net of 450 gives 100 *
            // 450 / 9 = 5000 purchases, tax 300 and levy 150. Kinds 133, 134 and 110 count only
            // when MashmolKind is 1, and 110 also needs its voucher id listed in VatOperation.
            // Kinds 101, 102 and 138 count whatever their MashmolKind. Rows 2 and 4 take receipt
            // lines with zero VATPrice and subtract returns (OrderKindCode 2) at quantity times
            // unit price, with no discount. Row 3 splits the VAT on imports two thirds to tax and
            // one third to levy, matching the 6:3 ratio of row 1. Every branch is held to @AccYear
            // through AccYear or FinancialYear as well as the dates.
            string sql = @"ALTER PROCEDURE [dbo].[usp_BuyEVAT]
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
            // Each of the four summary rows is one aggregate with no GROUP BY, so each always
            // yields exactly one row, even when nothing matches. Rows 1, 2 and 4 wrap their sums
            // in ISNULL and show 0 in that case. Row 3 applies ISNULL inside SUM for tax and levy,
            // so with no matching import lines its tax and levy come back NULL. For example,
            // import receipts carrying VAT 900 against returns carrying 300 give 600, split into
            // tax 400 and levy 200. Row 2 takes receipts of MashmolKindCode 1 or 2, row 3 only
            // code 3, and row 4 only code 4.
            ExecuteCommand(sql);
            // Rewrites the per-customer purchase list. #Opers collects, within the range, the ids
            // of payments listed in VatOperation with OperKindCode 101, legal receipts, legal
            // petty-cash costs and legal purchase returns. Later branches read those documents
            // directly, so voucher lines whose operation is in #Opers are skipped to avoid
            // counting them twice. Voucher lines scale VAT up to a base: with the default rates 6
            // and 3, a debit of 90 gives 90 * 100 / 9 = 1000. Payment and petty-cash lines work
            // the other way: a price of 1000 gives VAT 90. Only the dates bound this procedure; it
            // takes no year.
            sql = @"ALTER PROCEDURE [dbo].[usp_BuyEVATFasli]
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
            // #tmpSale holds one row per customer and BargashtType_Id, with 0 for purchases and 1
            // for returns. A customer with both therefore gets two rows, and each row is tested
            // against @BasePrice on its own. A row whose net BuyPrice - BuyRPrice reaches
            // @BasePrice is listed with its View_Customer details. The rest are summed into one
            // aggregate row per BargashtType_Id. Net VAT is split by the rate ratio: with 6 and 3,
            // a net of 90 gives tax 60 and levy 30. The zero row added for each #tmpSale row keeps
            // an aggregate row for BargashtType_Id 0 whenever #tmpSale has any rows, even if no
            // customer falls below the threshold.
            ExecuteCommand(sql);
            // Rewrites the procedure that tags voucher lines with a customer, a tax kind and a
            // taxable kind; the sales summary runs it before reading those tags. It first resets
            // lines of kinds 131, 133, 134 and 137 in the date range to the empty GUID, VATKind 0
            // and MashmolKind 0. Because of that reset, a line whose source document is no longer
            // legal, or no longer matches a VAT account, loses its old tag on a re-run. It then
            // tags only lines posted to VAT accounts. Sales (131) and sales returns (137) take
            // those accounts from SaleElement rows flagged IsVAT or IsTAX. Purchases (133) and
            // purchase returns (134) take them from the VAT and levy accounts in tblGlobalValue
            // for @AccYear. Both sides of each join go through ISNULL with the empty GUID so that
            // a null sub-detail matches a null sub-detail; a plain equality would never match two
            // nulls. Sales of status 3 or higher are skipped, so their lines stay untagged.
            sql = @"ALTER PROCEDURE [dbo].[usp_FillEVATSanadrad]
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
            // The tagging procedure is altered before the sales summary that calls it. A failure
            // here therefore leaves the summary calling its previous definition.
            ExecuteCommand(sql);
            // Rewrites the sales summary. @AccYear is the first four characters of @FromDate cast
            // to int, so @FromDate must begin with a four-digit year. A range that runs into the
            // next year is still filtered by the first year's AccYear in rows 2 and 3. The
            // procedure runs the tagging step before reading, so calling this report also updates
            // tblSanadrad. Row 1 reads credit minus debit on the tagged lines, the reverse of the
            // purchase side: a net credit of 900 gives sales 10000, tax 600 and levy 300. Rows 2
            // and 3 subtract Discount and Discount_Koli from both sales and returns. Row 2 needs
            // OtherCost 0, while row 3 takes any.
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleEVAT]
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
            // The tagging call passes @FromDate, @ToDate and @AccYear by position, so any change
            // to the tagging procedure's parameter order or count must be matched in this call.
            // Like the purchase import row, row 3 keeps its tax and levy outside ISNULL. They
            // therefore come back NULL when no export lines match, while its amount shows 0. The
            // per-customer sales list that follows declares its dates as nvarchar(10), where the
            // other four procedures use char(10).
            ExecuteCommand(sql);
            // Rewrites the seasonal per-customer sales list; it follows the same threshold and
            // aggregate rules as the purchase list. Its parameters have no defaults, so callers
            // must pass all five. The net per row is SalePrice - Discount - SaleRPrice +
            // RDiscount. For example, a sale of 1000 with a discount of 100, minus a return of 200
            // with a discount of 20, gives 720. Discounts are kept apart from SalePrice here so
            // they can be reported in their own columns. Legal sales and returns in the range are
            // read from their invoices. Voucher lines pointing at them are excluded so they are
            // not counted twice. ISNULL(GOperID, s.GSanadId) keeps vouchers that have no
            // operation, because a null on the left of NOT IN would drop the row. The credit-side
            // branch is checked only against sales invoices and the debit-side branch only against
            // return invoices. Sales invoices with SaleFactorStatusCode of 3 or more are left out,
            // matching the tagging step. The aggregate row is typed as final consumer
            // (CustomerTaxType 8).
            sql = @"ALTER PROCEDURE [dbo].[usp_SaleEVATFasli]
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
            // No temporary table outlives these procedures, because SQL Server drops #Opers and
            // #tmpSale when the procedure ends, even without an explicit DROP.
            ExecuteCommand(sql);
        }
    }
}
