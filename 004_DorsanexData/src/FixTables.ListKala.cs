/*
 * Installs a view over formula ingredients and six stored procedures that list goods and services
 * from View_KalaServiceWithGroup. All of it runs through one private method of the partial
 * FixTables class, in a fixed order. Every object is first created with a throwaway body and then
 * altered to its real definition, and IngFormula comes first because usp_ListKalaService and
 * usp_ListKalaService3 read it. The procedures share one pattern of session temp tables: the
 * product groups linked to the user, an optional group subtree, per-item stock balances from
 * View_SanadKala, and the items allowed for an inventory. Two of them also keep the latest price
 * per item. Each procedure drops its own temp tables before it returns.
 */
using Microsoft.VisualBasic;
using System.Data.SqlClient;
using System.Data.Common;
using System;


namespace Dorsanex.Data
{
    public partial class FixTables
    {

        /// <summary>
        /// Each object is sent as its own command because CREATE VIEW and CREATE or ALTER PROCEDURE
        /// must be the only statement in their batch. strQuery is reused for every text, and the
        /// fourteen commands run strictly in the written order, each stub before its ALTER.
        /// </summary>
        private void ListKala()
        {
            // The SELECT * body is only a placeholder, and the ALTER below replaces it in full, so
            // only the ALTER decides the view's columns. dbo.Formula must already exist for this
            // CREATE VIEW to compile.
            var strQuery = @"CREATE VIEW [dbo].[IngFormula]
AS
SELECT *
FROM   dbo.Formula ";

            // Runs the placeholder first because ALTER VIEW needs an existing view to change.
            ExecuteCommand(strQuery);

            // IngFormula returns one row per ingredient of each formula: the formula id, the item
            // the formula produces (GProductId) and the ingredient item (GKalaId). Because of the
            // inner join, a formula with no ingredient rows never appears. The formula filter in
            // the procedures walks this view four levels deep: the ingredients of @GFormulaId,
            // then the ingredients of any formula whose product is one of those, and so on.
            // Example: formula F uses A, and formula G produces A from B and C, so the filter
            // admits A, B and C.
            strQuery = @"ALTER VIEW [dbo].[IngFormula]
AS
SELECT dbo.Formula.GFormulaId, dbo.Formula.GProductId, dbo.Ingredients.GKalaId
FROM   dbo.Formula INNER JOIN dbo.Ingredients ON dbo.Formula.GFormulaId = dbo.Ingredients.GFormulaId";

            // Once this runs, the formula filters in usp_ListKalaService and usp_ListKalaService3
            // can read IngFormula.
            ExecuteCommand(strQuery);

            // This stub and the ALTER below define usp_ListKalaService. It lists the items visible
            // to @GuCode with their stock for @FinancialYear and a unit price for
            // @GCustomerGroupID, @GBranchId and @OperDate. An @InvKalaTypeID of 0 accepts any
            // type, while a null one rejects every row because both comparisons are unknown. A
            // null @GSimilarKalaId, @BrokerId, @GFormulaId or @GAttributeDetailId switches that
            // filter off. The stub body only has to be valid, since the ALTER replaces it.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaService]
AS
SELECT * FROM tblKala";

            // ALTER PROCEDURE needs the procedure to exist, so the stub must run first.
            ExecuteCommand(strQuery);

            // #KG holds @GGroupID and its descendants down to six levels, one UNION ALL branch per
            // level. With a null @GGroupID, the first branch adds a null row and the second
            // matches every KalaGroup row, so every group qualifies. #KGU holds the user's groups
            // from KalaGroupUser plus the same fixed GUID that ISNULL substitutes for a null item
            // group, so items without a group pass. #tmpAmt is Varede minus Sadere per item, for
            // example receipts 10 and issues 3 give 7. It covers @GInvID, or every NoCalc = 0
            // inventory when that is null, limited to inventories linked to @GuCode in InvUser.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaService]
(
	@FinancialYear int,
	@GInvID uniqueidentifier,
	@GuCode uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GCustomerGroupID uniqueidentifier,
	@GBranchId uniqueidentifier,
	@OperDate nvarchar(10),
	@InvKalaTypeID int,
	@GSimilarKalaId uniqueidentifier,
	@BrokerId uniqueidentifier,
	@GFormulaId uniqueidentifier,
	@GAttributeDetailId uniqueidentifier = NULL,
	@SefRad bit = 0
)
AS
BEGIN
	CREATE TABLE #KG (
		GGroupID uniqueidentifier
	)
	INSERT INTO #KG (GGroupID)
	SELECT @GGroupID
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))
	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode
	CREATE TABLE #tmpAmt (
		GKalaId uniqueidentifier NOT NULL,
		Amount decimal(20, 8) NOT NULL,
		RadyabiNo nvarchar(20) NOT NULL,
		SefareshNo nvarchar(20) NOT NULL,
		) ON [PRIMARY]
	IF @SefRad = 0
	BEGIN
		INSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo)
		SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount, '', ''
		FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID
		WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear
			AND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))
			AND (dbo.InvUser.GuCode = @GuCode)
		GROUP BY GKalaID
	END
	ELSE
	BEGIN
		INSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo)
		SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,
			ISNULL(View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo
		FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID
		WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear
			AND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))
			AND (dbo.InvUser.GuCode = @GuCode)
		GROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')
	END
	SELECT SP.GKalaID, Price, SP.StartDate
	INTO #KalaPrce
	FROM   (SELECT spd.GKalaID, Price, spm.StartDate + CAST(spm.StatementPriceMainID AS nvarchar(10)) AS StartDate,
				spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10) AS SortKey
			FROM dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID
			WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate) AS SP INNER JOIN
			(SELECT GKalaID, MAX(spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10)) AS SortKey
			FROM   dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID
			WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate
			GROUP BY GKalaID) AS LP ON LP.GKalaID = SP.GKalaID AND LP.SortKey = SP.SortKey
	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]
	IF @GInvID IS NULL
	BEGIN
		INSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala
	END
	ELSE
	BEGIN
		INSERT INTO #KoP SELECT DISTINCT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID
	END
	IF @GAttributeDetailId IS NOT NULL
	BEGIN
		DELETE FROM #KoP WHERE GKalaID NOT IN (SELECT GKalaID FROM KalaLabel WHERE GAttributeDetailId = @GAttributeDetailId)
	END
	SELECT * INTO #Kala FROM dbo.View_KalaServiceWithGroup
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,
		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,
		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
	FROM #Kala AS Kala
	WHERE (GroupID = 0 OR Kala.InvKalaTypeID = 7) AND (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)
		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)
		AND @GAttributeDetailId IS NULL
	UNION ALL
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,
		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(#tmpAmt.Amount, 0) AS Amount,
		0 AS ReserveAmount, #tmpAmt.RadyabiNo, #tmpAmt.SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active,
		ISNULL(#KalaPrce.Price, 0) AS UnitPrice, StartDate AS PriceDate, CAST(0 AS BIT) AS Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
	FROM #Kala AS Kala INNER JOIN
		#KoP ON #kop.GKalaID = Kala.GkalaID LEFT OUTER JOIN
		#tmpAmt ON Kala.GKalaID = #tmpAmt.GKalaID LEFT OUTER JOIN
		#KalaPrce ON Kala.GKalaID = #KalaPrce.GKalaID
	WHERE (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)
		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU WHERE GKalaGroupId IN (SELECT GGroupID FROM #KG))
		AND (@GSimilarKalaId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM tblSimilarKala WHERE GMasterKalaID = @GSimilarKalaId))
		AND (@BrokerId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM KalaToBroker AS Kb INNER JOIN PersonToBroker AS Pb ON Kb.PersonToBrokerId = Pb.PersonToBrokerId WHERE Pb.PersonId = @BrokerId))
		AND (@GFormulaID IS NULL OR Kala.GKalaID IN (
	                        SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID
	                        UNION ALL
	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)
	                        UNION ALL
	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID))
	                        UNION ALL
	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)))))
	ORDER BY Kala.KalaName
	DROP TABLE #KG
	DROP TABLE #KGU
	DROP TABLE #KoP
	DROP TABLE #tmpAmt
	DROP TABLE #KalaPrce
	DROP TABLE #Kala
