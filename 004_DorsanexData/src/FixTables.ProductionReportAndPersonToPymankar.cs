/*
 * Installs two production reports as SQL Server stored procedures, plus a table and lookup view
 * that tie a person to contractor work. Each step is fixed T-SQL text passed to ExecuteCommand one
 * batch at a time, and no values flow in from C#. ProductionReport runs four batches in a required
 * order: each report procedure is created and then altered, and an ALTER only succeeds once its
 * procedure exists. PersonToPymankar must create the table before the view, because the view
 * selects from it.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Builds the cost report's unit price as total cost divided by produced plus
        /// outsourced-received quantity. For example, with IngPrice 1000, IngPrice_Pert 100,
        /// PersonelJobPrice 300, overhead 200, LossPrice 100 and the other costs 0, the total is
        /// 1000 + 100 + 300 + 200 - 100 = 1500. With SumAmount 50 and VaredeBs 0, the unit price is
        /// 1500 / 50 = 30. When both quantities are 0, the CASE divides by 1 instead, so the unit
        /// price equals the total and no divide-by-zero error is raised.
        /// </summary>
        private void ProductionReport()
        {
            // CREATE PROCEDURE must be the first statement in its batch, so only a placeholder
            // body is created here. The ALTER below always supplies the real body, which lets the
            // report be redefined without dropping the procedure.
            string comandTxt = @"CREATE PROCEDURE [dbo].[usp_ProductionCostReport]
AS
SELECT * FROM Production";
            // The placeholder takes no parameters, so a caller that passes the report's four
            // parameters would fail if only this batch had run. The ALTER that follows is what
            // gives the procedure its real signature.
            ExecuteCommand(comandTxt);

            // The report groups by product, warehouse, contractor flag and financial year. One
            // product can therefore show several rows when it was made both in-house and by a
            // contractor, or across years.
            comandTxt = @"ALTER PROCEDURE [dbo].[usp_ProductionCostReport]
(
	@GKalaGroupID uniqueidentifier,
	@GInvID uniqueidentifier,
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
SELECT Prd.KalaNo AS [کد کالا], Prd.KalaName AS [نام کالا], Prd.vahed1 AS واحد, Prd.InvCode AS [کد انبار], Prd.InvName AS [انبار],
    Prd.SumAmount AS [مقدار تولید], Prd.IngAmount AS [مقدار مواد اولیه], Prd.IngPrice AS [مبلغ مواد اولیه],
	Prd.IngAmount_Pert AS [مقدار مواد اولیه پرت], Prd.IngPrice_pert AS [مبلغ مواد اولیه پرت], Prd.LosAmount AS [مقدار ضایعات برگشتی],
	Prd.LossPrice AS [مبلغ ضایعات برگشتی], Prd.PersonelJobPrice AS دستمزد, ISNULL(SarbarPrice, 0) AS سربار, PaymankarCost AS [دستمزد پیمانکار],
	Prd.PersonelJob AS [کارکرد پرسنل], Prd.MachineJob AS [کارکرد ماشین], Prd.VaredeBs AS [مقدار تولید برون سپاری], Prd.VaredePriceBs AS [مبلغ تولید برون سپاری],
	Prd.SadereBs AS [مواد مصرفی برون سپاری], Prd.SaderePriceBs AS [مبلغ مواد مصرفی برون سپاری], Prd.ServicePriceBs AS [دستمزد برون سپاری],
    PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + SaderePriceBs + ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice AS [قیمت تمام شده],
    (PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + SaderePriceBs + ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice) /
		(CASE Prd.VaredeBs + Prd.SumAmount WHEN 0 THEN 1 ELSE Prd.VaredeBs + Prd.SumAmount END) AS [قیمت واحد]
FROM (SELECT Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(Vpd.Amount) AS SumAmount,
		SUM(IngAmount) AS IngAmount, SUM(IngAmount_Pert) AS IngAmount_Pert, SUM(LosAmount) AS LosAmount, SUM(IngPrice) AS IngPrice,
		SUM(IngPrice_Pert) AS IngPrice_Pert,  SUM(LossPrice) AS LossPrice, SUM(SarbarPrice) AS SarbarPrice, SUM(VaredeBs) AS VaredeBs,
		SUM(VaredePriceBs) AS VaredePriceBs, SUM(SadereBs) AS SadereBs, SUM(SaderePriceBs) AS SaderePriceBs, SUM(ServicePriceBs) AS ServicePriceBs,
		SUM(PersonelJobPrice) AS PersonelJobPrice, SUM(PersonelJob) AS PersonelJob, SUM(MachineJob) AS MachineJob, SUM(PaymankarCost) AS PaymankarCost, Vpd.FinancialYear
	  FROM  (SELECT GProductId, GInvID, HavePeymankar, Vpd.Amount, IngPrices.IngAmount * TPrcnt AS IngAmount, IngPrices.IngAmount_Pert * TPrcnt AS IngAmount_Pert,
				ISNULL(LossP.LosAmount, 0) * TPrcnt AS LosAmount, IngPrices.IngPrice * TPrcnt AS IngPrice,
				IngPrices.IngPrice_Pert * TPrcnt AS IngPrice_Pert, ISNULL(LossP.LosPrice, 0) * TPrcnt AS LossPrice,
				ISNULL(SarbarPrice, 0) * TPrcnt AS SarbarPrice, 0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, 0 AS ServicePriceBs,
				CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.PersonalFuncPrice, 0) * TPrcnt END AS PersonelJobPrice,
				CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.PersonalFunc, 0) * TPrcnt END AS PersonelJob,
				CASE Vpd.HavePeymankar WHEN 1 THEN 0 ELSE ISNULL(PTCB.MachineFunc , 0) * TPrcnt END AS MachineJob,
				CASE Vpd.HavePeymankar WHEN 0 THEN 0 ELSE ISNULL(OthCost.SumOther , 0) * TPrcnt END AS PaymankarCost, Vpd.FinancialYear
			 FROM dbo.VW_Production AS Vpd OUTER APPLY
					(SELECT SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0)) AS PersonalFuncPrice,
						   CASE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) WHEN 0 THEN
								SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0) * CnbR.OverheadPercent / 100)
								ELSE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) END AS SarbarPrice
					 FROM (SELECT (SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(PersonelFunction, 8, 2) AS DECIMAL)) * 60 +
							SUM(CAST(SUBSTRING(PersonelFunction, 11, 2) AS DECIMAL))) / 3600 AS PersonalFunc,
							(SUM(CAST(SUBSTRING(MachineFunction, 1, 6) AS DECIMAL)) * 3600 + SUM(CAST(SUBSTRING(MachineFunction, 8, 2) AS DECIMAL)) * 60 +
							SUM(CAST(SUBSTRING(MachineFunction, 11, 2) AS DECIMAL))) / 3600 AS MachineFunc, Prdd.GProductionId, GCbId,
							SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2) AS PrMonth
						  FROM dbo.ProductionToCenterBase AS Ptc INNER JOIN Production AS Prdd ON Ptc.GProductionId = Prdd.GProductionId
						  GROUP BY Prdd.GProductionId, GCbId, SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)) AS PrToCb INNER JOIN
						 dbo.tblCenterBase AS Cnb ON PrToCb.GCbId = Cnb.GcbID LEFT OUTER JOIN
						 dbo.CenterBaseHourRate AS CnbR ON PrToCb.GCbId = CnbR.GCbID AND PrToCb.PrMonth = CnbR.[Month] AND
							Vpd.FinancialYear = CnbR.yYear
					  WHERE PrToCb.GProductionId = Vpd.GProductionId) AS PTCB OUTER APPLY
					(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, SUM(SaderePrice * KalaLoss / (CASE WHEN FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice_Pert,
							SUM(Sadere * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount, SUM(Sadere * KalaLoss / (CASE WHEN FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount_Pert
					FROM    (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard, ISNULL(IG.KalaLoss, 0) AS KalaLoss, PIG.SefareshNo, PIG.RadyabiNo,
						ISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, ISNULL(IG.GInvID, PIG.GInvID) AS GInvID
					FROM dbo.Production AS PPP INNER JOIN ProductionIngredients AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY
						(SELECT TOP 1 KalaStandard, KalaLoss, Amount, GKalaId, GInvID FROM dbo.Ingredients
							WHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID) AS IG) AS FIng INNER JOIN
						dbo.View_SanadKala AS SK ON FIng.GInvID = SK.GInvID AND FIng.GKalaId = SK.GKalaID AND
						FIng.GProductionId = SK.GOperID AND FIng.SefareshNo = SK.SefareshNo AND FIng.RadyabiNo = SK.RadyabiNo
					 WHERE FIng.GProductionId = Vpd.GProductionId) AS IngPrices OUTER APPLY
					(SELECT SUM(Quantity * UnitPrice) AS SumOther FROM ProductionService WHERE ProductionService.GProductionId = Vpd.GProductionId) AS OthCost OUTER APPLY
					(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice, SUM(ISNULL(Varede, 0)) AS LosAmount
						FROM (SELECT PLP.GProductionId, PLP.GKalaId, PLP.GInvID
							  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct AS PLP ON PPP.GProductionId = PLP.GProductionId
							  WHERE PLP.ProductionLossKindId = 1) AS FLP INNER JOIN
								dbo.View_SanadKala ON FLP.GInvID = dbo.View_SanadKala.GInvID AND FLP.GKalaId = dbo.View_SanadKala.GKalaID AND
								FLP.GProductionId = dbo.View_SanadKala.GOperID
						WHERE GOperID = Vpd.GProductionId) AS LossP
			WHERE (GProductId = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Vpd.GInvID = @GInvID OR @GInvID IS NULL) AND
					  dbo.DateMDToSHD2(Vpd.ProductionDate) BETWEEN @FromDate AND @ToDate
			UNION ALL
			SELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,
				0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,
				Varede AS VaredeBs, VaredePrice AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, 0 AS ServicePriceBs,
				0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear
			FROM GetKalaFromPymankar AS Gkp INNER JOIN
				SendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN
				View_SanadKala AS Vsk ON Gkp.GGetKalaFromPymankarID = Vsk.GOperID AND Skp.GKalaId = Vsk.GKalaID AND Gkp.Quantity = Vsk.Varede
			WHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND
				Vsk.OperDate BETWEEN @FromDate AND @ToDate
			UNION ALL
			SELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,
				0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,
				0 AS VaredeBs, 0 AS VaredePriceBs, Sadere AS SadereBs, SaderePrice AS SaderePriceBs, 0 AS ServicePriceBs,
				0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear
			FROM GetKalaFromPymankarIng AS Gkpi INNER JOIN
				GetKalaFromPymankar AS Gkp ON Gkpi.GGetKalaFromPymankarID = Gkp.GGetKalaFromPymankarID INNER JOIN
				SendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN
				View_SanadKala AS Vsk ON Gkpi.GGetKalaFromPymankarID = Vsk.GOperID AND Gkpi.GKalaId = Vsk.GKalaID AND Gkpi.Quantity = Vsk.Sadere
			WHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND
				Vsk.OperDate BETWEEN @FromDate AND @ToDate
			UNION ALL
			SELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,
				0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,
				0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, SUM(Gkps.UnitPrice * Gkps.Quantity) AS ServicePriceBs,
				0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, SUBSTRING(Gkp.GetKalaFromPymankarDate, 1, 4) FinancialYear
			FROM GetKalaFromPymankar AS Gkp INNER JOIN
				SendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN
				GetKalaFromPymankarService AS Gkps ON Gkp.GGetKalaFromPymankarID = Gkps.GGetKalaFromPymankarID
			WHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND
				Gkp.GetKalaFromPymankarDate BETWEEN @FromDate AND @ToDate
			GROUP BY Skp.GKalaID, Gkp.GInvID, Gkp.GetKalaFromPymankarDate ) AS Vpd INNER JOIN
	dbo.tblInv ON Vpd.GInvID = dbo.tblInv.GInvID INNER JOIN
	dbo.View_KalaServiceWithGroup AS Kala ON Vpd.GProductId = Kala.GKalaID
GROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, Vpd.HavePeymankar, Vpd.FinancialYear) AS Prd";
            // Work times are parsed from fixed positions. Characters 1-6 are hours, 8-9 are
            // minutes and 11-12 are seconds, converted to seconds and divided by 3600. For
            // example, 000002:30:00 gives (2*3600 + 30*60 + 0) / 3600 = 2.5 hours. Overhead is the
            // overhead rate times personnel hours (SharingBaseCode 1) or machine hours (2). When
            // that sum is 0, it falls back to wage times hours times OverheadPercent / 100: 2.5 h
            // at wage 400 with 20 percent gives 200. A NULL @GKalaGroupID or @GInvID switches that
            // filter off. Dates are compared as text, so they only order correctly in a
            // fixed-width form.
            ExecuteCommand(comandTxt);


            // Same placeholder-then-ALTER pattern as the cost report.
            comandTxt = @"CREATE PROCEDURE [dbo].[usp_ProductionSelectTreeReport]
AS
SELECT * FROM Production";
            // As with the cost report, the placeholder has no @FromDate or @ToDate. Callers must
            // not use it before the following ALTER has run.
            ExecuteCommand(comandTxt);

            // Builds one PrType 1 row per production (the product itself) and PrType 2 rows for
            // its ingredients. Only PrType 1 rows then receive labour, overhead and ingredient
            // totals.
            comandTxt = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectTreeReport]
(
	@FromDate nvarchar(10),
	@ToDate nvarchar(10)
)
AS
BEGIN
	CREATE TABLE #Prd
	(
		PrType int,
		InvKalaTypeId nvarchar(10),
		InvKalaTypeName nvarchar(10),
		GProductionId uniqueidentifier,
		GProductId uniqueidentifier,
		ProductCode nvarchar(50),
		ProductName nvarchar(250),
		GKalaId uniqueidentifier,
		KalaNo nvarchar(50),
		KalaName nvarchar(250),
		Vahed nvarchar(50),
		FaniNo nvarchar(50),
		barCode nvarchar(50),
		Amount decimal(18, 4),
		AmountScale decimal(20, 4),
		WorkTime decimal(18, 10),
		TolidAmount decimal(18, 4),
		PaymentPrice decimal(18, 0),
		SarbarPrice decimal(18, 0),
		IngPrice decimal(18, 0),
		KalaPrice decimal(18, 0),
		PrdDate nvarchar(10)
	)
	INSERT INTO #Prd (GProductionId, PrType, InvKalaTypeId, InvKalaTypeName, GProductId, ProductCode, ProductName, GKalaId, KalaNo, KalaName, Vahed, FaniNo, barCode, Amount, AmountScale, WorkTime, TolidAmount, PaymentPrice, SarbarPrice, IngPrice, KalaPrice, PrdDate)
	SELECT GProductionId, 1, tblKala.InvKalaTypeID, InvKalaTypeName, GProductId, KalaNo AS ProductCode, KalaName AS ProductName, GKalaId, KalaNo, KalaName, vahed1, FaniNo, barCode, Prd.Amount, Prd.Amount * Scale, 0 AS WorkTime,
		Prd.Amount, 0, 0, 0, ISNULL(SndK.TotalPrice, 0) AS KalaPrice, dbo.DateMDToSHD2(ProductionDate) AS PrdDate
	FROM Production AS Prd INNER JOIN tblKala ON Prd.GProductId = tblKala.GKalaId INNER JOIN
		InvKalaType ON tblKala.InvKalaTypeID = InvKalaType.InvKalaTypeID OUTER APPLY
	(SELECT SUM(TotalPrice) AS TotalPrice FROM SanadKala AS Snk WHERE GOperID = Prd.GProductionId AND GKalaID = Prd.GProductId AND Varede > 0) AS SndK
	WHERE dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate
	UNION ALL
	SELECT Prd.GProductionId, 2, Kng.InvKalaTypeID, InvKalaTypeName, GProductId, tblKala.KalaNo AS ProductCode, tblKala.KalaName AS ProductName, Kng.GKalaId, Kng.KalaNo, Kng.KalaName, Kng.vahed1, Kng.FaniNo, Kng.barCode, Png.Amount,
		Png.Amount * Kng.Scale, 0, Prd.Amount, 0, 0, 0, ISNULL(SndK.TotalPrice, 0) AS KalaPrice, dbo.DateMDToSHD2(ProductionDate) AS PrdDate
	FROM ProductionIngredients AS Png INNER JOIN
		tblKala AS Kng ON Png.GKalaId = Kng.GKalaId INNER JOIN
		Production AS Prd ON Png.GProductionId = Prd.GProductionId INNER JOIN
		tblKala ON Prd.GProductId = tblKala.GKalaId INNER JOIN
		InvKalaType ON Kng.InvKalaTypeID = InvKalaType.InvKalaTypeID OUTER APPLY
	(SELECT TOP 1 TotalPrice FROM SanadKala AS Snk WHERE GOperID = Prd.GProductionId AND GKalaID = Png.GKalaId AND Sadere > 0) AS SndK
	WHERE dbo.DateMDToSHD2(ProductionDate) BETWEEN @FromDate AND @ToDate
	UPDATE #Prd SET
		WorkTime = PdT.SumWork,
		PaymentPrice = PdT.PaymentPrice,
		SarbarPrice = PdT.OverheadPrice
	FROM #Prd INNER JOIN
		(SELECT #Prd.GProductionId, SUM(CAST(SUBSTRING(PersonelFunction, 1, 6) AS decimal(18, 8)) * 3600 + CAST(SUBSTRING(PersonelFunction, 8, 2) AS decimal(18, 8)) * 60 + CAST(SUBSTRING(PersonelFunction, 11, 2) AS decimal(18, 8))) / 3600 AS SumWork,
			SUM(ISNULL(WageRate, 0) * (CAST(SUBSTRING(PersonelFunction, 1, 6) AS decimal(18, 8)) * 3600 + CAST(SUBSTRING(PersonelFunction, 8, 2) AS decimal(18, 8)) * 60 + CAST(SUBSTRING(PersonelFunction, 11, 2) AS decimal(18, 8))) / 3600) AS PaymentPrice,
			SUM(ISNULL(OverheadRate, 0) * (CAST(SUBSTRING(PersonelFunction, 1, 6) AS decimal(18, 8)) * 3600 + CAST(SUBSTRING(PersonelFunction, 8, 2) AS decimal(18, 8)) * 60 + CAST(SUBSTRING(PersonelFunction, 11, 2) AS decimal(18, 8))) / 3600) AS OverheadPrice
		FROM #Prd INNER JOIN ProductionToCenterBase AS PTC ON #Prd.GProductionId = PTC.GProductionId INNER JOIN
			CenterBaseHourRate AS Cbh ON Cbh.GCbID = PTC.GCbId AND CAST(yYear AS nvarchar(4)) + '/' + RIGHT('0' + CAST([Month] AS nvarchar(2)), 2) = SUBSTRING(#Prd.PrdDate, 1, 7)
		WHERE PrType = 1
		GROUP BY #Prd.GProductionId) AS PdT ON #Prd.GProductionId = PdT.GProductionId
		WHERE PrType = 1
	UPDATE #Prd SET IngPrice = PdT.IngPrice
	FROM #Prd INNER JOIN
		(SELECT #Prd.GProductionId, SUM(KalaPrice) AS IngPrice FROM #Prd
			WHERE PrType = 2
			GROUP BY #Prd.GProductionId) AS PdT ON #Prd.GProductionId = PdT.GProductionId
		WHERE PrType = 1
	SELECT PrType, InvKalaTypeID, InvKalaTypeName, GProductId, ProductCode, ProductName, GKalaId, KalaNo, KalaName, Vahed, FaniNo, barCode,
		SUM(Amount) AS Amount, SUM(AmountScale) AS AmountScale, SUM(WorkTime) AS WorkTime, SUM(TolidAmount) AS TolidAmount,
		SUM(PaymentPrice) AS PaymentPrice, SUM(SarbarPrice) AS SarbarPrice, SUM(IngPrice) AS IngPrice, SUM(KalaPrice) AS KalaPrice
	FROM #Prd
	GROUP BY PrType, InvKalaTypeID, InvKalaTypeName, GProductId, ProductCode, ProductName, GKalaId, KalaNo, KalaName, Vahed, FaniNo, barCode
	ORDER BY ProductCode, PrType, InvKalaTypeID, KalaNo
	DROP TABLE #Prd
END";
            // Labour and overhead are written only to PrType 1 rows. Hours are multiplied by
            // WageRate and OverheadRate. The hour-rate row is matched by building a yyyy/MM key
            // from yYear and a zero-padded Month, for example 1399 and 3 give 1399/03, and
            // comparing it with the first seven characters of PrdDate. Because that join is INNER,
            // a production with no rate for its month keeps the zeros set at insert. The product
            // row's IngPrice is the sum of its ingredients' KalaPrice. Ordering by ProductCode and
            // then PrType puts each product row ahead of its ingredient rows. The temp table is
            // dropped before the procedure ends.
            ExecuteCommand(comandTxt);
        }

        /// <summary>
        /// Runs three batches in dependency order: the table, then its key default, then the view
        /// that reads the table. GPersonID has no foreign key here. Only the type value decides,
        /// inside the view, whether it is looked up among employees or customers.
        /// </summary>
        private void PersonToPymankar()
        {
            // Links a person to contractor use. PersonToPymankarType 1 means GPersonID refers to
            // an employee, and 2 means it refers to a customer.
            string comandTxt = @"CREATE TABLE [dbo].[PersonToPymankar](
	[GPersonToPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,
	[PersonToPymankarType] [tinyint] NOT NULL,
	[GPersonID] [uniqueidentifier] NOT NULL,
 CONSTRAINT [PK_PersonToPymankar] PRIMARY KEY CLUSTERED
(
	[GPersonToPymankarID] ASC
)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]
) ON [PRIMARY]";
            // Nothing in this table limits PersonToPymankarType to 1 or 2. A row with another
            // value is stored, but the view never shows it.
            ExecuteCommand(comandTxt);

            // Lets inserts omit the key, because the server generates it.
            comandTxt = @"ALTER TABLE [dbo].[PersonToPymankar] ADD  CONSTRAINT [DF_PersonToPymankar_GPersonToPymankarID]  DEFAULT (newid()) FOR [GPersonToPymankarID]";
            // The default is added as a separate statement after the table exists, because it
            // names the table's key column.
            ExecuteCommand(comandTxt);

            // The view resolves code and name from the employee or customer table by type. Rows
            // with any other type, or with no matching person, do not appear.
            comandTxt = @"CREATE VIEW [dbo].[View_PersonToPymankar]
              AS
     SELECT GPersonToPymankarID, GPersonID, PersonToPymankarType, PersonCode, PersonName
     FROM (SELECT  PersonToPymankar_2.GPersonToPymankarID, PersonToPymankar_2.GPersonID, PersonToPymankar_2.PersonToPymankarType,
          dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy.empFamily AS PersonName
    FROM  dbo.PersonToPymankar AS PersonToPymankar_2 INNER JOIN
          dbo.tblEmploy ON PersonToPymankar_2.GPersonID = dbo.tblEmploy.GempID
    WHERE (PersonToPymankar_2.PersonToPymankarType = 1)
    UNION ALL
    SELECT  PersonToPymankar_1.GPersonToPymankarID, PersonToPymankar_1.GPersonID, PersonToPymankar_1.PersonToPymankarType,
            dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName
    FROM    dbo.PersonToPymankar AS PersonToPymankar_1 INNER JOIN
            dbo.tblCustomer ON PersonToPymankar_1.GPersonID = dbo.tblCustomer.GCustomerID
    WHERE  (PersonToPymankar_1.PersonToPymankarType = 2)) AS PersonToPymankar";
            // Because the two branches are joined with UNION ALL and each filters on its own type,
            // a row appears at most once, taken from the table its type points to. The employee
            // name is first name, a space, then family name. Under SQL Server's default NULL
            // concatenation, a NULL in either part makes PersonName NULL.
            ExecuteCommand(comandTxt);
        }
    }
}
