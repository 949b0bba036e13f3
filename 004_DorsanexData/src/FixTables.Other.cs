/*
 * Installs production-reporting and subcontractor database objects by passing one SQL batch at a
 * time to ExecuteCommand. Each method runs its batches in a fixed order, because every later batch
 * depends on an earlier one. A table must exist before its default constraint and before the view
 * over it. A report procedure is first created as a one-line stub and then replaced with an ALTER
 * carrying the real body. The three methods share no state beyond ExecuteCommand, and none depends
 * on objects created by another.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        private void ProductionReport()
        {
            // Placeholder body that exists only so the ALTER below has a procedure to replace; a
            // report run between the two batches would just list Production rows.
            string sQry = "CREATE PROCEDURE [dbo].[usp_ProductionCostReport]\r\nAS\r\nSELECT * FROM Production";
            ExecuteCommand(sQry);
            // Innermost derived table Vpd combines four sources with UNION ALL. The first is
            // in-house production from VW_Production, with each cost scaled by TPrcnt. The second
            // is goods received back from subcontractors (VaredeBs). The third is materials those
            // receipts consumed (SadereBs). The fourth is subcontractor service charges
            // (ServicePriceBs). The middle query sums these per item, warehouse, subcontract flag
            // and FinancialYear. The outer query computes total cost as PaymankarCost + IngPrice +
            // IngPrice_Pert + PersonelJobPrice + SaderePriceBs + ServicePriceBs + overhead -
            // LossPrice. It then divides by VaredeBs + SumAmount, using 1 when that sum is 0.
            // Example: total 1200 with SumAmount 40 and VaredeBs 10 gives a unit cost of 24.
            sQry = "ALTER PROCEDURE [dbo].[usp_ProductionCostReport]\r\n(\r\n\t@GKalaGroupID uniqueidentifier,\r\n" +
                "\t@GInvID uniqueidentifier,\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10)\r\n)\r\nAS\r\n" +
                "SELECT Prd.KalaNo AS [کد کالا], Prd.KalaName AS [نام کالا], Prd.vahed1 AS واحد, Prd.InvCode AS [کد انبار], Prd.InvName AS [انبار],\r\n" +
                "    Prd.SumAmount AS [مقدار تولید], Prd.IngAmount AS [مقدار مواد اولیه], Prd.IngPrice AS [مبلغ مواد اولیه],\r\n\tPrd.IngAmount_Pert AS " +
                "[مقدار مواد اولیه پرت], Prd.IngPrice_pert AS [مبلغ مواد اولیه پرت], Prd.LosAmount AS [مقدار ضایعات برگشتی],\r\n\tPrd.LossPrice AS " +
                "[مبلغ ضایعات برگشتی], Prd.PersonelJobPrice AS دستمزد, ISNULL(SarbarPrice, 0) AS سربار, PaymankarCost AS [دستمزد پیمانکار],\r\n\tPrd.PersonelJob AS " +
                "[کارکرد پرسنل], Prd.MachineJob AS [کارکرد ماشین], Prd.VaredeBs AS [مقدار تولید برون سپاری], Prd.VaredePriceBs AS [مبلغ تولید برون سپاری],\r\n\tPrd.SadereBs AS " +
                "[مواد مصرفی برون سپاری], Prd.SaderePriceBs AS [مبلغ مواد مصرفی برون سپاری], Prd.ServicePriceBs AS [دستمزد برون سپاری],\r\n    PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + " +
                "PersonelJobPrice + SaderePriceBs + ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice AS [قیمت تمام شده],\r\n    (PaymankarCost + Prd.IngPrice + Prd.IngPrice_Pert + PersonelJobPrice + " +
                "SaderePriceBs + ServicePriceBs + ISNULL(SarbarPrice, 0) - LossPrice) /\r\n\t\t(CASE Prd.VaredeBs + Prd.SumAmount WHEN 0 THEN 1 ELSE Prd.VaredeBs + Prd.SumAmount END) AS " +
                "[قیمت واحد], GInvID\r\nFROM (SELECT Kala.KalaNo, Kala.KalaName, Kala.vahed1, dbo.tblInv.InvCode, dbo.tblInv.InvName, SUM(Vpd.Amount) AS SumAmount,\r\n\t\t" +
                "SUM(IngAmount) AS IngAmount, SUM(IngAmount_Pert) AS IngAmount_Pert, SUM(LosAmount) AS LosAmount, SUM(IngPrice) AS IngPrice,\r\n\t\tSUM(IngPrice_Pert) AS IngPrice_Pert, " +
                " SUM(LossPrice) AS LossPrice, SUM(SarbarPrice) AS SarbarPrice, SUM(VaredeBs) AS VaredeBs,\r\n\t\tSUM(VaredePriceBs) AS VaredePriceBs, SUM(SadereBs) AS SadereBs, SUM(SaderePriceBs) AS " +
                "SaderePriceBs, SUM(ServicePriceBs) AS ServicePriceBs,\r\n\t\tSUM(PersonelJobPrice) AS PersonelJobPrice, SUM(PersonelJob) AS PersonelJob, SUM(MachineJob) AS MachineJob, SUM(PaymankarCost) AS PaymankarCost, " +
                "Vpd.FinancialYear, Vpd.GInvID\r\n\t  FROM  (SELECT GProductId, GInvID, HavePeymankar, Vpd.Amount, IngPrices.IngAmount * TPrcnt AS IngAmount, IngPrices.IngAmount_Pert * TPrcnt AS IngAmount_Pert,\r\n\t\t\t\tISNULL(LossP.LosAmount, 0) * TPrcnt AS LosAmount, IngPrices.IngPrice * TPrcnt AS IngPrice,\r\n\t\t\t\tIngPrices.IngPrice_Pert * TPrcnt AS IngPrice_Pert, ISNULL(LossP.LosPrice, 0) * TPrcnt AS LossPrice,\r\n\t\t\t\tISNULL(SarbarPrice, 0) * TPrcnt AS SarbarPrice, 0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, 0 AS " +
                "ServicePriceBs,\r\n\t\t\t\tISNULL(PTCB.PersonalFuncPrice, 0) * TPrcnt AS PersonelJobPrice, ISNULL(PTCB.PersonalFunc, 0) * TPrcnt AS PersonelJob,\r\n\t\t\t\tISNULL(PTCB.MachineFunc , 0) * TPrcnt AS MachineJob, ISNULL(OthCost.SumOther , 0) * TPrcnt AS PaymankarCost, Vpd.FinancialYear\r\n\t\t\t FROM dbo.VW_Production AS Vpd OUTER APPLY\r\n\t\t\t\t\t(SELECT SUM(PersonalFunc) AS PersonalFunc, SUM(MachineFunc) AS MachineFunc, SUM(PersonalFunc * ISNULL(CnbR.WageRate, 0)) AS PersonalFuncPrice,\r\n" +
                "\t\t\t\t\t\t   CASE SUM(ISNULL(CnbR.OverheadRate, 0) * (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) WHEN 0 THEN\r\n\t\t\t\t\t\t\t\tSUM(PersonalFunc * ISNULL(CnbR.WageRate, 0) * CnbR.OverheadPercent / 100)\r\n\t\t\t\t\t\t\t\tELSE SUM(ISNULL(CnbR.OverheadRate, 0) " +
                "* (CASE Cnb.SharingBaseCode WHEN 1 THEN PersonalFunc WHEN 2 THEN MachineFunc ELSE 0 END)) END AS SarbarPrice\r\n\t\t\t\t\t FROM (SELECT SUM(dbo.TimeToDec(PersonelFunction)) AS PersonalFunc, SUM(dbo.TimeToDec(MachineFunction)) AS MachineFunc, Prdd.GProductionId, GCbId,\r\n\t\t\t\t\t\t\tSUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2) AS PrMonth\r\n\t\t\t\t\t\t  FROM dbo.ProductionToCenterBase AS Ptc INNER JOIN Production AS Prdd ON Ptc.GProductionId = Prdd.GProductionId\r\n\t\t\t\t\t\t  GROUP BY Prdd.GProductionId, GCbId, SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)) AS PrToCb INNER JOIN\r\n\t\t\t\t\t\t dbo.tblCenterBase AS Cnb ON PrToCb.GCbId = Cnb.GcbID LEFT OUTER JOIN\r\n\t\t\t\t\t\t dbo.CenterBaseHourRate AS CnbR ON PrToCb.GCbId = CnbR.GCbID AND PrToCb.PrMonth = CnbR.[Month]\r\n\t\t\t\t\t  WHERE PrToCb.GProductionId = Vpd.GProductionId AND\r\n\t\t\t\t\t\t\tVpd.FinancialYear = CnbR.yYear) AS PTCB OUTER APPLY\r\n\t\t\t\t\t(SELECT SUM(SaderePrice * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngPrice, SUM(SaderePrice * KalaLoss / (CASE WHEN FIng.Amount = 0 " +
                "Then 1 Else FIng.Amount End)) AS IngPrice_Pert,\r\n\t\t\t\t\t\t\tSUM(Sadere * KalaStandard / (Case When FIng.Amount = 0 Then 1 Else FIng.Amount End)) AS IngAmount, SUM(Sadere * KalaLoss / (CASE WHEN FIng.Amount = 0 Then 1 Else FIng.Amount " +
                "End)) AS IngAmount_Pert\r\n\t\t\t\t\tFROM    (SELECT PPP.GProductionId, ISNULL(IG.KalaStandard, PIG.Amount) AS KalaStandard, ISNULL(IG.KalaLoss, 0) AS KalaLoss, PIG.SefareshNo, PIG.RadyabiNo,\r\n\t\t\t\t\t\tISNULL(IG.Amount, PIG.Amount) AS Amount, ISNULL(IG.GKalaId, PIG.GKalaId) AS GKalaId, ISNULL(IG.GInvID, PIG.GInvID) AS GInvID\r\n\t\t\t\t\tFROM dbo.Production AS PPP INNER JOIN ProductionIngredients AS PIG ON PPP.GProductionId = PIG.GProductionId OUTER APPLY\r\n\t\t\t\t\t\t(SELECT TOP 1 KalaStandard, KalaLoss, Amount, GKalaId, GInvID FROM dbo.Ingredients\r\n\t\t\t\t\t\t\tWHERE GFormulaId = PPP.GFormulaId AND GKalaId = PIG.GKalaId AND GInvID = PIG.GInvID) AS IG) AS FIng INNER JOIN\r\n\t\t\t\t\t\tdbo.View_SanadKala AS SK ON FIng.GInvID = SK.GInvID AND FIng.GKalaId = SK.GKalaID AND\r\n\t\t\t\t\t\tFIng.GProductionId = SK.GOperID AND FIng.SefareshNo = SK.SefareshNo AND FIng.RadyabiNo = SK.RadyabiNo\r\n\t\t\t\t\t WHERE FIng.GProductionId = Vpd.GProductionId) AS IngPrices OUTER APPLY\r\n\t\t\t\t\t(SELECT SUM(Quantity * UnitPrice) AS SumOther FROM ProductionService WHERE ProductionService.GProductionId = Vpd.GProductionId) AS OthCost OUTER APPLY\r\n\t\t\t\t\t(SELECT SUM(ISNULL(VaredePrice, 0)) AS LosPrice, SUM(ISNULL(Varede, 0)) AS LosAmount\r\n\t\t\t\t\t\tFROM (SELECT PLP.GProductionId, PLP.GKalaId, PLP.GInvID\r\n\t\t\t\t\t\t\t  FROM dbo.Production AS PPP INNER JOIN dbo.ProductionLossProduct AS PLP ON PPP.GProductionId = PLP.GProductionId\r\n\t\t\t\t\t\t\t  WHERE PLP.ProductionLossKindId = 1) AS FLP INNER JOIN\r\n\t\t\t\t\t\t\t\tdbo.View_SanadKala ON FLP.GInvID = dbo.View_SanadKala.GInvID AND FLP.GKalaId = dbo.View_SanadKala.GKalaID AND\r\n\t\t\t\t\t\t\t\tFLP.GProductionId = dbo.View_SanadKala.GOperID\r\n\t\t\t\t\t\tWHERE GOperID = Vpd.GProductionId) AS LossP\r\n\t\t\tWHERE (GProductId = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Vpd.GInvID = @GInvID OR @GInvID IS NULL) AND\r\n\t\t\t\t\t  dbo.DateMDToSHD2(Vpd.ProductionDate) BETWEEN @FromDate AND @ToDate\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,\r\n\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,\r\n\t\t\t\tVarede AS VaredeBs, VaredePrice AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, 0 AS ServicePriceBs,\r\n\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear\r\n\t\t\tFROM GetKalaFromPymankar AS Gkp INNER JOIN\r\n\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n\t\t\t\tView_SanadKala AS Vsk ON Gkp.GGetKalaFromPymankarID = Vsk.GOperID AND Skp.GKalaId = Vsk.GKalaID AND Gkp.Quantity = Vsk.Varede\r\n\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND\r\n\t\t\t\tVsk.OperDate BETWEEN @FromDate AND @ToDate\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,\r\n\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,\r\n\t\t\t\t0 AS VaredeBs, 0 AS VaredePriceBs, Sadere AS SadereBs, SaderePrice AS SaderePriceBs, 0 AS ServicePriceBs,\r\n\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, FinancialYear\r\n\t\t\tFROM GetKalaFromPymankarIng AS Gkpi INNER JOIN\r\n\t\t\t\tGetKalaFromPymankar AS Gkp ON Gkpi.GGetKalaFromPymankarID = Gkp.GGetKalaFromPymankarID INNER JOIN\r\n\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n\t\t\t\tView_SanadKala AS Vsk ON Gkpi.GGetKalaFromPymankarID = Vsk.GOperID AND Gkpi.GKalaId = Vsk.GKalaID AND Gkpi.Quantity = " +
                "Vsk.Sadere\r\n\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND\r\n\t\t\t\tVsk.OperDate BETWEEN @FromDate AND @ToDate\r\n\t\t\tUNION ALL\r\n\t\t\tSELECT Skp.GKalaID, Gkp.GInvID, CAST(0 AS bit) AS HavePeymankar, 0 AS Amount, 0 AS IngAmount, 0 AS IngAmount_Pert,\r\n\t\t\t\t0 AS LosAmount, 0 AS IngPrice, 0 AS IngPrice_Pert, 0 AS LossPrice, 0 AS SarbarPrice,\r\n\t\t\t\t0 AS VaredeBs, 0 AS VaredePriceBs, 0 AS SadereBs, 0 AS SaderePriceBs, SUM(Gkps.UnitPrice * Gkps.Quantity) AS ServicePriceBs,\r\n\t\t\t\t0 AS PersonelJobPrice, 0 AS PersonelJob, 0 AS MachineJob, 0 AS PaymankarCost, SUBSTRING(Gkp.GetKalaFromPymankarDate, 1, 4) FinancialYear\r\n\t\t\tFROM GetKalaFromPymankar AS Gkp INNER JOIN\r\n\t\t\t\tSendKalaToPymankar AS Skp ON Gkp.GSendKalaToPymankarID = Skp.GSendKalaToPymankarID INNER JOIN\r\n\t\t\t\tGetKalaFromPymankarService AS Gkps ON Gkp.GGetKalaFromPymankarID = Gkps.GGetKalaFromPymankarID\r\n\t\t\tWHERE (Skp.GKalaID = @GKalaGroupID OR @GKalaGroupID IS NULL) AND (Gkp.GInvID = @GInvID OR @GInvID IS NULL) AND\r\n\t\t\t\t" +
                "Gkp.GetKalaFromPymankarDate BETWEEN @FromDate AND @ToDate\r\n\t\t\tGROUP BY Skp.GKalaID, Gkp.GInvID, Gkp.GetKalaFromPymankarDate ) AS Vpd INNER JOIN\r\n\tdbo.tblInv ON Vpd.GInvID = " +
                "dbo.tblInv.GInvID INNER JOIN\r\n\tdbo.View_KalaServiceWithGroup AS Kala ON Vpd.GProductId = Kala.GKalaID\r\nGROUP BY Kala.KalaNo, Kala.KalaName, Kala.vahed1, Vpd.GInvID, dbo.tblInv.InvCode, " +
                "dbo.tblInv.InvName, Vpd.HavePeymankar, Vpd.FinancialYear) AS Prd";
            // In the PTCB apply, overhead uses OverheadRate times hours, where SharingBaseCode 1
            // takes personnel hours, 2 takes machine hours, and any other code adds 0. When that
            // sum is 0, it falls back to hours × WageRate × OverheadPercent / 100. For example, 2
            // hours at rate 500 and 20 percent gives 200. Ingredient cost is issue price ×
            // KalaStandard / formula Amount, and an Amount of 0 is divided as 1. When no formula
            // row matches, KalaStandard and Amount fall back to the issued PIG.Amount. Returned
            // loss counts only ProductionLossKindId 1.
            ExecuteCommand(sQry);
            // Stub creation, needed because the ALTER that follows fails if the procedure does not
            // exist yet.
            sQry = "CREATE PROCEDURE [dbo].[usp_ProductionSelectTreeReport]\r\nAS\r\nSELECT * FROM Production";
            ExecuteCommand(sQry);
            // Builds the tree in temp table #Prd. PrType 1 rows are produced items, each taking
            // KalaPrice from the receipt lines (Varede > 0, summed) of its own production document. PrType
            // 2 rows are the ingredients of each production, and they repeat the parent's
            // ProductCode and ProductName. In these rows TolidAmount holds the parent's production
            // quantity. Their KalaPrice comes from the first issue line (Sadere > 0). AmountScale
            // is quantity times the item's Scale. The date filter compares nvarchar text, so
            // @FromDate and @ToDate must use the exact layout DateMDToSHD2 returns.
            sQry = @"ALTER PROCEDURE [dbo].[usp_ProductionSelectTreeReport]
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
			SUM(ISNULL(WageRate, 0) * (CAST(SUBSTRING(PersonelFunction, 1, 6) AS decimal(18, 8)) * 3600 + CAST(SUBSTRING(PersonelFunction, 8, 2) AS decimal(18, 8)) * 60 + CAST(SUBSTRING(PersonelFunction, 11, 2) AS " +
                    @"decimal(18, 8))) / 3600) AS PaymentPrice,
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
            // The first UPDATE touches only PrType 1 rows. It parses PersonelFunction as hours in
            // characters 1–6, minutes in 8–9 and seconds in 11–12, then converts the total to
            // hours. For example, 000002:30:00 gives 9000 seconds, which is 2.5 hours, and a
            // WageRate of 400 then gives a PaymentPrice of 1000. Rates are matched by year plus
            // zero-padded month against the first seven characters of PrdDate. The second UPDATE
            // sets each product row's IngPrice to the sum of its ingredients' KalaPrice. The final
            // SELECT sorts by ProductCode, then PrType, so each product precedes its ingredients.
            ExecuteCommand(sQry);
        }

        /// <summary>
        /// Creates the link between persons and subcontractor use, together with a view that
        /// resolves each link to a code and a name.
        /// </summary>
        private void PersonToPymankar()
        {
            // GPersonID has no foreign key, because PersonToPymankarType decides which table it
            // refers to: 1 for tblEmploy and 2 for tblCustomer.
            string sQry = "CREATE TABLE [dbo].[PersonToPymankar](\r\n\t[GPersonToPymankarID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[PersonToPymankarType] [tinyint] NOT NULL,\r\n\t[GPersonID] " +
                "[uniqueidentifier] NOT NULL,\r\n CONSTRAINT [PK_PersonToPymankar] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GPersonToPymankarID] ASC\r\n)" +
                "WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sQry);
            // The newid() default lets inserts omit the key. It must run after the CREATE TABLE
            // above.
            sQry = "ALTER TABLE [dbo].[PersonToPymankar] ADD  CONSTRAINT [DF_PersonToPymankar_GPersonToPymankarID]  DEFAULT (newid()) FOR [GPersonToPymankarID]";
            ExecuteCommand(sQry);
            // The view joins type-1 rows to employees, building the name from empName and
            // empFamily, and type-2 rows to customers. A row with any other type, or whose person
            // row is absent, never appears in the view.
            sQry = "CREATE VIEW [dbo].[View_PersonToPymankar]\r\n              AS\r\n     SELECT GPersonToPymankarID, GPersonID, PersonToPymankarType, PersonCode, PersonName\r\n     " +
                "FROM (SELECT  PersonToPymankar_2.GPersonToPymankarID, PersonToPymankar_2.GPersonID, PersonToPymankar_2.PersonToPymankarType,\r\n          dbo.tblEmploy.empCode AS PersonCode, dbo.tblEmploy.empName + ' ' + dbo.tblEmploy" +
                ".empFamily AS PersonName\r\n    FROM  dbo.PersonToPymankar AS PersonToPymankar_2 INNER JOIN\r\n          dbo.tblEmploy ON PersonToPymankar_2.GPersonID = dbo.tblEmploy.GempID\r\n  " +
                "  WHERE (PersonToPymankar_2.PersonToPymankarType = 1)\r\n    UNION ALL\r\n    SELECT  PersonToPymankar_1.GPersonToPymankarID, PersonToPymankar_1.GPersonID, PersonToPymankar_1.PersonToPymankarType,\r\n   " +
                "         dbo.tblCustomer.CustNo AS PersonCode, dbo.tblCustomer.CustName AS PersonName\r\n    FROM    dbo.PersonToPymankar AS PersonToPymankar_1 INNER JOIN\r\n      " +
                "      dbo.tblCustomer ON PersonToPymankar_1.GPersonID = dbo.tblCustomer.GCustomerID\r\n    WHERE  (PersonToPymankar_1.PersonToPymankarType = 2)) AS PersonToPymankar";
            ExecuteCommand(sQry);
        }

        /// <summary>
        /// Creates the subcontractor statement table and its delete and update procedures. The
        /// table comes first because both procedures name it.
        /// </summary>
        private void PymankarStatement()
        {
            // Dates are held as nvarchar(10) text. LastUpdatedDate is nchar(10), so shorter values
            // come back padded with trailing spaces.
            string sQry = "CREATE TABLE [dbo].[PymankarStatement](\r\n\t[GPymankarStatementID] [uniqueidentifier] ROWGUIDCOL  NOT NULL,\r\n\t[PymankarStatmentNo] [nvarchar](10) NOT NULL,\r\n\t[PSTitle] [nvarchar](100) NOT NULL,\r\n\t[FromDate] [nvarchar](10) NOT NULL,\r\n\t[ToDate] [nvarchar](10) NOT NULL,\r\n\t[CreatedDate] [nvarchar](10) NOT NULL,\r\n\t[GCreatedBy] [uniqueidentifier] NOT NULL,\r\n\t[LastUpdatedBy] [uniqueidentifier] NULL,\r\n\t[LastUpdatedDate] [nchar](10) NULL,\r\n CONSTRAINT [PK_PymankarStatement] PRIMARY KEY CLUSTERED\r\n(\r\n\t[GPymankarStatementID] ASC\r\n)WITH (PAD_INDEX = OFF, STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]\r\n) ON [PRIMARY]";
            ExecuteCommand(sQry);
            // The default key generation lets callers insert statements without supplying
            // GPymankarStatementID.
            sQry = "ALTER TABLE [dbo].[PymankarStatement] ADD  CONSTRAINT [DF_PymankarStatement_GPymankarStatementID]  DEFAULT (newid()) FOR [GPymankarStatementID]";
            ExecuteCommand(sQry);
            // Created in one step, unlike the update procedure. An id that matches no row deletes
            // nothing and raises no error.
            sQry = "CREATE PROCEDURE [dbo].[usp_PymankarStatementDelete]\r\n(\r\n\t@GPymankarStatementID uniqueidentifier\r\n)\r\nAS\r\nSET NOCOUNT ON" +
                "\r\nDELETE FROM\r\n\t[PymankarStatement]\r\nWHERE\r\n\t[GPymankarStatementID] = @GPymankarStatementID";
            ExecuteCommand(sQry);
            // Stub so the following ALTER has an existing procedure to replace.
            sQry = "CREATE PROCEDURE [dbo].[usp_PymankarStatementUpdate] AS\r\nSELECT * FROM [PymankarStatement]";
            ExecuteCommand(sQry);
            // Overwrites every column, including CreatedDate and GCreatedBy, so callers must pass
            // the stored values back unchanged to keep them. An unknown GPymankarStatementID
            // updates no rows.
            sQry = "ALTER PROCEDURE [dbo].[usp_PymankarStatementUpdate]\r\n(\r\n\t@GPymankarStatementID uniqueidentifier,\r\n    @PymankarStatmentNo nvarchar(10),\r\n" +
                "\t@PSTitle nvarchar(100),\r\n\t@FromDate nvarchar(10),\r\n\t@ToDate nvarchar(10),\r\n\t@CreatedDate nvarchar(10),\r\n\t@GCreatedBy uniqueidentifier,\r\n" +
                "\t@LastUpdatedBy uniqueidentifier,\r\n    @LastUpdatedDate nvarchar(10)\r\n)\r\nAS\r\nUPDATE\r\n\t[PymankarStatement]\r\nSET\r\n\t[PymankarStatmentNo] = @PymankarStatmentNo,\r\n\t[PSTitle] = @PSTitle,\r\n\t[FromDate] = @FromDate,\r\n\t[ToDate] = @ToDate,\r\n\t[CreatedDate] = @CreatedDate,\r\n\t[GCreatedBy] = @GCreatedBy,\r\n\t[LastUpdatedBy] = @LastUpdatedBy,\r\n\t[LastUpdatedDate] = @LastUpdatedDate\r\nWHERE [GPymankarStatementID] = @GPymankarStatementID";
            ExecuteCommand(sQry);
        }
    }
}
