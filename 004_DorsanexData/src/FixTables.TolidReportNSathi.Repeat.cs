/*
 * Installs the stored procedure usp_TolidReportNSathi, which builds a cost breakdown for one
 * produced item in one financial year. The procedure expands the item's production records into a
 * tree of consumed ingredients and their own sub-ingredients. Material prices come from
 * View_SanadKala rows with OperKind 150, and wage and overhead come from hours booked against cost
 * centers. Costs are then rolled up from the deepest semi-finished items to the final product. The
 * C# side sends two batches in a fixed order: a placeholder CREATE, then an ALTER that carries the
 * real body.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sends both batches through ExecuteCommand, and the order matters because the ALTER needs
        /// a procedure of that name to replace. The procedure returns one row per tree node,
        /// ordered by OrderIndex, with the parent item's code and name looked up in tblKala by
        /// ParentGKalaID. The root row has a null ParentGKalaID, so those two columns come back
        /// null for it through the LEFT OUTER JOIN. Before the roll-up, rows with InvKalaTypeID 2
        /// keep only MavadPrice, and all other rows keep only wage and overhead. Material cost
        /// therefore enters the tree solely through type-2 leaves.
        /// </summary>
        private void TolidReportNSathi()
        {
            // Placeholder body whose only role is to make the procedure exist. The ALTER below
            // replaces it entirely, so its SELECT never reaches report callers.
            string spCreate = @"CREATE PROCEDURE [dbo].[usp_TolidReportNSathi]
AS
SELECT TOP 1 * FROM tblSanad";
            // Must run before the ALTER batch; the report's real definition arrives only with the
            // second ExecuteCommand call.
            ExecuteCommand(spCreate);
            // Labour and overhead for a produced item are the hours from ProductionToCenterBase,
            // converted by dbo.TimeToDec, times the WageRate or OverheadRate of the same cost
            // center. The month used to pick the rate is characters 6-7 of the converted
            // production date. OrderIndex encodes tree position: the root is '1' and each child
            // appends its row number padded to three digits. So child 4 gives '1004', and its
            // first child gives '1004001'; depth is (LEN - 1) / 3. The root row is inserted only
            // when the year's produced quantity is above zero, and the cursor adds the ingredients
            // of each KalaTypeId 3 row under that row's OrderIndex.
            string sp = @"ALTER PROCEDURE [dbo].[usp_TolidReportNSathi]
(
	@GKalaID uniqueidentifier,
	@FinancialYear int
)
AS
BEGIN
	CREATE TABLE #tmpTree
	(
		ParentGKalaID uniqueidentifier ,
		KalaTypeId int, -- 1 = mavad, 2 = semi, 3 = product
		GKalaID uniqueidentifier,
		Amount decimal(18,4),
		TAmount decimal(18,4),
		MavadPrice decimal,
		DastmozdPrice decimal,
		SarbarPrice decimal,
		TotalPrice decimal(18,0),
		OrderIndex nvarchar(50)
	)
	--DECLARE @GKalaID uniqueidentifier = 'CC6A02B8-EBA9-48F7-8DD2-7F8AC3BF21A7', @FinancialYear int = 1404
	SELECT [Month], WageRate, OverheadRate, GCbID INTO #CBB
	FROM CenterBaseHourRate
	WHERE yYear = @FinancialYear
	SELECT * INTO #SndKala FROM View_SanadKala WHERE FinancialYear = @FinancialYear AND OperKind = 150
	-- محصول اصلی
	INSERT INTO #tmpTree (ParentGKalaID, KalaTypeId, GKalaID, Amount, TAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex)
	SELECT NULL, 1, GKalaID, 0, ISNULL(SUM(p.Amount),0), 0, ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0), 0, '1'
	FROM [Production] p INNER JOIN tblKala k ON p.GProductId = k.GKalaID OUTER APPLY
		(SELECT SUM(PersonelFunction * WageRate) AS DastmozdPrice, SUM(PersonelFunction * OverheadRate) AS SarbarPrice
		 FROM (SELECT Pr.GProductId, dbo.TimeToDec(PersonelFunction) AS PersonelFunction, #CBB.WageRate, OverheadRate
			   FROM ProductionToCenterBase PTC INNER JOIN Production Pr ON PTC.GProductionId = Pr.GProductionId INNER JOIN
					#CBB ON #CBB.GCbID = PTC.GCbId AND #CBB.[Month] = SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)
			   WHERE FinancialYear = @FinancialYear) AS PRTC
		 WHERE GProductId = p.GProductId) AS CBB
	WHERE GKalaID = @GKalaID AND p.FinancialYear = @FinancialYear
	GROUP BY GKalaID, ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0)
	HAVING ISNULL(SUM(p.Amount), 0) > 0
	INSERT INTO #tmpTree (ParentGKalaID, KalaTypeId, GKalaID, Amount, TAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex)
	SELECT @GKalaID, k.InvKalaTypeID, pd.GKalaId, ISNULL(SUM(pd.Amount),0), ISNULL(TAmount, 0), SUM(MavadPrice), ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0), 0,
		'1' + RIGHT('00' + CAST(ROW_NUMBER() OVER (ORDER BY InvKalaTypeID) AS nvarchar(10)), 3)
	FROM [Production] p INNER JOIN
		[ProductionIngredients] pd ON p.GProductionId = pd.GProductionId INNER JOIN
		tblKala k ON pd.GKalaId = k.GKalaID OUTER APPLY
		(SELECT SUM(TotalPrice) AS MavadPrice FROM #SndKala WHERE GOperID = P.GProductionId AND GKalaID = pd.GKalaId) AS SndKl OUTER APPLY
		(SELECT SUM(PersonelFunction * WageRate) AS DastmozdPrice, SUM(PersonelFunction * OverheadRate) AS SarbarPrice
		 FROM (SELECT Pr.GProductId, dbo.TimeToDec(PersonelFunction) AS PersonelFunction, #CBB.WageRate, OverheadRate
			   FROM ProductionToCenterBase PTC INNER JOIN Production Pr ON PTC.GProductionId = Pr.GProductionId INNER JOIN
					#CBB ON #CBB.GCbID = PTC.GCbId AND #CBB.[Month] = SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)
			   WHERE FinancialYear = @FinancialYear) AS PRTC
		 WHERE GProductId = pd.GKalaId) AS CBB OUTER APPLY
		(SELECT SUM(Amount) AS TAmount FROM Production WHERE GProductId = pd.GKalaId AND FinancialYear = @FinancialYear) AS TSum
	WHERE p.GProductId = @GKalaID AND p.FinancialYear = @FinancialYear
	GROUP BY k.InvKalaTypeID, pd.GKalaId, ISNULL(TAmount, 0), ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0)
	ORDER BY k.InvKalaTypeID
	DECLARE @gkid uniqueidentifier
	DECLARE @Idx nvarchar(50)
	DECLARE tmpS CURSOR FOR SELECT GKalaID, OrderIndex FROM #tmpTree WHERE KalaTypeId = 3
	OPEN tmpS
	FETCH NEXT FROM tmpS INTO @gkid, @Idx
	WHILE @@FETCH_STATUS = 0
	BEGIN
		INSERT INTO #tmpTree (ParentGKalaID, KalaTypeId, GKalaID, Amount, TAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex)
		SELECT @gkid, k.InvKalaTypeID, pd.GKalaId, ISNULL(SUM(pd.Amount),0), ISNULL(TAmount, 0), SUM(MavadPrice), ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0), 0,
			@Idx + RIGHT('00' + CAST(ROW_NUMBER() OVER(ORDER BY pd.GKalaId) AS nvarchar(3)) , 3)
		FROM [Production] p INNER JOIN [ProductionIngredients] pd ON p.GProductionId = pd.GProductionId INNER JOIN
			tblKala k ON pd.GKalaId = k.GKalaID OUTER APPLY
		(SELECT SUM(TotalPrice) AS MavadPrice FROM #SndKala WHERE GOperID = P.GProductionId AND GKalaID = pd.GKalaId) AS SndKl OUTER APPLY
		(SELECT SUM(PersonelFunction * WageRate) AS DastmozdPrice, SUM(PersonelFunction * OverheadRate) AS SarbarPrice
		 FROM (SELECT Pr.GProductId, dbo.TimeToDec(PersonelFunction) AS PersonelFunction, #CBB.WageRate, OverheadRate
			   FROM ProductionToCenterBase PTC INNER JOIN Production Pr ON PTC.GProductionId = Pr.GProductionId INNER JOIN
					#CBB ON #CBB.GCbID = PTC.GCbId AND #CBB.[Month] = SUBSTRING(dbo.DateMDToSHD2(ProductionDate), 6, 2)
			   WHERE FinancialYear = @FinancialYear) AS PRTC
		 WHERE GProductId = pd.GKalaId) AS CBB OUTER APPLY
		 (SELECT SUM(Amount) AS TAmount FROM Production WHERE GProductId = pd.GKalaId AND FinancialYear = @FinancialYear) AS SAmt
		WHERE p.GProductId = @gkid And p.FinancialYear = @FinancialYear
		GROUP BY k.InvKalaTypeID, pd.GKalaId, ISNULL(TAmount, 0), ISNULL(DastmozdPrice, 0), ISNULL(SarbarPrice, 0)
		FETCH NEXT FROM tmpS INTO @gkid, @Idx
	END
	CLOSE tmpS
	DEALLOCATE tmpS
	CREATE TABLE #ResultTree
	(
		skeyID nvarchar(100),
		ParentGKalaID uniqueidentifier ,
		KalaTypeId int, -- 1 = mavad, 2 = semi, 3 = product
		KalaTypeName nvarchar(30),
		GKalaID uniqueidentifier,
		KalaNo nvarchar(50),
		KalaName nvarchar(500),
		Vahed1 nvarchar(50),
		Amount decimal(18,4),
		TAmount decimal(18,4),
		DistAmount decimal(18,4),
		DistDastmozdPrice decimal,
		DistSarbarPrice decimal,
		DistMavadPrice decimal,
		MavadPrice decimal,
		DastmozdPrice decimal,
		SarbarPrice decimal,
		TotalPrice decimal(18,0),
		OrderIndex nvarchar(50),
		InvKalaTypeID int
	)
	INSERT INTO #ResultTree
	(
		skeyID, ParentGKalaID, KalaTypeId, KalaTypeName, GKalaID, KalaNo, KalaName, Vahed1,
		Amount, TAmount, DistAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex, InvKalaTypeID
	)
	SELECT '0', ParentGKalaID, KalaTypeId,
			CASE WHEN KalaTypeId = 1 THEN N'محصول' WHEN KalaTypeId = 2 THEN N'مواد اولیه' WHEN KalaTypeId = 3 THEN N'نیمه ساخته' End AS KalaTypeName,
			t.GKalaID, KalaNo, KalaName, Vahed1, t.Amount, t.TAmount, t.Amount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice AS TotalPrice, OrderIndex, KalaTypeId
	FROM #tmpTree t INNER JOIN tblKala k ON t.GKalaID = k.GKalaID
	--WHERE KalaTypeId != 3
	DECLARE @gid uniqueidentifier
	DECLARE @lc int = 1
	DECLARE @OrderIndex nvarchar(50)
	WHILE @lc = 1
	BEGIN
		IF EXISTS (SELECT TOP 1 * FROM #tmpTree WHERE KalaTypeId = 3)
		BEGIN
			SELECT TOP 1 @gid = GKalaID, @OrderIndex = OrderIndex
			FROM #tmpTree
			WHERE KalaTypeId = 3
			ORDER BY GKalaID
			INSERT INTO #ResultTree -- اضافه شدن نیمه ساخته
			(
				skeyID, ParentGKalaID, KalaTypeId, KalaTypeName, GKalaID, KalaNo, KalaName,
				Vahed1, Amount, TAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex, InvKalaTypeID
			)
			SELECT '1', ParentGKalaID, KalaTypeId,
					CASE WHEN KalaTypeId = 1 THEN N'محصول' WHEN KalaTypeId = 2 THEN N'مواد اولیه' WHEN KalaTypeId = 3 THEN N'نیمه ساخته' END AS KalaTypeName,
					t.GKalaID, KalaNo, KalaName, Vahed1, t.Amount, TAmount, TotalPrice AS MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex, KalaTypeId
			FROM #tmpTree t INNER JOIN tblKala k ON t.GKalaID = k.GKalaID AND NOT EXISTS (SELECT TOP 1 1 FROM #ResultTree WHERE GKalaId = t.GKalaID AND ParentGKalaID = ParentGKalaID)
			WHERE t.GkalaID = @gid
			INSERT INTO #ResultTree -- اضافه شدن مواد مصرفی برای این نیمه ساخته
			(
				skeyID, ParentGKalaID, KalaTypeId, KalaTypeName, GKalaID, KalaNo, KalaName,
				Vahed1, Amount, TAmount, MavadPrice, DastmozdPrice, SarbarPrice, TotalPrice, OrderIndex, InvKalaTypeID
			)
			SELECT '2', @gid, k.InvKalaTypeID,
					CASE WHEN k.InvKalaTypeID = 1 THEN N'محصول' WHEN k.InvKalaTypeID = 2 THEN N'مواد اولیه' WHEN k.InvKalaTypeID = 3 THEN N'نیمه ساخته' End AS KalaTypeName,
					i.GKalaId, KalaNo, KalaName, Vahed1, ISNULL(SUM(i.Amount),0) AS Amount, ISNULL(SUM(p.Amount),0) AS TAmount,
					SUM(TotalPrice) AS MavadPrice, 0 AS DastmozdPrice, 0 AS SarbarPrice, SUM(TotalPrice),
					@OrderIndex + RIGHT('00' + CAST(ROW_NUMBER() OVER(ORDER BY i.GKalaId) AS nvarchar(3)) , 3), InvKalaTypeID
			FROM Production p INNER JOIN
				ProductionIngredients i On p.GProductionId = i.GProductionId INNER JOIN
				tblKala k On i.GKalaId = k.GKalaID OUTER APPLY
				(SELECT SUM(TotalPrice) AS TotalPrice FROM #SndKala WHERE GOperID = P.GProductionId AND GKalaID = i.GKalaId) AS SndKl
			WHERE p.GProductId = @gid AND FinancialYear = @FinancialYear
				AND NOT EXISTS (SELECT TOP 1 1 FROM #ResultTree WHERE GKalaId = i.GKalaId AND ParentGKalaID = @gid)
			GROUP BY k.InvKalaTypeID, k.InvKalaTypeID, i.GKalaId, KalaNo, KalaName, Vahed1
		END
		ELSE
		BEGIN
			SET @lc = 2
		END
		DELETE FROM #tmpTree WHERE GKalaID = @gid
	END
	UPDATE #ResultTree SET MavadPrice = 0, DistDastmozdPrice = 0, DistSarbarPrice = 0, DistAmount = 0 WHERE InvKalaTypeID <> 2
	UPDATE #ResultTree SET DastmozdPrice = 0, SarbarPrice = 0, DistDastmozdPrice = 0, DistSarbarPrice = 0 WHERE InvKalaTypeID = 2
	-- مرحله اول: نیمه ساخته هایی که نیمه ساخته ندارند
	UPDATE #ResultTree SET
		MavadPrice = ISNULL(SumMavadPrice, 0),
		TotalPrice = ISNULL(SumMavadPrice, 0) + DastmozdPrice + SarbarPrice
	FROM #ResultTree OUTER APPLY
		(SELECT SUM(ISNULL(MavadPrice, 0)) AS SumMavadPrice FROM #ResultTree AS RT WHERE RT.InvKalaTypeID = 2 AND RT.ParentGKalaID = #ResultTree.GKalaID) AS RtMavad
	WHERE InvKalaTypeID = 3 AND NOT EXISTS (SELECT TOP 1 1 FROM #ResultTree RTE WHERE RTE.InvKalaTypeID = 3 AND RTE.ParentGKalaID = #ResultTree.GKalaID)
	-- مرحله دوم: نیمه ساخته هایی که نیمه ساخته دارند
	DECLARE @Indx int
	SELECT @Indx = MAX(LEN(OrderIndex) - 1) / 3 FROM #ResultTree
	WHILE (@Indx > 0)
	BEGIN
		SET @Indx = @Indx - 1
		UPDATE #ResultTree SET
			MavadPrice = ISNULL(SumMavadPrice, 0),
			DistDastmozdPrice = ISNULL(SumDistDastmozdPrice, 0),
			DistSarbarPrice   = ISNULL(SumDistSarbarPrice, 0),
			TotalPrice = ISNULL(SumMavadPrice, 0) + DastmozdPrice + SarbarPrice + ISNULL(SumDistDastmozdPrice, 0) + ISNULL(SumDistSarbarPrice, 0)
		FROM #ResultTree OUTER APPLY
			(SELECT SUM(Amount * MavadPrice / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SumMavadPrice,
				SUM(Amount * (DistDastmozdPrice + DastmozdPrice) / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SumDistDastmozdPrice,
				SUM(Amount * (DistSarbarPrice + SarbarPrice) / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SUmDistSarbarPrice
			 FROM #ResultTree AS RT WHERE RT.ParentGKalaID = #ResultTree.GKalaID) AS RtMavad
		WHERE (LEN(OrderIndex) - 1) / 3 = @Indx AND InvKalaTypeID = 3
	END
	-- مرحله سوم: محصول نهایی
	UPDATE #ResultTree SET
			MavadPrice = ISNULL(SumMavadPrice, 0),
			DistDastmozdPrice = ISNULL(SumDistDastmozdPrice, 0),
			DistSarbarPrice = ISNULL(SumDistSarbarPrice, 0),
			TotalPrice = ISNULL(SumMavadPrice, 0) + DastmozdPrice + SarbarPrice + ISNULL(SumDistDastmozdPrice, 0) + ISNULL(SumDistSarbarPrice, 0)
	FROM #ResultTree OUTER APPLY
		(SELECT SUM(Amount * MavadPrice / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SumMavadPrice,
				SUM(Amount * (DistDastmozdPrice + DastmozdPrice) / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SumDistDastmozdPrice,
				SUM(Amount * (DistSarbarPrice + SarbarPrice) / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) AS SUmDistSarbarPrice
		 FROM #ResultTree AS RT WHERE RT.ParentGKalaID = #ResultTree.GKalaID) AS RtMavad
	WHERE InvKalaTypeID = 1
	-- مرحله آخر: میزان مواد مصرفی توزیع شده
	UPDATE #ResultTree SET DistAmount = Amount * AmtZarib
	FROM #ResultTree OUTER APPLY
		(SELECT CASE InvKalaTypeID WHEN 1 THEN 1 ELSE Amount / (CASE TAmount WHEN 0 THEN Amount ELSE TAmount END) END AS AmtZarib FROM #ResultTree AS Tr WHERE Tr.GKalaID = #ResultTree.ParentGKalaID) AS Prdct
	WHERE InvKalaTypeID = 2
	-- مرحله آخر: مبلغ مواد مصرفی توزیع شده نیمه ساخته
	UPDATE #ResultTree SET DistMavadPrice = (Amount * MavadPrice / CASE TAmount WHEN 0 THEN Amount ELSE TAmount END)
	FROM #ResultTree
	WHERE InvKalaTypeID = 3
	-- مرحله آخر: مبلغ مواد مصرفی توزیع شده مواد اولیه
	UPDATE #ResultTree SET DistMavadPrice = (RT.Amount * MavadPrice / CASE RT.TAmount WHEN 0 THEN RT.Amount ELSE RT.TAmount END)
	FROM #ResultTree OUTER APPLY
		(SELECT Amount, TAmount FROM #ResultTree AS RTT WHERE RTT.GKalaID = #ResultTree.ParentGKalaID) AS RT
	WHERE InvKalaTypeID = 2
	SELECT OrderIndex, KalaTypeName AS [نوع کالا], tblKala.KalaNo AS [کد کالای تولید], tblKala.KalaName AS [نام کالای تولید شده], #ResultTree.KalaNo  AS [کد کالا مصرفی],
		#ResultTree.KalaName AS [نام کالا مصرفی], #ResultTree.Vahed1  AS [واحد], #ResultTree.Amount  AS [مقدار مصرفی], #ResultTree.TAmount AS [مقدار تولید شده],
		DistAmount AS [مقدار توزیع شده], MavadPrice  AS [مبلغ مواد مصرفی], DistMavadPrice AS [مبلغ مواد مصرفی توزیع شده],
		DastmozdPrice  AS [مبلغ دستمزد], DistDastmozdPrice AS [دستمزد توزیع شده], SarbarPrice  AS [مبلغ سربار], DistSarbarPrice AS [سربار توزیع شده], TotalPrice AS [جمع تولید]
	FROM #ResultTree LEFT OUTER JOIN tblKala ON #ResultTree.ParentGKalaID = tblKala.GKalaID
	ORDER BY OrderIndex
	Drop Table #tmpTree
	Drop Table #SndKala
	Drop Table #ResultTree
	Drop Table #CBB
END";

            // Runs the real body. Inside it, the WHILE loop takes the type-3 row with the smallest
            // GKalaID and adds its ingredients under it in #ResultTree unless already present for
            // that parent. It then deletes that GKalaID from #tmpTree, so the loop stops once no
            // type-3 rows remain. Costs roll up bottom-up: each child contributes Amount * price /
            // TAmount, with a TAmount of 0 replaced by Amount. For example, 5 consumed of 20
            // produced at MavadPrice 400 contributes 100. The depth loop decrements @Indx before
            // updating, so each level is computed after its children. Raw-material DistAmount is
            // scaled by the parent's Amount / TAmount, or by 1 when the parent is the final
            // product.
            ExecuteCommand(sp);
        }
    }
}
