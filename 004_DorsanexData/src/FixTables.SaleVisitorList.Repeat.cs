/*
 * Installs two reporting stored procedures by sending a fixed sequence of SQL batches through
 * ExecuteCommand. Each procedure is first created with a throwaway body and then altered into its
 * real definition. usp_SaleVisitorList totals sales and returns per representative, and adds
 * pooled rows for invoices that cannot be given to a single visible representative.
 * usp_SaleVisitorDetail lists the individual invoices behind one of those rows, and its IF tests
 * compare against the same fixed placeholder IDs the list emits, so the two definitions must
 * change together. Both procedures stage links and invoice lines in temporary tables, filter them
 * by branch, fiscal year, date range and optional customer group, and drop the tables before
 * returning.
 */
using System.Configuration.Provider;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs four batches in a fixed order: create the list procedure, then alter it, then
        /// create the detail procedure, then alter it. Each ALTER depends on the CREATE before it
        /// having left a procedure of that name in the database. The method takes no input, returns
        /// nothing and reads no result set. Whether a failing batch stops the remaining ones
        /// depends on ExecuteCommand.
        /// </summary>
        private void SaleVisitorList()
        {
            // Placeholder body that only selects from SaleFactorMaster. It exists so that the
            // ALTER batch below has a procedure to replace, and it is overwritten as soon as that
            // batch runs. On a database where usp_SaleVisitorList already exists, SQL Server
            // rejects this CREATE. In that case the ALTER still applies the current definition, as
            // long as the error does not stop the method.
            string query = @"CREATE PROCEDURE [dbo].[usp_SaleVisitorList]
AS
SELECT * FROM SaleFactorMaster";
            // SQL Server requires CREATE PROCEDURE and ALTER PROCEDURE to be the first statement
            // of their batch. For that reason each definition is sent as its own command instead
            // of being joined with the next one into a single string.
            ExecuteCommand(query);
            // The real list definition. #UserToVisitor holds the representatives linked to
            // @GuCode. The no_Permision tables hold every invoice-to-representative link, while
            // #visitors and #visitors2 keep only links to those permitted representatives.
            // #Tvisitors keeps invoices with exactly one permitted link, so #TakVisitors gives
            // each such invoice one owner. For example, an invoice linked to A and B, where only A
            // is permitted, counts as A's alone. #Factors and #RetFactors hold detail lines from
            // branches returned by fun_Branches(@GuCode), within @FinancialYear and the date
            // range. A NULL @GCustomerGroupId turns off the customer group test.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleVisitorList]
(
	@GuCode uniqueidentifier,
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@GCustomerGroupId uniqueidentifier
)
AS
BEGIN
	SELECT DISTINCT GVisitorID INTO #UserToVisitor FROM [UserToVisitor] WHERE GuCode = @GuCode

	SELECT GSaleFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors_no_Permision
	FROM SaleFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID

	SELECT GSaleFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors
	FROM SaleFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID INNER JOIN
		#UserToVisitor On #UserToVisitor.GVisitorID = allV.GVisitorID

	SELECT GSaleReturnFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors_no_Permision2
	FROM SaleReturnFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID

	SELECT GSaleReturnFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors2
	FROM SaleReturnFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID INNER JOIN
		#UserToVisitor On #UserToVisitor.GVisitorID = allV.GVisitorID

	SELECT GSaleFactorId, COUNT(*) AS CNT Into #Tvisitors FROM #visitors GROUP BY GSaleFactorId HAVING COUNT(*) = 1
	SELECT GSaleReturnFactorId, COUNT(*) AS CNT Into #Tvisitors2 FROM #visitors2 GROUP BY GSaleReturnFactorId HAVING COUNT(*) = 1

	SELECT v.GSaleFactorId, v.GVisitorID, v.VizitorCode, v.VizitorName INTO #TakVisitors
	FROM #visitors v INNER JOIN #Tvisitors tv On v.GSaleFactorId = tv.GSaleFactorId

	SELECT v.GSaleReturnFactorId, v.GVisitorID, v.VizitorCode, v.VizitorName INTO #TakVisitors2
	FROM #visitors2 v INNER JOIN #Tvisitors2 tv On v.GSaleReturnFactorId = tv.GSaleReturnFactorId

	SELECT  sd.GSaleFactorMasterID, sd.Quantity, sd.UnitPrice, sd.OtherCost, sd.Discount, sd.OtherCost_Koli, sd.Discount_Koli, Ks.SCALE * sd.Quantity AS KalaScale
	INTO #Factors
	FROM  dbo.SaleFactorMaster s INNER JOIN
		dbo.SaleFactorDetail sd ON s.GSaleFactorMasterID = sd.GSaleFactorMasterID INNER JOIN
		dbo.View_KalaService KS ON sd.GKalaID = KS.GKalaID INNER JOIN
		dbo.fun_Branches(@GuCode) AS Brnach ON s.GBranchID = Brnach.GBranchId
	WHERE s.AccYear = @FinancialYear AND s.SaleFactorDate Between @FromDate AND @ToDate
		AND (s.GCustomerID In (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupID = @GCustomerGroupID) OR @GCustomerGroupID IS NULL)

	SELECT  sd.GSaleReturnFactorMasterID, sd.Quantity, sd.UnitPrice, sd.OtherCost, sd.Discount, sd.OtherCost_Koli, sd.Discount_Koli, Ks.SCALE * sd.Quantity AS KalaScale
	INTO #RetFactors
	FROM  dbo.SaleReturnFactorMaster s INNER JOIN
		dbo.SaleReturnFactorDetail sd ON s.GSaleReturnFactorMasterID = sd.GSaleReturnFactorMasterID INNER JOIN
		dbo.View_KalaService KS ON sd.GKalaID = KS.GKalaID INNER JOIN
		dbo.fun_Branches(@GuCode) AS Brnach ON s.GBranchID = Brnach.GBranchId
	WHERE s.AccYear = @FinancialYear AND s.SaleReturnFactorDate Between @FromDate AND @ToDate
		AND (s.GCustomerID In (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupID = @GCustomerGroupID) OR @GCustomerGroupID IS NULL)

	SELECT GVisitorID, VizitorCode AS [کد بازاریاب], VizitorName AS [نام بازاریاب], SUM(vCount) AS [تعداد فاکتورهای فروش], SUM(KalaScale) AS [وزن فروش],
		ISNULL(SUM(Quantity), 0) AS [تعداد اقلام فروش], ISNULL(SUM(SumPrice),0) AS [مبلغ فروش], ISNULL(SUM(Discount + Discount_Koli), 0) AS [کسور فاکتور],
		ISNULL(SUM(SumPriceWithDis),0) AS [فروش با کسور], ISNULL(SUM(OtherCost + OtherCost_Koli),0) AS [مبلغ اضافات], ISNULL(SUM(SumAllFactor),0) AS [جمع کل فروش],
		ISNULL(SUM(VMCount), 0) AS [تعداد فاکتورهای مرجوعی], SUM(MKalaScale) AS [وزن مرجوعی], ISNULL(SUM(MQuantity), 0) AS [تعداد اقلام مرجوعی], ISNULL(SUM(MSumPrice), 0) AS [مبلغ مرجوعی],
		ISNULL(SUM(RDiscount + Discount_RKoli), 0) AS [کسور مرجوعی], ISNULL(SUM(RetSumPriceWithDis),0) AS [مرجوعی با کسور], ISNULL(SUM(ROtherCost + OtherCost_RKoli),0) AS [مبلغ اضافات مرجوعی], ISNULL(SUM(RetSumAllFactor),0) AS [جمع کل مرجوعی],
		ISNULL(SUM(vCount), 0) - ISNULL(SUM(VMCount), 0) AS [تعداد خالص فاکتور فروش], (SUM(KalaScale) - SUM(MKalaScale)) AS [وزن خالص فروش],
		ISNULL(SUM(Quantity), 0) - ISNULL(SUM(MQuantity), 0) AS [تعداد خالص اقلام فروش], SUM(SumAllFactor) - SUM(RetSumAllFactor) AS [مبلغ خالص فروش]
	FROM (
		SELECT v.GVisitorID, v.VizitorCode, v.VizitorName, 1 AS vCount, 0 AS VMCount,
			SUM(f.Quantity * f.UnitPrice) AS SumPrice, SUM(f.Discount) AS Discount, SUM(f.Discount_Koli) AS Discount_Koli, SUM(f.OtherCost) AS OtherCost, SUM(f.OtherCost_Koli) AS OtherCost_Koli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS SumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS SumAllFactor,
			SUM(Quantity) AS Quantity, SUM(KalaScale) AS KalaScale, 0 AS MSumPrice, 0 AS RDiscount, 0 AS Discount_RKoli, 0 AS ROtherCost, 0 AS OtherCost_RKoli, 0 AS RetSumPriceWithDis, 0 AS RetSumAllFactor, 0 AS MKalaScale, 0 AS MQuantity
		FROM #Factors f INNER JOIN #TakVisitors v ON f.GSaleFactorMasterID = v.GSaleFactorId
		WHERE v.GVisitorID IN (SELECT GVisitorID FROM TmpVisitor) OR (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleFactorMasterID, v.GVisitorID, v.VizitorCode, v.VizitorName
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000000' AS GVisitorID, '0000' AS VizitorCode, N'فاقد بازاریاب' AS VizitorName, 1 AS vCount, 0 AS VMCount,
			SUM(f.Quantity * f.UnitPrice) AS SumPrice, SUM(f.Discount) AS Discount, SUM(f.Discount_Koli) AS Discount_Koli, SUM(f.OtherCost) AS OtherCost, SUM(f.OtherCost_Koli) AS OtherCost_Koli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS SumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS SumAllFactor,
			SUM(Quantity) AS Quantity, SUM(KalaScale) AS KalaScale, 0 AS MSumPrice, 0 AS RDiscount, 0 AS Discount_RKoli, 0 AS ROtherCost, 0 AS OtherCost_RKoli, 0 AS RetSumPriceWithDis, 0 AS RetSumAllFactor, 0 AS MKalaScale, 0 AS MQuantity
		FROM #Factors f
		WHERE GSaleFactorMasterID NOT IN (SELECT GSaleFactorId FROM #visitors_no_Permision) AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleFactorMasterID
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000002' AS GVisitorID, '----' AS VizitorCode, N'عدم دسترسی به بازاریاب' AS VizitorName, 1 AS vCount, 0 AS VMCount,
			SUM(f.Quantity * f.UnitPrice) AS SumPrice, SUM(f.Discount) AS Discount, SUM(f.Discount_Koli) AS Discount_Koli, SUM(f.OtherCost) AS OtherCost, SUM(f.OtherCost_Koli) AS OtherCost_Koli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS SumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS SumAllFactor,
			SUM(Quantity) AS Quantity, SUM(KalaScale) AS KalaScale, 0 AS MSumPrice, 0 AS RDiscount, 0 AS Discount_RKoli, 0 AS ROtherCost, 0 AS OtherCost_RKoli, 0 AS RetSumPriceWithDis, 0 AS RetSumAllFactor, 0 AS MKalaScale, 0 AS MQuantity
		FROM #Factors f
		WHERE GSaleFactorMasterID NOT IN (SELECT GSaleFactorId FROM #visitors)
			AND GSaleFactorMasterID IN (SELECT GSaleFactorId FROM #visitors_no_Permision)
			AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleFactorMasterID
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000001' AS GVisitorID, 'xXXx' AS VizitorCode, N'بیش از یک بازاریاب' AS VizitorName, 1 AS vCount, 0 AS VMCount,
			SUM(f.Quantity * f.UnitPrice) AS SumPrice, SUM(f.Discount) AS Discount, SUM(f.Discount_Koli) AS Discount_Koli, SUM(f.OtherCost) AS OtherCost, SUM(f.OtherCost_Koli) AS OtherCost_Koli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS SumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS SumAllFactor,
			SUM(Quantity) AS Quantity, SUM(KalaScale) AS KalaScale, 0 AS MSumPrice, 0 AS RDiscount, 0 AS Discount_RKoli, 0 AS ROtherCost, 0 AS OtherCost_RKoli, 0 AS RetSumPriceWithDis, 0 AS RetSumAllFactor, 0 AS MKalaScale, 0 AS MQuantity
		FROM #Factors f
		WHERE GSaleFactorMasterID IN (SELECT GSaleFactorId FROM #visitors)
			AND GSaleFactorMasterID NOT IN (SELECT GSaleFactorId FROM #TakVisitors)
			 AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleFactorMasterID
		UNION ALL
		SELECT v.GVisitorID, v.VizitorCode, v.VizitorName, 0 AS vCount, 1 AS VMCount, 0 AS SumPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS OtherCost, 0 AS OtherCost_Koli, 0 AS SumPriceWithDis, 0 AS SumAllFactor, 0 AS Quantity, 0 AS KalaScale,
			SUM(f.Quantity * f.UnitPrice) AS MSumPrice, SUM(f.Discount) AS RDiscount, SUM(f.Discount_Koli) AS Discount_RKoli, SUM(f.OtherCost) AS ROtherCost, SUM(f.OtherCost_Koli) AS OtherCost_RKoli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS RetSumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS RetSumAllFactor,
			SUM(KalaScale) AS MKalaScale, SUM(Quantity) AS MQuantity
		FROM #RetFactors f INNER JOIN #TakVisitors2 v ON f.GSaleReturnFactorMasterID = v.GSaleReturnFactorId
		WHERE v.GVisitorID IN (SELECT GVisitorID FROM TmpVisitor) OR (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleReturnFactorMasterID, v.GVisitorID, v.VizitorCode, v.VizitorName
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000000' AS GVisitorID, '0000' AS VizitorCode, N'فاقد بازاریاب' AS VizitorName, 0 AS vCount, 1 AS VMCount,
			0 AS SumPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS OtherCost, 0 AS OtherCost_Koli, 0 AS SumPriceWithDis, 0 AS SumAllFactor, 0 AS Quantity, 0 AS KalaScale,
			SUM(f.Quantity * f.UnitPrice) AS MSumPrice, SUM(f.Discount) AS RDiscount, SUM(f.Discount_Koli) AS Discount_RKoli, SUM(f.OtherCost) AS ROtherCost, SUM(f.OtherCost_Koli) AS OtherCost_RKoli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS RetSumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS RetSumAllFactor,
			SUM(KalaScale) AS MKalaScale, SUM(Quantity) AS MQuantity
		FROM #RetFactors f
		WHERE GSaleReturnFactorMasterID NOT IN (SELECT GSaleReturnFactorId FROM #visitors_no_Permision2)
			AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleReturnFactorMasterID
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000002' AS GVisitorID, '----' AS VizitorCode, N'عدم دسترسی به بازاریاب' AS VizitorName, 0 AS vCount, 1 AS VMCount,
			0 AS SumPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS OtherCost, 0 AS OtherCost_Koli, 0 AS SumPriceWithDis, 0 AS SumAllFactor, 0 AS Quantity, 0 AS KalaScale,
			SUM(f.Quantity * f.UnitPrice) AS MSumPrice, SUM(f.Discount) AS RDiscount, SUM(f.Discount_Koli) AS Discount_RKoli, SUM(f.OtherCost) AS ROtherCost, SUM(f.OtherCost_Koli) AS OtherCost_RKoli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS RetSumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS RetSumAllFactor,
			SUM(KalaScale) AS MKalaScale, SUM(Quantity) AS MQuantity
		FROM #RetFactors f
		WHERE GSaleReturnFactorMasterID NOT IN (SELECT GSaleReturnFactorId FROM #visitors2)
			AND GSaleReturnFactorMasterID IN (SELECT GSaleReturnFactorId FROM #visitors_no_Permision2)
			AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleReturnFactorMasterID
		UNION ALL
		SELECT '00000000-0000-0000-0000-000000000001' AS GVisitorID, 'xXXx' AS VizitorCode, N'بیش از یک بازاریاب' AS VizitorName, 0 AS vCount, 1 AS VMCount,
			0 AS SumPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS OtherCost, 0 AS OtherCost_Koli, 0 AS SumPriceWithDis, 0 AS SumAllFactor, 0 AS Quantity, 0 AS KalaScale,
			SUM(f.Quantity * f.UnitPrice) AS MSumPrice, SUM(f.Discount) AS RDiscount, SUM(f.Discount_Koli) AS Discount_RKoli, SUM(f.OtherCost) AS ROtherCost, SUM(f.OtherCost_Koli) AS OtherCost_RKoli,
			SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli) AS RetSumPriceWithDis, SUM(f.Quantity * f.UnitPrice - f.Discount - f.Discount_Koli + f.OtherCost + f.OtherCost_Koli) AS RetSumAllFactor,
			SUM(KalaScale) AS MKalaScale, SUM(Quantity) AS MQuantity
		FROM #RetFactors f
		WHERE GSaleReturnFactorMasterID IN (SELECT GSaleReturnFactorId FROM #visitors2)
			AND GSaleReturnFactorMasterID NOT IN (SELECT GSaleReturnFactorId FROM #TakVisitors2)
			AND (SELECT COUNT(*) FROM TmpVisitor) = 0
		GROUP BY f.GSaleReturnFactorMasterID
		) AS AllFact
	GROUP BY GVisitorID, VizitorCode, VizitorName
	HAVING ISNULL(SUM(Quantity), 0) > 0
	ORDER BY VizitorCode, VizitorName
	Drop Table #UserToVisitor
	Drop Table #visitors
	Drop Table #Tvisitors
	Drop Table #Takvisitors
	Drop Table #Factors
	Drop Table #RetFactors
	Drop Table #TakVisitors2
	Drop Table #Tvisitors2
	Drop Table #visitors2
END";
            ExecuteCommand(query);

            // Same stub-then-alter step for the detail procedure. The placeholder body here is
            // replaced by the ALTER batch sent next.
            query = @"CREATE PROCEDURE [dbo].[usp_SaleVisitorDetail]
AS
SELECT * FROM SaleFactorMaster";
            // Must run before the ALTER below. Without it, ALTER PROCEDURE fails on a database
            // where usp_SaleVisitorDetail does not yet exist.
            ExecuteCommand(query);
            // Detail definition for one representative row of usp_SaleVisitorList. Unlike the
            // list, #visitors and #visitors2 take every link without the UserToVisitor
            // restriction, so single and multiple ownership are decided over all representatives.
            // #Factors keeps all sales and sums their lines per invoice, with cancelled (status 3)
            // invoices listed at zero amounts.
            // #RetFactors does the same for returns, but multiplies amounts, quantities and
            // weights by -1 and fixes status code 4, so summing a mixed result nets returns
            // against sales. Both tables must keep the same column count and order, with returns
            // supplying constants for the five description columns, because the branches below
            // join them with UNION ALL.
            query = @"ALTER PROCEDURE [dbo].[usp_SaleVisitorDetail]
(
	@GuCode uniqueidentifier,
	@GVisitorID uniqueidentifier,
	@FinancialYear int,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@GCustomerGroupId uniqueidentifier
)
AS
BEGIN
	SELECT GSaleFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors
	FROM SaleFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID
	--WHERE sfv.GVisitorID = @GVisitorID

	SELECT GSaleReturnFactorId, allV.GVisitorID, allV.VizitorCode, allV.VizitorName INTO #visitors2
	FROM SaleReturnFactorToVisitor sfv INNER JOIN
		View_AllVisitors AS allV On sfv.GVisitorID = allV.GVisitorID
	--WHERE sfv.GVisitorID = @GVisitorID

	SELECT GSaleFactorId, COUNT(*) AS CNT Into #Tvisitors FROM #visitors GROUP BY GSaleFactorId HAVING COUNT(*) = 1
	SELECT GSaleReturnFactorId, COUNT(*) AS CNT Into #Tvisitors2 FROM #visitors2 GROUP BY GSaleReturnFactorId HAVING COUNT(*) = 1

	SELECT v.GSaleFactorId, v.GVisitorID, v.VizitorCode, v.VizitorName INTO #TakVisitors
	FROM #visitors v INNER JOIN #Tvisitors tv On v.GSaleFactorId = tv.GSaleFactorId

	SELECT v.GSaleReturnFactorId, v.GVisitorID, v.VizitorCode, v.VizitorName INTO #TakVisitors2
	FROM #visitors2 v INNER JOIN #Tvisitors2 tv On v.GSaleReturnFactorId = tv.GSaleReturnFactorId

	SELECT s.GSaleFactorMasterID, s.AtfNo AS عطف, s.SaleFactorNo AS [شماره فاکتور], s.SaleFactorDate AS تاریخ, s.CustNo AS [کد مشتری], s.CustName AS [نام مشتری],
		CASE s.SaleFactorStatusCode WHEN 3 THEN N'ابطالی' ELSE N'فاکتور فروش' END AS وضعیت, s.SaleFactorDesc AS شرح,
		CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(sd.Quantity * sd.UnitPrice) END AS [جمع اقلام],
        CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(ISNULL(sd.OtherCost + sd.OtherCost_Koli, 0)) END AS اضافات,
		CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(ISNULL(sd.Discount + sd.Discount_Koli, 0)) END AS کسورات,
        CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(sd.Quantity) END AS [تعداد اقلام],
		CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(ks.SCALE * sd.Quantity) END AS [وزن فروش],
        CASE s.SaleFactorStatusCode WHEN 3 THEN 0 ELSE SUM(sd.Quantity * sd.UnitPrice + ISNULL(sd.OtherCost, 0) + ISNULL(sd.OtherCost_Koli, 0) - ISNULL(sd.Discount, 0) - ISNULL(sd.Discount_Koli, 0)) END AS [جمع کل فاکتور],
        Cr.uName AS [ایجاد کننده], Lu.uName AS [آخرین ویرایش کننده], s.SaleFactorDescript1 AS [شرح 1], s.SaleFactorDescript2 AS [شرح 2],
        s.SaleFactorDescript3 AS [شرح 3], s.SaleFactorDescript4 AS [شرح 4], s.SaleFactorDescript5 AS [شرح 5], s.[Address] AS آدرس,
        s.Phone AS تلفن, s.Mobile AS موبایل, s.FaxNo AS فکس, s.CityTelCode AS [کد شهر], s.ProvinceName AS استان, s.CityNameFarsi AS [نام شهر], s.SaleFactorStatusCode
	INTO #Factors
	FROM dbo.View_SaleFactorMaster s INNER JOIN
		dbo.SaleFactorDetail sd ON s.GSaleFactorMasterID = sd.GSaleFactorMasterID INNER JOIN
		dbo.View_KalaService ks ON sd.GKalaID = ks.GKalaID INNER JOIN
		dbo.fun_Branches(@GuCode) AS Brnach ON s.GBranchID = Brnach.GBranchId LEFT OUTER JOIN
		TUA_User AS Cr ON s.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
		TUA_User AS Lu ON s.GLastUpdatedBy = Lu.GuCode
	WHERE s.AccYear = @FinancialYear AND s.SaleFactorDate Between @FromDate AND @ToDate
		AND (s.GCustomerID In (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupID = @GCustomerGroupID) OR @GCustomerGroupID IS NULL)
	GROUP BY s.GSaleFactorMasterID, s.AtfNo, s.SaleFactorNo, s.SaleFactorDate, s.CustNo, s.CustName, SaleFactorStatusCode, s.SaleFactorDesc,
		Cr.uName, Lu.uName, s.SaleFactorDescript1, s.SaleFactorDescript2, s.SaleFactorDescript3, s.SaleFactorDescript4, s.SaleFactorDescript5, s.[Address],
        s.Phone, s.Mobile, s.FaxNo, s.CityTelCode, s.ProvinceName, s.CityNameFarsi

	SELECT s.GSaleReturnFactorMasterID, s.AtfNo AS عطف, s.SaleReturnFactorNo AS [شماره فاکتور], s.SaleReturnFactorDate AS تاریخ, s.CustNo AS [کد مشتری], s.CustName AS [نام مشتری],
		N'فاکتور برگشت از فروش' AS وضعیت, s.SaleReturnFactorDesc AS شرح, -1 * SUM(sd.Quantity * sd.UnitPrice) AS [جمع اقلام],
        -1 * SUM(ISNULL(sd.OtherCost + sd.OtherCost_Koli, 0)) AS اضافات, -1 * SUM(ISNULL(sd.Discount + sd.Discount_Koli, 0)) AS کسورات, -1 * SUM(sd.Quantity) AS [تعداد اقلام],
		-1 * SUM(ks.SCALE * sd.Quantity) AS [وزن فروش], -1 * SUM(sd.Quantity * sd.UnitPrice + ISNULL(sd.OtherCost, 0) + ISNULL(sd.OtherCost_Koli, 0) - ISNULL(sd.Discount, 0) - ISNULL(sd.Discount_Koli, 0)) AS [جمع کل فاکتور],
        Cr.uName AS [ایجاد کننده], Lu.uName AS [آخرین ویرایش کننده], N'' AS [شرح 1], N'' AS [شرح 2], N'' AS [شرح 3], N'' AS [شرح 4], N'' AS [شرح 5], s.[Address] AS آدرس,
        s.Phone AS تلفن, s.Mobile AS موبایل, s.FaxNo AS فکس, s.CityTelCode AS [کد شهر], s.ProvinceName AS استان, s.CityNameFarsi AS [نام شهر], 4 AS SaleFactorStatusCode
	INTO #RetFactors
	FROM  dbo.View_SaleReturnFactorMaster s INNER JOIN
		dbo.SaleReturnFactorDetail sd ON s.GSaleReturnFactorMasterID = sd.GSaleReturnFactorMasterID INNER JOIN
		dbo.View_KalaService ks ON sd.GKalaID = ks.GKalaID INNER JOIN
		dbo.fun_Branches(@GuCode) AS Brnach ON s.GBranchID = Brnach.GBranchId LEFT OUTER JOIN
		TUA_User AS Cr ON s.GCreatedBy = Cr.GuCode LEFT OUTER JOIN
		TUA_User AS Lu ON s.GLastUpdatedBy = Lu.GuCode
	WHERE s.AccYear = @FinancialYear AND s.SaleReturnFactorDate Between @FromDate AND @ToDate
		AND (s.GCustomerID In (SELECT GCustomerID FROM Customer2Group WHERE GCustomerGroupID = @GCustomerGroupID) OR @GCustomerGroupID IS NULL)
	GROUP BY s.GSaleReturnFactorMasterID, s.AtfNo, s.SaleReturnFactorNo, s.SaleReturnFactorDate, s.CustNo, s.CustName, SaleReturnFactorStatusCode, s.SaleReturnFactorDesc,
		Cr.uName, Lu.uName, s.[Address], s.Phone, s.Mobile, s.FaxNo, s.CityTelCode, s.ProvinceName, s.CityNameFarsi

	IF @GVisitorID = '00000000-0000-0000-0000-000000000000' -- فاقد بازاریاب
	BEGIN
		SELECT N'فاقد بازاریاب' AS [نام بازاریاب], 0 AS [درصد پورسانت], 0 AS [مبلغ پورسانت], *
		FROM #Factors
		WHERE GSaleFactorMasterID NOT IN (SELECT GSaleFactorId FROM #visitors)
		UNION ALL
		SELECT N'فاقد بازاریاب' AS [نام بازاریاب], 0 AS [درصد پورسانت], 0 AS [مبلغ پورسانت], *
		FROM #RetFactors
		WHERE GSaleReturnFactorMasterID NOT IN (SELECT GSaleReturnFactorId FROM #visitors2)
	END
	ELSE IF @GVisitorID = '00000000-0000-0000-0000-000000000001'  -- بیش از یک بازاریاب
	BEGIN
		SELECT Visitors AS [نام بازاریاب], [درصد پورسانت], [مبلغ پورسانت], *
		FROM #Factors INNER JOIN View_SaleFactorToVisitor ON #Factors.GSaleFactorMasterID = View_SaleFactorToVisitor.GSaleFactorId OUTER APPLY
			(SELECT SUM(Porsant) AS [درصد پورسانت], SUM(PorsantPrice) AS [مبلغ پورسانت] FROM SaleFactorToVisitor WHERE #Factors.GSaleFactorMasterID = SaleFactorToVisitor.GSaleFactorId) AS SFV
		WHERE GSaleFactorMasterID IN (SELECT GSaleFactorId FROM #visitors)
		  AND GSaleFactorMasterID NOT IN (SELECT GSaleFactorId FROM #TakVisitors)
		UNION ALL
		SELECT Visitors AS [نام بازاریاب], [درصد پورسانت], [مبلغ پورسانت], *
		FROM #RetFactors INNER JOIN View_SaleReturnFactorToVisitor ON #RetFactors.GSaleReturnFactorMasterID = View_SaleReturnFactorToVisitor.GSaleReturnFactorId OUTER APPLY
			(SELECT -1 * SUM(Porsant) AS [درصد پورسانت], -1 * SUM(PorsantPrice) AS [مبلغ پورسانت] FROM SaleReturnFactorToVisitor WHERE #RetFactors.GSaleReturnFactorMasterID = SaleReturnFactorToVisitor.GSaleReturnFactorId) AS SFV
		WHERE GSaleReturnFactorMasterID IN (SELECT GSaleReturnFactorId FROM #visitors2)
		  AND GSaleReturnFactorMasterID NOT IN (SELECT GSaleReturnFactorId FROM #TakVisitors2)
	END
	ELSE
	BEGIN
		SELECT VizitorName AS [نام بازاریاب], 0 AS [درصد پورسانت], 0 AS [مبلغ پورسانت], f.*
		FROM #Factors f INNER JOIN #TakVisitors v On f.GSaleFactorMasterID = v.GSaleFactorId OUTER APPLY
			(SELECT SUM(Porsant) AS [درصد پورسانت], SUM(PorsantPrice) AS [مبلغ پورسانت] FROM SaleFactorToVisitor WHERE f.GSaleFactorMasterID = SaleFactorToVisitor.GSaleFactorId) AS SFV
		WHERE GVisitorID = @GVisitorID
		UNION ALL
		SELECT VizitorName AS [نام بازاریاب], 0 AS [درصد پورسانت], 0 AS [مبلغ پورسانت], f.*
		FROM #RetFactors f INNER JOIN #TakVisitors2 v On f.GSaleReturnFactorMasterID = v.GSaleReturnFactorId OUTER APPLY
			(SELECT -1 * SUM(Porsant) AS [درصد پورسانت], -1 * SUM(PorsantPrice) AS [مبلغ پورسانت] FROM SaleReturnFactorToVisitor WHERE f.GSaleReturnFactorMasterID = SaleReturnFactorToVisitor.GSaleReturnFactorId) AS SFV
		WHERE GVisitorID = @GVisitorID
	END
	Drop Table #visitors
	Drop Table #Tvisitors
	Drop Table #Takvisitors
	Drop Table #Factors
	Drop Table #RetFactors
	Drop Table #TakVisitors2
	Drop Table #Tvisitors2
	Drop Table #visitors2
END";
            // In the batch just sent, @GVisitorID picks the branch, using the same placeholder IDs
            // that usp_SaleVisitorList puts in its rows. The IF branch returns invoices with no
            // representative link at all, with commission fixed at zero. The ELSE IF branch
            // returns invoices with more than one link, showing the Visitors column from the link
            // views, with commission summed over all links by OUTER APPLY and negated for returns.
            // Any other ID returns only the invoices whose single link is that representative. An
            // ID that matches no link yields an empty result rather than an error.
            ExecuteCommand(query);
        }
    }
}