END";

            // With @SefRad = 1, balances split by RadyabiNo and SefareshNo, with nulls folded
            // together, so an item returns one row per combination. #KalaPrce keeps, per item, the
            // price of the list with the latest StartDate, then the highest StatementPriceMainID,
            // among lists dated no later than @OperDate, and PriceDate returns StartDate with that
            // StatementPriceMainID appended. #KoP
            // holds all items, or those with order points in @GInvID, minus any lacking the
            // @GAttributeDetailId label. One UNION ALL branch lists GroupID 0 or type 7 rows at
            // zero amount and price. The other joins #KoP with balances and prices and needs the
            // group in both #KGU and #KG.
            ExecuteCommand(strQuery);



            // This stub and the ALTER below define usp_ListKalaServiceByProduction, which lists
            // the items of one production order with their stock balances.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaServiceByProduction]
AS
SELECT * FROM tblKala";

            // The stub must exist before the ALTER below can replace its body.
            ExecuteCommand(strQuery);

            // Rows must be items in ProductionOrderDetail for @GProductionOrderId, with a GroupID
            // other than 0 and a group the user may see. The group must also equal @GGroupID
            // exactly, unless @GGroupID is null or the fixed GUID, in which case any group passes,
            // since there is no subtree walk here. #KlGr plays the role #KGU plays elsewhere.
            // Balances always split by RadyabiNo and SefareshNo, so an item with two tracking
            // combinations returns two rows. An item with no movements still returns Amount 0 and
            // empty numbers through the LEFT JOIN and ISNULL.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaServiceByProduction]
