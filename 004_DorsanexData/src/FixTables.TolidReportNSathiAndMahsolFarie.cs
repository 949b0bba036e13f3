/*
 * Holds two steps of the FixTables class. Each step builds SQL text and passes it to
 * ExecuteCommand one batch at a time, in a fixed order. TolidReportNSathi first creates
 * usp_TolidReportNSathi with a stub body. It then replaces that body with a report that walks a
 * product's ingredient tree for one financial year and rolls material, wage and overhead cost up
 * from the deepest semi-finished items to the product. AddMahsolFarieBeFormul adds
 * ProductionLossKindId to LossProduct and fills it, then rewrites usp_LossProductInsert to store
 * it. The column must exist before the procedure that inserts into it is altered.
 */
namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region Private Functions

        /// <summary>
        /// Sends two batches: a CREATE with a stub body, then an ALTER with the real body. ALTER
        /// PROCEDURE is rejected for a name the server does not know, and CREATE PROCEDURE is
        /// rejected for a name it already has. The stub gives the ALTER an object to replace on a
        /// database that lacks the procedure. The finished procedure takes a product id and a
        /// financial year. It returns one row per node of that product's tree, sorted by
        /// OrderIndex, and drops its temp tables at the end.
        /// </summary>
        private void TolidReportNSathi()
        {
            // The stub only has to compile, because the ALTER below replaces the whole body.
            // CREATE PROCEDURE must be the first statement in its batch, so it goes out alone.
            string query = @"CREATE PROCEDURE [dbo].[usp_TolidReportNSathi]
AS
SELECT TOP 1 * FROM tblSanad";
            // This must finish before the ALTER is sent. If the procedure already exists, the
            // server rejects this CREATE, and whether the method goes on to the ALTER then rests
            // on ExecuteCommand.
            ExecuteCommand(query);

            // The body first builds the tree in #tmpTree. It adds the product row, only when its
            // summed production for the year is above zero, then the product's direct ingredients,
            // then, through the cursor, the ingredients of each type-3 row. Wage and overhead are
            // hours from ProductionToCenterBase, converted by TimeToDec, times that month's
            // WageRate or OverheadRate in #CBB. Material cost comes from #SndKala rows for the
            // same production and item. OrderIndex is the path key: '1' for the product plus three
            // digits per level. The second ingredient of the first semi-finished item is
            // '1001002', and its depth, (LEN - 1) / 3, is 2.
            query = @"ALTER PROCEDURE [dbo].[usp_TolidReportNSathi]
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
		OrderIndex nvarchar(MAX)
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
	DECLARE @Idx nvarchar(MAX)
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
		skeyID nvarchar(MAX),
		ParentGKalaID uniqueidentifier ,
		KalaTypeId int, -- 1 = mavad, 2 = semi, 3 = product
		KalaTypeName nvarchar(MAX),
		GKalaID uniqueidentifier,
		KalaNo nvarchar(MAX),
		KalaName nvarchar(MAX),
		Vahed1 nvarchar(MAX),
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
		OrderIndex nvarchar(MAX),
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
	DECLARE @OrderIndex nvarchar(MAX)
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
            // The rollup in this body works bottom-up. Material rows lose wage and overhead, other
            // rows lose material cost, and semi-finished rows with no semi-finished children take
            // their materials' sum. The @Indx loop decrements before each pass, so a deepest key
            // of length 7 starts it at 2, and it updates semi-finished rows at depths 1 and 0. The
            // product row is updated after the loop. Each child adds Amount × cost / TAmount:
            // using 20 of 100 made at a cost of 500 gives 100. A zero TAmount divides by Amount
            // instead, which passes the full cost.
            ExecuteCommand(query);
        }
        
        /// <summary>
        /// Sends three batches in an order that matters. It adds the column, sets its values, and
        /// then alters usp_LossProductInsert, whose INSERT names ProductionLossKindId and cannot
        /// compile against a table without it. The two table steps check COL_LENGTH first, so a
        /// repeated run skips adding the column. The final ALTER PROCEDURE needs the procedure to
        /// exist already, and it replaces the whole body each time it runs.
        /// </summary>
        private void AddMahsolFarieBeFormul()
        {
            /* 1) اضافه کردن ستون نوع ضایعات تولید به جدول LossProduct */
            var query = @"IF COL_LENGTH(N'dbo.LossProduct', N'ProductionLossKindId') IS NULL
                                    BEGIN
                                        ALTER TABLE dbo.LossProduct
                                            ADD ProductionLossKindId INT NOT NULL
                                                CONSTRAINT DF_LossProduct_ProductionLossKindId DEFAULT (1) WITH VALUES;
                                    END ";
            // NOT NULL with DEFAULT (1) WITH VALUES puts 1 into every existing row as the column
            // is added, so the ALTER succeeds on a table that already holds data. The named
            // constraint then supplies 1 for any insert that leaves the column out.
            ExecuteCommand(query);

            /* 2) مقداردهی اولیه ستون فوق به مقدار پیش فرض */
            query = @"IF COL_LENGTH(N'dbo.LossProduct', N'ProductionLossKindId') IS NOT NULL
BEGIN
    UPDATE dbo.LossProduct
       SET ProductionLossKindId = 1
     WHERE ProductionLossKindId IS NULL OR ProductionLossKindId = 0;
END ";
            // Rewrites any NULL or 0 in the column to 1 and leaves every other value as it is. A
            // column that existed before this step therefore ends with no 0 or NULL, just like a
            // freshly added one. Running it again changes nothing.
            ExecuteCommand(query);

            /* 3) تغییر پروسیجر مرتبط با ستون جدید  */
            query = @"ALTER PROCEDURE [dbo].[usp_LossProductInsert]
    @GFormulaId UNIQUEIDENTIFIER,
    @GKalaId UNIQUEIDENTIFIER,
    @Amount DECIMAL(20, 8),
    @GInvID UNIQUEIDENTIFIER,
    @Cost DECIMAL(18, 0),
    @GKalaSecUnitID UNIQUEIDENTIFIER,
    @SecUnitQuantity DECIMAL(20, 8),
    @GSaleRequestID UNIQUEIDENTIFIER = NULL,
    @CenterProjectId1 UNIQUEIDENTIFIER = NULL,
    @CenterProjectId2 UNIQUEIDENTIFIER = NULL,
    @MasrafUnitId UNIQUEIDENTIFIER = NULL,
    @ProductionLossKindId INT = 1
AS
BEGIN
    SET NOCOUNT ON;

    DECLARE @GLossProductId UNIQUEIDENTIFIER;
    SET @GLossProductId = NEWID();

    INSERT INTO [dbo].[LossProduct]
    (
        [GLossProductId], [GFormulaId], [GKalaId], [Amount], [GInvID],
        [Cost], [GKalaSecUnitID], [SecUnitQuantity], [GSaleRequestID],
        [CenterProjectId1], [CenterProjectId2], [MasrafUnitId],
        [ProductionLossKindId]
    )
    VALUES
    (
        @GLossProductId, @GFormulaId, @GKalaId, @Amount, @GInvID,
        @Cost, @GKalaSecUnitID, @SecUnitQuantity, @GSaleRequestID,
        @CenterProjectId1, @CenterProjectId2, @MasrafUnitId,
        CASE WHEN @ProductionLossKindId = 2 THEN 2 ELSE 1 END
    );

    SELECT @GLossProductId AS GLossProductId;
END ";
            // The new parameter comes last and defaults to 1, so callers that pass the earlier
            // eleven arguments by position still work. Only an explicit 2 is stored as 2. Any
            // other value, such as 0, 5 or NULL, fails the CASE test and is stored as 1. The
            // procedure makes the row key with NEWID() and returns it as a one-row result column
            // named GLossProductId.
            ExecuteCommand(query);
        }

        #endregion
    }
}