(
	@FinancialYear int,
	@GInvID uniqueidentifier,
	@GuCode uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GProductionOrderId uniqueidentifier
)
AS
BEGIN
	CREATE TABLE #KlGr (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO #KlGr (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO #KlGr (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode
	CREATE TABLE #SndKala (
		GKalaId uniqueidentifier NOT NULL,
		Amount decimal(20, 8) NOT NULL,
		RadyabiNo nvarchar(20) NOT NULL,
		SefareshNo nvarchar(20) NOT NULL,
		) ON [PRIMARY]
	INSERT INTO #SndKala (GKalaId, Amount, RadyabiNo, SefareshNo)
	SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,
		ISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo
	FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID
	WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear
		AND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))
		AND (dbo.InvUser.GuCode = @GuCode)
	GROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')
	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]
	IF @GInvID IS NULL
	BEGIN
		INSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala
	END
	ELSE
	BEGIN
		INSERT INTO #KoP SELECT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID
	END
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,
		Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight,
		Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.KalaGroup, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,
		Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(Amount, 0) AS Amount, ISNULL(RadyabiNo, '') AS RadyabiNo,
		ISNULL(SefareshNo, '') AS SefareshNo, kala.HaveWarranty, kala.HaveDaghi, kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,
		Kala.SaleInternet, kala.KalaBatch, kala.Active, kala.SaleInTablet, kala.TabletOrder, Kala.zaribTablet, Kala.Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
	FROM dbo.View_KalaServiceWithGroup AS Kala LEFT OUTER JOIN #SndKala ON Kala.GKalaID = #SndKala.GKalaID INNER JOIN
		#KoP ON #kop.GKalaID = Kala.GkalaID
	WHERE (ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') = @GGroupID
			OR ISNULL(@GGroupID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
		AND GroupID <> 0
		AND Kala.GKalaID IN (SELECT GKalaID FROM dbo.ProductionOrderDetail WHERE GProductionOrderId = @GProductionOrderId)
		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KlGr)
	DROP TABLE #KlGr
	DROP TABLE #KoP
	DROP TABLE #SndKala
END";

            // The result has no ORDER BY, so row order is whatever the server produces. Effective
            // comes from the view rather than being returned as a constant.
            ExecuteCommand(strQuery);

            // This stub and the ALTER below define usp_ListKalaServiceSelectByNameAndLabel, a text
            // search over the user's items with an optional attribute-label filter and no stock or
            // price figures.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndLabel]
AS
SELECT * FROM tblKala";

            // The stub must exist before the ALTER below can replace its body.
            ExecuteCommand(strQuery);

            // #KalaService joins the view to #KGU on GGroupID without ISNULL, so only items whose
            // group equals a #KGU entry appear. Inactive items are kept only when @UnActive = 1.
            // #LBL gathers the items whose attribute value contains @KalaLabel, and it stays empty
            // unless LEN(@KalaLabel) is above zero, which a null label never is. When no label is
            // given, every item passes the label test. Otherwise an item must be in #LBL, so a
            // label that matches nothing lists nothing.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndLabel]
(
	@GuCode uniqueidentifier,
	@UnActive bit,
	@KalaCode nvarchar(100),
	@KalaName nvarchar(100),
	@KalaName1 nvarchar(100),
	@KalaName2 nvarchar(100),
	@KalaLabel nvarchar(100)
)
AS
BEGIN
	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,
		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,
		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
	INTO #KalaService
	FROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN #KGU ON Kala.GGroupID = #KGU.GKalaGroupId
	WHERE Kala.Active = 1 OR @UnActive = 1
	SELECT GKalaId, AttributeDetailValue AS Lable
	INTO #LBL
    FROM dbo.KalaLabel INNER JOIN
		dbo.Attribute ON dbo.KalaLabel.GAttributeID = dbo.Attribute.GAttributeID INNER JOIN
		dbo.AttributeDetail AS Atd ON dbo.KalaLabel.GAttributeDetailID = Atd.GAttributeDetailID
	WHERE (1 = 2) OR (LEN(@KalaLabel) > 0 AND AttributeDetailValue LIKE '%' + @KalaLabel + '%')
	SELECT #KalaService.*, '' AS Lable
	FROM #KalaService
	WHERE (KalaNo LIKE '%' + @KalaCode + '%' OR barCode LIKE '%' + @KalaCode + '%')
		AND (
			 (FaniNo LIKE '%' + @KalaName + '%' AND FaniNo LIKE '%' + @KalaName1 + '%' AND FaniNo LIKE '%' + @KalaName2 + '%') OR
			 (KalaName LIKE '%' + @KalaName + '%' AND KalaName LIKE '%' + @KalaName1 + '%' AND KalaName LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc LIKE '%' + @KalaName + '%' AND KalaDesc LIKE '%' + @KalaName1 + '%' AND KalaDesc LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc2 LIKE '%' + @KalaName + '%' AND KalaDesc2 LIKE '%' + @KalaName1 + '%' AND KalaDesc2 LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc3 LIKE '%' + @KalaName + '%' AND KalaDesc3 LIKE '%' + @KalaName1 + '%' AND KalaDesc3 LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')OR
			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')
			)
        AND (GKalaId IN (SELECT GKalaId FROM #LBL)
             OR ISNULL(LEN(@KalaLabel), 0) = 0)
	DROP TABLE #KGU
	DROP TABLE #LBL
	DROP TABLE #KalaService
END";

            // Worked example: with @KalaName 'red', @KalaName1 'steel' and @KalaName2 'bolt', an
            // item passes when one field among FaniNo, KalaName and KalaDesc to KalaDesc4 holds
            // all three words. Words split between KalaName and KalaDesc do not match here. A null
            // field fails its own alternative, because LIKE on null is unknown. KalaNo or barCode
            // must also contain @KalaCode, and Lable is returned as a constant.
            ExecuteCommand(strQuery);



            // This stub and the ALTER below define usp_ListKalaService3, which is
            // usp_ListKalaService with code and name search added and without @SefRad. Its
            // balances are always one row per item, and RadyabiNo and SefareshNo come back empty.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaService3]
AS
SELECT * FROM tblKala";

            // The stub must exist before the ALTER below can replace its body.
            ExecuteCommand(strQuery);

            // The latest price is picked by the latest StartDate, then the highest
            // StatementPriceMainID, so when two price lists for the same customer group and branch
            // share an item's latest StartDate, only one price row is kept for the item. PriceDate
            // here is the plain StartDate. Both UNION ALL branches read View_KalaServiceWithGroup
            // directly, with no #Kala copy, and are wrapped in the derived table Kalala so that
            // the text filters and ORDER BY KalaName apply to the whole union.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaService3]
(
	@FinancialYear int,
	@GInvID uniqueidentifier,
	@GuCode uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GCustomerGroupID uniqueidentifier,
	@GBranchId uniqueidentifier,
	@OperDate nvarchar(10),
	@KalaNo nvarchar(200),
	@KalaName nvarchar(200),
	@KalaName1 nvarchar(200),
	@KalaName2 nvarchar(200),
	@InvKalaTypeID int,
	@GSimilarKalaId uniqueidentifier,
	@BrokerId uniqueidentifier,
	@GFormulaId uniqueidentifier,
	@GAttributeDetailId uniqueidentifier = NULL
)
AS
BEGIN
	CREATE TABLE #KG (
		GGroupID uniqueidentifier
	)
	INSERT INTO #KG (GGroupID)
	SELECT @GGroupID
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))
	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode
	CREATE TABLE #tmpAmt (
		GKalaId uniqueidentifier NOT NULL,
		Amount decimal(20, 8) NOT NULL,
		RadyabiNo nvarchar(20) NOT NULL,
		SefareshNo nvarchar(20) NOT NULL,
		) ON [PRIMARY]
	INSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo)
	SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount, '', ''
	--	ISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo
	FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID
	WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear
		AND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))
		AND (dbo.InvUser.GuCode = @GuCode)
	GROUP BY GKalaID--, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')
	SELECT SP.GKalaID, Price, SP.StartDate
	INTO #KalaPrce
	FROM (
		SELECT spd.GKalaID, Price, StartDate,
			spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10) AS SortKey
		FROM dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID
		WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate) AS SP INNER JOIN
		(SELECT GKalaID, MAX(spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10)) AS SortKey
		 FROM   dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID
		 WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate
		 GROUP BY GKalaID) AS LP ON LP.GKalaID = SP.GKalaID AND LP.SortKey = SP.SortKey
	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]
	IF @GInvID IS NULL
	BEGIN
		INSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala
	END
	ELSE
	BEGIN
		INSERT INTO #KoP SELECT DISTINCT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID
	END
	IF @GAttributeDetailId IS NOT NULL
	BEGIN
		DELETE FROM #KoP WHERE GKalaID NOT IN (SELECT GKalaID FROM KalaLabel WHERE GAttributeDetailId = @GAttributeDetailId)
	END
	SELECT * FROM (
		SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
			Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,
			Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,
			'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,
			code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
		FROM dbo.View_KalaServiceWithGroup AS Kala
		WHERE (GroupID = 0 OR Kala.InvKalaTypeID = 7) AND (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)
			AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)
			AND @GAttributeDetailId IS NULL
		UNION ALL
		SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
			Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,
			Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(#tmpAmt.Amount, 0) AS Amount,
			0 AS ReserveAmount, '' AS RadyabiNo, '' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active,
			ISNULL(#KalaPrce.Price, 0) AS UnitPrice, StartDate AS PriceDate, CAST(0 AS BIT) AS Effective,
			code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
		FROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN
			#KoP ON #kop.GKalaID = Kala.GkalaID LEFT OUTER JOIN
			#tmpAmt ON Kala.GKalaID = #tmpAmt.GKalaID LEFT OUTER JOIN
			#KalaPrce ON Kala.GKalaID = #KalaPrce.GKalaID
		WHERE (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)
			AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU WHERE GKalaGroupId IN (SELECT GGroupID FROM #KG))
			AND (@GSimilarKalaId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM tblSimilarKala WHERE GMasterKalaID = @GSimilarKalaId))
			AND (@BrokerId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM KalaToBroker AS Kb INNER JOIN PersonToBroker AS Pb ON Kb.PersonToBrokerId = Pb.PersonToBrokerId WHERE Pb.PersonId = @BrokerId))
			AND (@GFormulaID IS NULL OR Kala.GKalaID IN (
								SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID
								UNION ALL
								SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)
								UNION ALL
								SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID))
								UNION ALL
								SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)))))) AS Kalala
	WHERE (ISNULL(KalaNo, '') LIKE '%' + @KalaNo + '%' OR ISNULL(barCode, '') LIKE '%' + @KalaNo + '%') AND
        (
            (ISNULL(KalaName, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName2 + '%') OR
            (ISNULL(KalaDesc, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName2 + '%') OR
            (ISNULL(KalaDesc2, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName2 + '%') OR
            (ISNULL(KalaDesc3, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName2 + '%') OR
            (ISNULL(KalaDesc4, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName2 + '%') OR
            (ISNULL(FaniNo, '') LIKE '%' + @KalaName + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName2 + '%') OR
            ((ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName  + '%' AND
            (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName1 + '%' AND
            (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName2 + '%'))
	ORDER BY KalaName
	DROP TABLE #KG
	DROP TABLE #KGU
	DROP TABLE #KoP
	DROP TABLE #tmpAmt
	DROP TABLE #KalaPrce
END";

            // Search rules traced: every text field goes through ISNULL, so a null field is
            // compared as empty text instead of failing. Besides one field holding all three
            // words, a row also passes when the six fields joined end to end hold each word. For
            // example, KalaName 'steel' and KalaDesc 'bolt' join into 'steelbolt', which matches
            // 'steel' and 'bolt' even though no single field holds both. @KalaNo must occur in
            // KalaNo or barCode.
            ExecuteCommand(strQuery);




            // This stub and the ALTER below define usp_ListKalaServiceByProduction3, the
            // production-order list with the group subtree and the text search of
            // usp_ListKalaService3 added.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaServiceByProduction3]
AS
SELECT * FROM tblKala";

            // The stub must exist before the ALTER below can replace its body.
            ExecuteCommand(strQuery);

            // #KG is built as in usp_ListKalaService, but here it trims #KGU itself, so only the
            // user's groups inside the subtree enter, alongside the fixed GUID. The final WHERE
            // still demands the exact group @GGroupID unless that is null or the fixed GUID. A row
            // must therefore both equal @GGroupID and sit in the user's subtree groups. With a
            // null @GGroupID, #KG covers every group and #KGU keeps all the user's groups.
            // Balances split by RadyabiNo and SefareshNo, and the text filters follow
            // usp_ListKalaService3, including the joined-fields rule.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaServiceByProduction3]
(
	@FinancialYear int,
	@GInvID uniqueidentifier,
	@GuCode uniqueidentifier,
	@GGroupID uniqueidentifier,
	@GProductionOrderId uniqueidentifier,
	@KalaNo nvarchar(200),
	@KalaName nvarchar(200),
	@KalaName1 nvarchar(200),
	@KalaName2 nvarchar(200)
)
AS
BEGIN
	CREATE TABLE #KG (
		GGroupID uniqueidentifier
	)
	INSERT INTO #KG (GGroupID)
	SELECT @GGroupID
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))
	UNION ALL
	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))
	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode AND GKalaGroupId IN (SELECT GGroupID FROM #KG)
	CREATE TABLE #SndKala (
		GKalaId uniqueidentifier NOT NULL,
		Amount decimal(20, 8) NOT NULL,
		RadyabiNo nvarchar(20) NOT NULL,
		SefareshNo nvarchar(20) NOT NULL,
		) ON [PRIMARY]
	INSERT INTO #SndKala (GKalaId, Amount, RadyabiNo, SefareshNo)
	SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,
		ISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo
	FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID
	WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear
		AND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))
		AND (dbo.InvUser.GuCode = @GuCode)
	GROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')
	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]
	IF @GInvID IS NULL
	BEGIN
		INSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala
	END
	ELSE
	BEGIN
		INSERT INTO #KoP SELECT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID
	END
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,
		Kala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight,
		Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.KalaGroup, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,
		Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(Amount, 0) AS Amount, ISNULL(RadyabiNo, '') AS RadyabiNo,
		ISNULL(SefareshNo, '') AS SefareshNo, kala.HaveWarranty, kala.HaveDaghi, kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,
		Kala.SaleInternet, kala.KalaBatch, kala.Active, kala.SaleInTablet, kala.TabletOrder, Kala.zaribTablet, Kala.Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed
	FROM dbo.View_KalaServiceWithGroup AS Kala  LEFT OUTER JOIN #SndKala ON Kala.GKalaID = #SndKala.GKalaID INNER JOIN
		#KoP ON #kop.GKalaID = Kala.GkalaID
	WHERE (ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') = @GGroupID
			OR ISNULL(@GGroupID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')
		AND GroupID <> 0
		AND Kala.GKalaID IN (SELECT GKalaID FROM dbo.ProductionOrderDetail WHERE GProductionOrderId = @GProductionOrderId)
		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)
		AND
		(ISNULL(KalaNo, '') LIKE '%' + @KalaNo + '%' OR ISNULL(barCode, '') LIKE '%' + @KalaNo + '%') AND
                (
                 (ISNULL(KalaName, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName2 + '%') OR
                 (ISNULL(KalaDesc, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName2 + '%') OR
                 (ISNULL(KalaDesc2, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName2 + '%') OR
                 (ISNULL(KalaDesc3, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName2 + '%') OR
                 (ISNULL(KalaDesc4, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName2 + '%') OR
                 (ISNULL(FaniNo, '') LIKE '%' + @KalaName + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName2 + '%') OR
                 ((ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName  + '%' AND
                  (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName1 + '%' AND
                  (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName2 + '%'))
	DROP TABLE #KG
	DROP TABLE #KGU
	DROP TABLE #KoP
	DROP TABLE #SndKala
END";

            // Like the other production list, this result has no ORDER BY.
            ExecuteCommand(strQuery);
            // This stub and the ALTER below define usp_ListKalaServiceSelectByNameAndBarcode,
            // which searches like the label variant but matches barcodes from KalaBarcode instead
            // of attribute labels.
            strQuery = @"CREATE PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndBarcode]
AS
SELECT * FROM tblKala";

            // The stub must exist before the ALTER below can replace its body.
            ExecuteCommand(strQuery);

            // #KBC copies every KalaBarcode row and is left joined, so an item with three barcodes
            // appears three times, each with one Barcode in place of the view's barCode. An item
            // with no barcode gets a null Barcode, fails the barcode test and can only match by
            // name. KalaNo must always contain @KalaCode; after that, either Barcode contains
            // @Barcode or one field holds all three name words. As in the label variant, the #KGU
            // join uses no ISNULL, and this result carries no Yekta columns.
            strQuery = @"ALTER PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndBarcode]
(
	@GuCode uniqueidentifier,
	@KalaCode nvarchar(100),
	@KalaName nvarchar(100),
	@KalaName1 nvarchar(100),
	@KalaName2 nvarchar(100),
	@Barcode nvarchar(100)
)
AS
BEGIN
	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]
	INSERT INTO #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')
	INSERT INTO #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode
	SELECT GKalaId, Barcode INTO #KBC FROM KalaBarcode
	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,
		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, #KBC.Barcode,
		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,
		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,
		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel
	INTO #KalaService
	FROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN #KGU ON Kala.GGroupID = #KGU.GKalaGroupId LEFT OUTER JOIN
		#KBC ON Kala.GKalaID = #KBC.GKalaId
	SELECT #KalaService.*, '' AS Lable
	FROM #KalaService
	WHERE (KalaNo LIKE '%' + @KalaCode + '%')
		AND (
			 (Barcode LIKE '%' + @Barcode + '%') OR
			 (FaniNo LIKE '%' + @KalaName + '%' AND FaniNo LIKE '%' + @KalaName1 + '%' AND FaniNo LIKE '%' + @KalaName2 + '%') OR
			 (KalaName LIKE '%' + @KalaName + '%' AND KalaName LIKE '%' + @KalaName1 + '%' AND KalaName LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc LIKE '%' + @KalaName + '%' AND KalaDesc LIKE '%' + @KalaName1 + '%' AND KalaDesc LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc2 LIKE '%' + @KalaName + '%' AND KalaDesc2 LIKE '%' + @KalaName1 + '%' AND KalaDesc2 LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc3 LIKE '%' + @KalaName + '%' AND KalaDesc3 LIKE '%' + @KalaName1 + '%' AND KalaDesc3 LIKE '%' + @KalaName2 + '%') OR
			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')OR
			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')
			)
	DROP TABLE #KGU
	DROP TABLE #KBC
	DROP TABLE #KalaService
END";

            // Final command: the view and all six procedures have now been sent, each stub ahead
            // of its ALTER and IngFormula ahead of the procedures that read it.
            ExecuteCommand(strQuery);
        }
    }
}
