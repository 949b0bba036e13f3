/*
 * Defines the IngFormula view and six stored procedures that list items, running one
 * base.ExecuteCommand call per statement in a fixed order. Each object is first created as a stub
 * and then altered to its real body. Depending on the procedure, temporary tables are filled with
 * the caller's permitted groups from KalaGroupUser, a group subtree from KalaGroup, per-item stock
 * from View_SanadKala and the items allowed by order points. These are then joined to
 * View_KalaServiceWithGroup in one final SELECT. Two procedures also pick each item's latest price
 * and can filter by formula through IngFormula, so the view is set up first. Four of them match up
 * to three text terms against KalaName, KalaDesc to KalaDesc4 and FaniNo.
 */
using System;

namespace Dorsanex.Data
{
	/// <summary>
	/// بروزرسانی بعضی Table ها
	/// </summary>
	public partial class FixTables: DbBaseClass
	{
		/// <summary>
		/// Creates or refreshes the IngFormula view and the listing procedures. Each object is
		/// first created as a stub and then altered to its real body, so the ALTER always finds an
		/// existing object, whether or not the database already had it.
		/// </summary>
		private void ListKala()
		{
			// str holds exactly one statement at a time, and each assignment replaces the whole
			// previous text. In SQL Server, CREATE VIEW, CREATE PROCEDURE and their ALTER forms
			// must each be the only statement in their batch. That is why every definition gets
			// its own ExecuteCommand call instead of being joined into one script. Any new object
			// added here needs the same pair of calls, kept in the same order.
			string str;
 
			// The view must exist before any procedure below is run, because every formula filter
			// reads it. Its stub body is replaced by the ALTER that follows.
			str = "CREATE VIEW [dbo].[IngFormula]\r\n" + 
						"AS\r\n" + 
						"SELECT *\r\n" + 
						"FROM   dbo.Formula ";
			// The stub's SELECT * body is never used by the procedures. Only the ALTER in the next
			// call fixes the columns they read, so running the method again ends with the same
			// view definition.
			base.ExecuteCommand(str);

			// Each row pairs a formula and its product with one ingredient, so a formula with 3
			// ingredients gives 3 rows. The formula filters below walk this view from product to
			// ingredient.
			str = "ALTER VIEW [dbo].[IngFormula]\r\n" + 
						"AS\r\n" + 
						"SELECT dbo.Formula.GFormulaId, dbo.Formula.GProductId, dbo.Ingredients.GKalaId\r\n" + 
						"FROM   dbo.Formula INNER JOIN dbo.Ingredients ON dbo.Formula.GFormulaId = dbo.Ingredients.GFormulaId";
			// Renaming any of the three columns breaks the formula filters in usp_ListKalaService
			// and usp_ListKalaService3 when they run. Those filters step down through formulas by
			// matching GProductId against the GKalaId values found one level up. Example: formula
			// F makes product P from A and B, and another formula makes A from C. With @GFormulaID
			// = F, level one yields A and B, and level two yields C, because C's row has
			// GProductId = A. The steps stop after four levels. Repeated ids from UNION ALL do no
			// harm, since the list is only used with IN.
			base.ExecuteCommand(str);
 
			// The stub body only has to be valid so the object exists. The ALTER below replaces it
			// entirely.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaService]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// In the procedure altered next, @SefRad = 0 keeps one stock row per item, with empty
			// RadyabiNo and SefareshNo. @SefRad = 1 groups stock by both numbers, so an item held
			// under two SefareshNo values comes back as two rows in the second branch. Stock
			// counts only inventories linked to @GuCode in InvUser. When @GInvID is NULL, it
			// counts only those whose NoCalc is 0. #KoP starts as every item, or as the distinct
			// items with an order point in @GInvID. The label filter then deletes from it the
			// items that lack @GAttributeDetailId.
			base.ExecuteCommand(str);
			
			// #KG holds the chosen group, its children and further descendants down to six levels
			// below it. Groups deeper than that are left out. When @GGroupID is NULL, #KG holds
			// one NULL row plus every group, because only the "OR @GGroupID IS NULL" branch
			// matches, and the deeper levels match nothing since "= NULL" is never true.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaService]\r\n" +
								"(\r\n" + 
									"\t@FinancialYear int,\r\n" +
									"\t@GInvID uniqueidentifier,\r\n" + 
									"\t@GuCode uniqueidentifier,\r\n" + 
									"\t@GGroupID uniqueidentifier,\r\n" + 
									"\t@GCustomerGroupID uniqueidentifier,\r\n" + 
									"\t@GBranchId uniqueidentifier,\r\n" + 
									"\t@OperDate nvarchar(10),\r\n" + 
									"\t@InvKalaTypeID int,\r\n" + 
									"\t@GSimilarKalaId uniqueidentifier,\r\n" + 
									"\t@BrokerId uniqueidentifier,\r\n" + 
									"\t@GFormulaId uniqueidentifier,\r\n" + 
									"\t@GAttributeDetailId uniqueidentifier = NULL,\r\n" + 
									"\t@SefRad bit = 0\r\n" + 
								")\r\n" + 
								"AS\r\n" + 
								"BEGIN\r\n" +
									"\tCREATE TABLE #KG (\r\n" +
									"\t\tGGroupID uniqueidentifier\r\n" +
									"\t)\r\n" +
									"\tINSERT INTO #KG (GGroupID) \r\n" +
									"\tSELECT @GGroupID\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))\r\n" +
									"\tUNION ALL\r\n" +
									"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))\r\n" +
									"\n" +
									"\tCREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" +
									"\tINSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" +
									"\tINSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode\r\n" +

									"\tCREATE TABLE #tmpAmt (\r\n" +
										"\t\tGKalaId uniqueidentifier NOT NULL,\r\n" +
										"\t\tAmount decimal(20, 8) NOT NULL,\r\n" +
										"\t\tRadyabiNo nvarchar(20) NOT NULL,\r\n" +
										"\t\tSefareshNo nvarchar(20) NOT NULL,\r\n" +
									"\t\t) ON [PRIMARY]\r\n" +

									"\tIF @SefRad = 0\r\n" +
									"\tBEGIN\r\n" +
										"\t\tINSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo) \r\n" +
										"\t\tSELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount, '', ''\r\n" +
										"\t\tFROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID \r\n" +
										"\t\tWHERE dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" +
										"\t\t\tAND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))\r\n" +
										"\t\t\tAND (dbo.InvUser.GuCode = @GuCode)\r\n" +
										"\t\tGROUP BY GKalaID\r\n" +
									"\tEND\r\n" +
									"\tELSE\r\n" +
									"\tBEGIN\r\n" +
										"\t\tINSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo) \r\n" +
										"\t\tSELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,\r\n" +
											"\t\t\tISNULL(View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo\r\n" +
										"\t\tFROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID \r\n" +
										"\t\tWHERE dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" +
										"\t\t\tAND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))\r\n" +
										"\t\t\tAND (dbo.InvUser.GuCode = @GuCode)\r\n" +
										"\t\tGROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')\r\n" +
									"\tEND\r\n" +

									"	SELECT SP.GKalaID, Price, SP.StartDate\r\n" +
									"	INTO #KalaPrce\r\n" +
									"	FROM   (SELECT spd.GKalaID, Price, spm.StartDate + CAST(spm.StatementPriceMainID AS nvarchar(10)) AS StartDate,\r\n" +
									"				spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10) AS SortKey\r\n" +
									"			FROM dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID\r\n" +
									"			WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate) AS SP INNER JOIN\r\n" +
									"			(SELECT GKalaID, MAX(spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10)) AS SortKey\r\n" +
									"			FROM   dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID\r\n" +
									"			WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate\r\n" +
									"			GROUP BY GKalaID) AS LP ON LP.GKalaID = SP.GKalaID AND LP.SortKey = SP.SortKey\r\n" +

									"	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" +
									"	IF @GInvID IS NULL\r\n" +
									"	BEGIN\r\n" +
									"		INSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala\r\n" +
									"	END\r\n" +
									"	ELSE\r\n" +
									"	BEGIN\r\n" +
									"		INSERT INTO #KoP SELECT DISTINCT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID\r\n" +
									"	END\r\n" +

									"	IF @GAttributeDetailId IS NOT NULL\r\n" +
									"	BEGIN\r\n" +
									"		DELETE FROM #KoP WHERE GKalaID NOT IN (SELECT GKalaID FROM KalaLabel WHERE GAttributeDetailId = @GAttributeDetailId)\r\n" +
									"	END\r\n" +

									"	SELECT * INTO #Kala FROM dbo.View_KalaServiceWithGroup\r\n" +

									"	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" +
									"		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,\r\n" +
									"		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,\r\n" +
									"		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" +
									"		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" +									"	FROM #Kala AS Kala\r\n" +
									"	WHERE (GroupID = 0 OR Kala.InvKalaTypeID = 7) AND (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)\r\n" +
									"		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)\r\n" +
									"		AND @GAttributeDetailId IS NULL\r\n" +
									"\tUNION ALL\r\n" +
									"	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" +
									"		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,\r\n" +
									"		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(#tmpAmt.Amount, 0) AS Amount,\r\n" +
									"		0 AS ReserveAmount, #tmpAmt.RadyabiNo, #tmpAmt.SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active,\r\n" +
									"		ISNULL(#KalaPrce.Price, 0) AS UnitPrice, StartDate AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" +
									"		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" +									"	FROM #Kala AS Kala INNER JOIN \r\n" +
									"		#KoP ON #kop.GKalaID = Kala.GkalaID LEFT OUTER JOIN\r\n" +
									"		#tmpAmt ON Kala.GKalaID = #tmpAmt.GKalaID LEFT OUTER JOIN\r\n" +
									"		#KalaPrce ON Kala.GKalaID = #KalaPrce.GKalaID\r\n" +
									"	WHERE (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)\r\n" +
									"		AND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU WHERE GKalaGroupId IN (SELECT GGroupID FROM #KG))\r\n" +
									"		AND (@GSimilarKalaId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM tblSimilarKala WHERE GMasterKalaID = @GSimilarKalaId))\r\n" +
									"		AND (@BrokerId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM KalaToBroker AS Kb INNER JOIN PersonToBroker AS Pb ON Kb.PersonToBrokerId = Pb.PersonToBrokerId WHERE Pb.PersonId = @BrokerId))\r\n" +
									"		AND (@GFormulaID IS NULL OR Kala.GKalaID IN (\r\n" +
		"	                        SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID\r\n" +
		"	                        UNION ALL\r\n" +
		"	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)\r\n" +
		"	                        UNION ALL\r\n" +
		"	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID))\r\n" +
		"	                        UNION ALL\r\n" +
		"	                        SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)))))\r\n" +
									"	ORDER BY Kala.KalaName\r\n" +

									"	DROP TABLE #KG\r\n" +
									"	DROP TABLE #KGU\r\n" +
									"	DROP TABLE #KoP\r\n" +
									"	DROP TABLE #tmpAmt\r\n" +
									"	DROP TABLE #KalaPrce\r\n" +
									"	DROP TABLE #Kala\r\n" +
								"END";
			// The result is built from two UNION ALL branches. The first lists permitted items
			// with GroupID 0 or InvKalaTypeID 7, with Amount and UnitPrice set to zero, and it
			// returns nothing when @GAttributeDetailId is set. The second needs #KoP and #KG and
			// sets Amount to incoming minus outgoing, so 10 in and 3 out gives 7. The price comes
			// from the row with the highest SortKey, which is the start date followed by the list
			// id padded to ten digits. Ids 9 and 12 on the same date therefore compare as
			// 0000000009 < 0000000012, not '9' > '12'. PriceDate carries the start date followed
			// by the unpadded id.
			base.ExecuteCommand(str);


			// Stub only; the ALTER below gives the real body.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaServiceByProduction]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// In the procedure altered next, #SndKala always groups stock by RadyabiNo and
			// SefareshNo, so an item with stock under two order numbers appears twice. An item
			// with no stock row still appears through the LEFT OUTER JOIN, and ISNULL turns its
			// Amount into 0 and its numbers into empty strings. No price, group subtree, label or
			// formula step is used here. #KoP is filled from KalaOrderPoint without DISTINCT, so
			// an item listed there twice for @GInvID is joined twice.
			base.ExecuteCommand(str);

			// Only items listed in the production order's details are returned, and only those
			// with a nonzero GroupID. @GGroupID must match the item's own group exactly, so
			// subgroups are not included. A NULL or all-zero @GGroupID accepts every group.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaServiceByProduction]\r\n" + 
						"(\r\n" + 
							"\t@FinancialYear int,\r\n" + 
							"\t@GInvID uniqueidentifier,\r\n" + 
							"\t@GuCode uniqueidentifier,\r\n" + 
							"\t@GGroupID uniqueidentifier,\r\n" + 
							"\t@GProductionOrderId uniqueidentifier\r\n" + 
						")\r\n" + 
						"AS\r\n" + 
						"BEGIN\r\n" + 
							"\tCREATE TABLE #KlGr(GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
							"\tINSERT INTO  #KlGr (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" + 
							"\tINSERT INTO  #KlGr (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode\r\n" + 
							"\t\r\n" + 
							"\tCREATE TABLE #SndKala (\r\n" + 
								"\t\tGKalaId uniqueidentifier NOT NULL,\r\n" + 
								"\t\tAmount decimal(20, 8) NOT NULL,\r\n" + 
								"\t\tRadyabiNo nvarchar(20) NOT NULL,\r\n" + 
								"\t\tSefareshNo nvarchar(20) NOT NULL,\r\n" + 
							"\t\t) ON [PRIMARY] \r\n" + 
							"\tINSERT INTO #SndKala (GKalaId, Amount, RadyabiNo, SefareshNo)\r\n" + 
							"\tSELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,\r\n" + 
								"\t\tISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo\r\n" + 
							"\tFROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID\r\n" + 
							"\tWHERE dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" + 
							"\t\tAND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))\r\n" + 
							"\t\tAND (dbo.InvUser.GuCode = @GuCode)\r\n" + 
							"\tGROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')\r\n" + 
							"\r\n" + 
							"\tCREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
							"\tIF @GInvID IS NULL\r\n" + 
							"\tBEGIN\r\n" + 
								"\t\tINSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala\r\n" + 
							"\tEND\r\n" + 
							"\tELSE\r\n" + 
							"\tBEGIN\r\n" + 
								"\t\tINSERT INTO #KoP SELECT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID\r\n" + 
							"\tEND\r\n" + 
							"\r\n" + 
							"\tSELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,\r\n" + 
								"\t\tKala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight,\r\n" +
								"\t\tKala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.KalaGroup, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,\r\n" +
								"\t\tKala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(Amount, 0) AS Amount, ISNULL(RadyabiNo, '') AS RadyabiNo, \r\n" +
								"\t\tISNULL(SefareshNo, '') AS SefareshNo, kala.HaveWarranty, kala.HaveDaghi, kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,\r\n" +
								"\t\tKala.SaleInternet, kala.KalaBatch, kala.Active, kala.SaleInTablet, kala.TabletOrder, Kala.zaribTablet, Kala.Effective,\r\n" +
								"\t\tcode1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" +							"\tFROM dbo.View_KalaServiceWithGroup AS Kala LEFT OUTER JOIN #SndKala ON Kala.GKalaID = #SndKala.GKalaID INNER JOIN \r\n" +
								"\t\t#KoP ON #kop.GKalaID = Kala.GkalaID\r\n" +
							"\tWHERE (ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') = @GGroupID\r\n" +
									"\t\t\tOR ISNULL(@GGroupID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')\r\n" +
								"\t\tAND GroupID <> 0\r\n" +
								"\t\tAND Kala.GKalaID IN (SELECT GKalaID FROM dbo.ProductionOrderDetail WHERE GProductionOrderId = @GProductionOrderId)\r\n" +
								"\t\tAND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KlGr)\r\n" +
							"\tDROP TABLE #KlGr\r\n" +
							"\tDROP TABLE #KoP\r\n" +
							"\tDROP TABLE #SndKala\r\n" +
						"END";
			// GroupID <> 0 excludes the items that usp_ListKalaService's first branch lists
			// without stock. The result carries extra columns such as KalaGroup, HaveWarranty,
			// HaveDaghi, WarrantyMonth, SaleInTablet, TabletOrder and zaribTablet. Effective is
			// read from the view here, not returned as a constant 0. Callers that share result
			// handling with the other listing procedures must allow for this column set. No ORDER
			// BY is applied, so the row order is not fixed.
			base.ExecuteCommand(str);


			// Stub only; the ALTER below gives the real body.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndLabel]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// In the procedure altered next, @KalaCode matches KalaNo or barCode. Each of the six
			// field groups needs all three name terms in the same column. An empty term becomes
			// '%%' and matches any non-NULL text. The columns are not wrapped in ISNULL, so an
			// item whose FaniNo is NULL fails the FaniNo group but can still match through
			// KalaName or one of the descriptions. With SQL Server's default NULL concatenation, a
			// NULL search parameter makes its LIKE unknown, which drops the row.
			base.ExecuteCommand(str);

			// Items are joined to #KGU on GGroupID without ISNULL, so an item whose group is NULL
			// never matches, even though the all-zero id is seeded. Inactive items come back only
			// when @UnActive is 1.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndLabel]\r\n" + 
								"(\r\n" + 
									"\t@GuCode uniqueidentifier,\r\n" +
									"\t@UnActive bit,\r\n" +
									"\t@KalaCode nvarchar(100),\r\n" + 
									"\t@KalaName nvarchar(100),\r\n" + 
									"\t@KalaName1 nvarchar(100),\r\n" + 
									"\t@KalaName2 nvarchar(100),\r\n" + 
									"\t@KalaLabel nvarchar(100)\r\n" + 
								")\r\n" + 
								"AS\r\n" + 
								"BEGIN\r\n" + 
									"\tCREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
									"\tINSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" + 
									"\tINSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode\r\n" + 
									
									"\tSELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" +
										 "\t\tKala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,\r\n" +
										 "\t\tKala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,\r\n" +
										 "\t\t'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" +
										 "\t\tcode1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" + 				"\tINTO #KalaService\r\n" + 
									"\tFROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN #KGU ON Kala.GGroupID = #KGU.GKalaGroupId\r\n" +
									"\tWHERE Kala.Active = 1 OR @UnActive = 1\r\n" +

									"\tSELECT GKalaId, AttributeDetailValue AS Lable\r\n" +
									"\tINTO #LBL\r\n" +
									"    FROM dbo.KalaLabel INNER JOIN\r\n" +
									"		dbo.Attribute ON dbo.KalaLabel.GAttributeID = dbo.Attribute.GAttributeID INNER JOIN\r\n" +
									"		dbo.AttributeDetail AS Atd ON dbo.KalaLabel.GAttributeDetailID = Atd.GAttributeDetailID\r\n" +
									"	WHERE (1 = 2) OR (LEN(@KalaLabel) > 0 AND AttributeDetailValue LIKE '%' + @KalaLabel + '%')\r\n" +

									"	SELECT #KalaService.*, '' AS Lable\r\n" +
									"	FROM #KalaService\r\n" +
									"	WHERE (KalaNo LIKE '%' + @KalaCode + '%' OR barCode LIKE '%' + @KalaCode + '%')\r\n" +
									"		AND (\r\n" +
									"			 (FaniNo LIKE '%' + @KalaName + '%' AND FaniNo LIKE '%' + @KalaName1 + '%' AND FaniNo LIKE '%' + @KalaName2 + '%') OR\r\n" +
									"			 (KalaName LIKE '%' + @KalaName + '%' AND KalaName LIKE '%' + @KalaName1 + '%' AND KalaName LIKE '%' + @KalaName2 + '%') OR\r\n" +
									"			 (KalaDesc LIKE '%' + @KalaName + '%' AND KalaDesc LIKE '%' + @KalaName1 + '%' AND KalaDesc LIKE '%' + @KalaName2 + '%') OR\r\n" +
									"			 (KalaDesc2 LIKE '%' + @KalaName + '%' AND KalaDesc2 LIKE '%' + @KalaName1 + '%' AND KalaDesc2 LIKE '%' + @KalaName2 + '%') OR\r\n" +
									"			 (KalaDesc3 LIKE '%' + @KalaName + '%' AND KalaDesc3 LIKE '%' + @KalaName1 + '%' AND KalaDesc3 LIKE '%' + @KalaName2 + '%') OR\r\n" +
									"			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')OR\r\n" +
									"			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')\r\n" +
									"			)\r\n" +
									"        AND (GKalaId IN (SELECT GKalaId FROM #LBL)\r\n" +
									"             OR ISNULL(LEN(@KalaLabel), 0) = 0)\r\n" +
 
									"	DROP TABLE #KGU\r\n" +
									"	DROP TABLE #LBL\r\n" +
									"	DROP TABLE #KalaService\r\n" +
								"END";
			// #LBL is filled only when @KalaLabel has at least one character, because 1 = 2 is
			// never true and only the LEN test can pass. With an empty label, LEN gives 0, and
			// with a NULL label, ISNULL turns LEN's NULL into 0. Either way the last condition
			// passes every row. A label such as ab keeps items that have any label value
			// containing ab. The returned Lable column is always an empty string, whatever
			// matched. Inactive items are filtered out before the text search, in #KalaService.
			base.ExecuteCommand(str);



			// Stub only; the ALTER below gives the real body.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaService3]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// The procedure altered next runs its text search on the derived table Kalala, after
			// the two branches are joined. Items from the first branch must therefore match the
			// search too. Every column is wrapped in ISNULL, so an item with a NULL KalaDesc2 is
			// compared as an empty string and can match when the terms are empty. Unlike
			// usp_ListKalaService, it has no @SefRad parameter. RadyabiNo and SefareshNo are
			// always empty, and PriceDate is the bare start date.
			base.ExecuteCommand(str);


			// The group, permission, stock, order-point, label and formula steps follow
			// usp_ListKalaService. The differences are that stock is never split by tracking
			// numbers and the view is read directly rather than through a copy.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaService3]\r\n" + 
								"(\r\n" +
									"\t@FinancialYear int,\r\n" + 
									"\t@GInvID uniqueidentifier,\r\n" +
									"\t@GuCode uniqueidentifier,\r\n" + 
									"\t@GGroupID uniqueidentifier,\r\n" + 
									"\t@GCustomerGroupID uniqueidentifier,\r\n" + 
									"\t@GBranchId uniqueidentifier,\r\n" + 
									"\t@OperDate nvarchar(10),\r\n" + 
									"\t@KalaNo nvarchar(200),\r\n" + 
									"\t@KalaName nvarchar(200),\r\n" + 
									"\t@KalaName1 nvarchar(200),\r\n" + 
									"\t@KalaName2 nvarchar(200),\r\n" + 
									"\t@InvKalaTypeID int,\r\n" + 
									"\t@GSimilarKalaId uniqueidentifier,\r\n" + 
									"\t@BrokerId uniqueidentifier,\r\n" + 
									"\t@GFormulaId uniqueidentifier,\r\n" + 
									"\t@GAttributeDetailId uniqueidentifier = NULL\r\n" + 
								")\r\n" + 
								"AS\r\n" + 
									"BEGIN\r\n" + 
										"\tCREATE TABLE #KG (\r\n" + 
											"\t\tGGroupID uniqueidentifier\r\n" + 
										"\t)\r\n" +
										"\tINSERT INTO #KG (GGroupID) \r\n" +
											"\tSELECT @GGroupID\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))\r\n" +
											"\tUNION ALL\r\n" +
											"\tSELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))\r\n" +
										"\n" +
										"\tCREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
										"\tINSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" + 
										"\tINSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode\r\n" +
										"\r\n" +
										"\tCREATE TABLE #tmpAmt (\r\n" + 
											"\t\tGKalaId uniqueidentifier NOT NULL,\r\n" + 
											"\t\tAmount decimal(20, 8) NOT NULL,\r\n" + 
											"\t\tRadyabiNo nvarchar(20) NOT NULL,\r\n" + 
											"\t\tSefareshNo nvarchar(20) NOT NULL,\r\n" + 
										"\t\t) ON [PRIMARY]\r\n" + 
										"\tINSERT INTO #tmpAmt (GKalaId, Amount, RadyabiNo, SefareshNo) \r\n" + 
										"\tSELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount, '', ''\r\n" + 
										"\tFROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID\r\n" + 
										"\tWHERE dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" + 
											"\t\tAND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))\r\n" + 
											"\t\tAND (dbo.InvUser.GuCode = @GuCode)\r\n" + 
									 "\tGROUP BY GKalaID--, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')\r\n" +
										"\r\n" + 
										"\tSELECT SP.GKalaID, Price, SP.StartDate\r\n" + 
										"\tINTO #KalaPrce\r\n" + 
										"\tFROM (\r\n" + 
											"\t\tSELECT spd.GKalaID, Price, spm.StartDate, spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10) AS SortKey\r\n" + 
											"\t\tFROM dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID\r\n" + 
											"\t\tWHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate) AS SP INNER JOIN\r\n" + 
											"\t\t(SELECT GKalaID, MAX(spm.StartDate + RIGHT(REPLICATE('0', 10) + CAST(spm.StatementPriceMainID AS nvarchar(10)), 10)) AS SortKey\r\n" + 
											"\t\t FROM   dbo.StatementPriceMain AS spm INNER JOIN dbo.StatementPrice AS spd ON spm.GStatementPriceMainID = spd.GStatementPriceMainID\r\n" + 
											"\t\t WHERE spd.GCustomerGroupID = @GCustomerGroupID AND spm.GBranchId = @GBranchId AND spm.StartDate <= @OperDate\r\n" + 
											"\t\t GROUP BY GKalaID) AS LP ON LP.GKalaID = SP.GKalaID AND LP.SortKey = SP.SortKey\r\n" + 
										"\r\n" + 										"\tCREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
											"\tIF @GInvID IS NULL\r\n" + 
											"\tBEGIN\r\n" + 
												"\t\tINSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala\r\n" + 
											"\tEND\r\n" + 
											"\tELSE\r\n" + 
											"\tBEGIN\r\n" + 
												"\t\tINSERT INTO #KoP SELECT DISTINCT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID\r\n" + 
											"\tEND\r\n" + 										"\tIF @GAttributeDetailId IS NOT NULL\r\n" + 
											"\tBEGIN\r\n" + 
												"\t\tDELETE FROM #KoP WHERE GKalaID NOT IN (SELECT GKalaID FROM KalaLabel WHERE GAttributeDetailId = @GAttributeDetailId)\r\n" + 
											"\tEND\r\n" +
										"	SELECT * FROM (\r\n" +
											"	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" + 
											"		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,\r\n" + 
											"		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,\r\n" + 
											"		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" + 
											"		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" + 										"	FROM dbo.View_KalaServiceWithGroup AS Kala\r\n" + 
											"	WHERE (GroupID = 0 OR Kala.InvKalaTypeID = 7) AND (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)\r\n" + 
												"\t\tAND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)\r\n" + 
												"\t\tAND @GAttributeDetailId IS NULL\r\n" +
											"\tUNION ALL\r\n" + 
											"	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" + 
											"		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode,\r\n" + 
											"		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(#tmpAmt.Amount, 0) AS Amount,\r\n" + 
											"		0 AS ReserveAmount, '' AS RadyabiNo, '' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active,\r\n" + 
											"		ISNULL(#KalaPrce.Price, 0) AS UnitPrice, StartDate AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" + 
											"		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" + 										"	FROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN \r\n" + 
											"		#KoP ON #kop.GKalaID = Kala.GkalaID LEFT OUTER JOIN\r\n" + 
											"		#tmpAmt ON Kala.GKalaID = #tmpAmt.GKalaID LEFT OUTER JOIN\r\n" + 
											"		#KalaPrce ON Kala.GKalaID = #KalaPrce.GKalaID\r\n" + 
											"	WHERE (Kala.InvKalaTypeID = @InvKalaTypeID OR @InvKalaTypeID = 0)\r\n" + 
												"\t\tAND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU WHERE GKalaGroupId IN (SELECT GGroupID FROM #KG))\r\n" +
												"\t\tAND (@GSimilarKalaId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM tblSimilarKala WHERE GMasterKalaID = @GSimilarKalaId))\r\n" + 
												"\t\tAND (@BrokerId IS NULL OR Kala.GKalaID IN (SELECT GKalaId FROM KalaToBroker AS Kb INNER JOIN PersonToBroker AS Pb ON Kb.PersonToBrokerId = Pb.PersonToBrokerId WHERE Pb.PersonId = @BrokerId))\r\n" + 
												"\t\tAND (@GFormulaID IS NULL OR Kala.GKalaID IN (\r\n" +
															"\t\t\t\t\t\t\t\tSELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID\r\n" +
															"\t\t\t\t\t\t\t\tUNION ALL\r\n" +
															"\t\t\t\t\t\t\t\tSELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)\r\n" +
															"\t\t\t\t\t\t\t\tUNION ALL\r\n" +
															"\t\t\t\t\t\t\t\tSELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID))\r\n" +
															"\t\t\t\t\t\t\t\tUNION ALL\r\n" +
															"\t\t\t\t\t\t\t\tSELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GProductId IN (SELECT GKalaId FROM IngFormula WHERE GFormulaId = @GFormulaID)))))\r\n" + 

										"	) AS Kalala WHERE (ISNULL(KalaNo, '') LIKE '%' + @KalaNo + '%' OR ISNULL(barCode, '') LIKE '%' + @KalaNo + '%') AND\r\n" +
										"        (\r\n" +
										"            (ISNULL(KalaName, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            (ISNULL(KalaDesc, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            (ISNULL(KalaDesc2, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            (ISNULL(KalaDesc3, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            (ISNULL(KalaDesc4, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            (ISNULL(FaniNo, '') LIKE '%' + @KalaName + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"            ((ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName  + '%' AND\r\n" +
										"            (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName1 + '%' AND\r\n" +
										"            (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName2 + '%'))\r\n" +
										"	ORDER BY KalaName\r\n" +
											"\r\n" + 										"	DROP TABLE #KG\r\n" +
											"	DROP TABLE #KGU\r\n" + 
											"	DROP TABLE #KoP\r\n" + 
											"	DROP TABLE #tmpAmt\r\n" + 
											"	DROP TABLE #KalaPrce\r\n" +
									"END";
			// Six groups need all three terms inside one column. The seventh joins KalaName, the
			// four descriptions and FaniNo into one string, so terms can be found in different
			// fields. Example: with @KalaName in KalaName and @KalaName1 in KalaDesc2, no single
			// column holds both, but the joined string does. The join can also match a term that
			// runs across the boundary between two fields. The code test checks both KalaNo and
			// barCode against @KalaNo. Results are ordered by KalaName.
			base.ExecuteCommand(str);



			// Stub only; the ALTER below gives the real body.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaServiceByProduction3]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// The procedure altered next joins the production-order filter and the #SndKala stock
			// of usp_ListKalaServiceByProduction with the ISNULL-wrapped text search of
			// usp_ListKalaService3. Only #KGU is affected by #KG. When @GGroupID is NULL, #KG
			// holds every group, so #KGU becomes the user's groups plus the seeded all-zero id.
			// Stock rows are still split by RadyabiNo and SefareshNo, so one item can appear
			// several times.
			base.ExecuteCommand(str);

			// Unlike usp_ListKalaServiceByProduction, the permitted groups in #KGU are limited to
			// those in #KG. @GGroupID is still matched exactly against the item's group.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaServiceByProduction3]\r\n" + 
								"(\r\n" + 
									"\t@FinancialYear int,\r\n" + 
									"\t@GInvID uniqueidentifier,\r\n" + 
									"\t@GuCode uniqueidentifier,\r\n" + 
									"\t@GGroupID uniqueidentifier,\r\n" + 
									"\t@GProductionOrderId uniqueidentifier,\r\n" + 
									"\t@KalaNo nvarchar(200),\r\n" + 
									"\t@KalaName nvarchar(200),\r\n" + 
									"\t@KalaName1 nvarchar(200),\r\n" + 
									"\t@KalaName2 nvarchar(200)\r\n" + 
								")\r\n" + 
								"AS\r\n" + 
								"BEGIN\r\n" + 
									"\r\n" + 
									"\tCREATE TABLE #KG (\r\n" + 
										"\t\tGGroupID uniqueidentifier\r\n" + 
									"\t)\r\n" + 
									"	INSERT INTO #KG (GGroupID)\r\n" + 
										"\tSELECT @GGroupID\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID OR @GGroupID IS NULL\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID))))\r\n" + 
										"	UNION ALL\r\n" + 
										"	SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID IN (SELECT GGroupID FROM KalaGroup WHERE GParentGroupID = @GGroupID)))))\r\n" + 
									"	CREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
									"	INSERT INTO  #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" + 
									"	INSERT INTO  #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode AND GKalaGroupId IN (SELECT GGroupID FROM #KG)\r\n" + 
									"	CREATE TABLE #SndKala (\r\n" + 
										"\t\tGKalaId uniqueidentifier NOT NULL,\r\n" + 
										"\t\tAmount decimal(20, 8) NOT NULL,\r\n" + 
										"\t\tRadyabiNo nvarchar(20) NOT NULL,\r\n" + 
										"\t\tSefareshNo nvarchar(20) NOT NULL,\r\n" + 
									"\t\t) ON [PRIMARY] \r\n" + 
									"	INSERT INTO #SndKala (GKalaId, Amount, RadyabiNo, SefareshNo)\r\n" + 
									"	SELECT GKalaId, SUM(dbo.View_SanadKala.Varede) - SUM(dbo.View_SanadKala.Sadere) AS Amount,\r\n" + 
										"\t\tISNULL(dbo.View_SanadKala.RadyabiNo, '') AS RadyabiNo, ISNULL(dbo.View_SanadKala.SefareshNo, '') AS SefareshNo\r\n" + 
									"	FROM dbo.View_SanadKala INNER JOIN tblInv ON View_SanadKala.GInvID = tblInv.GInvID INNER JOIN InvUser ON tblInv.GInvID = InvUser.GInvID\r\n" + 
									"	WHERE dbo.View_SanadKala.FinancialYear = @FinancialYear\r\n" + 
										"\t\tAND (dbo.View_SanadKala.GInvID = @GInvID OR (@GInvID IS NULL AND tblInv.NoCalc = 0))\r\n" + 
										"\t\tAND (dbo.InvUser.GuCode = @GuCode)\r\n" + 
									"	GROUP BY GKalaID, ISNULL(dbo.View_SanadKala.RadyabiNo, ''), ISNULL(dbo.View_SanadKala.SefareshNo, '')\r\n" + 
									"	CREATE TABLE #KoP (GKalaID uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
									"	IF @GInvID IS NULL\r\n" + 
									"	BEGIN\r\n" + 
										"\t\tINSERT INTO #KoP (GKalaID) SELECT GKalaID FROM tblKala\r\n" + 
									"	END\r\n" + 
									"	ELSE\r\n" + 
									"	BEGIN\r\n" + 
										"\t\tINSERT INTO #KoP SELECT GKalaID FROM KalaOrderPoint WHERE GInvID = @GInvID\r\n" + 
									"	END\r\n" + 
										"SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo,\r\n" + 
											"\t\tKala.KalaDesc, Kala.KalaDesc2, Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight,\r\n" + 
											"\t\tKala.KaLastatus, Kala.HEIGHT, Kala.SCALE, Kala.barCode, Kala.InvKalaTypeID, Kala.KalaGroup, Kala.GKalaID, Kala.GGroupID, Kala.IranCode,\r\n" + 
											"\t\tKala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, ISNULL(Amount, 0) AS Amount, ISNULL(RadyabiNo, '') AS RadyabiNo, \r\n" + 
											"\t\tISNULL(SefareshNo, '') AS SefareshNo, kala.HaveWarranty, kala.HaveDaghi, kala.WarrantyMonth, Kala.SerialForce, Kala.SerialPazir,\r\n" + 
											"\t\tKala.SaleInternet, kala.KalaBatch, kala.Active, kala.SaleInTablet, kala.TabletOrder, Kala.zaribTablet, Kala.Effective,\r\n" + 
											"\t\tcode1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, Kala.KalaLabel, YektaDedicate, YektaDedicateName, YektaIdentity, YektaName, YektaVahed\r\n" + 
									"	FROM dbo.View_KalaServiceWithGroup AS Kala  LEFT OUTER JOIN #SndKala ON Kala.GKalaID = #SndKala.GKalaID INNER JOIN \r\n" + 
											"\t\t#KoP ON #kop.GKalaID = Kala.GkalaID\r\n" + 
									"	WHERE (ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') = @GGroupID\r\n" + 
											"\t\t\tOR ISNULL(@GGroupID, '00000000-0000-0000-0000-000000000000') = '00000000-0000-0000-0000-000000000000')\r\n" + 
											"\t\tAND GroupID <> 0\r\n" + 
											"\t\tAND Kala.GKalaID IN (SELECT GKalaID FROM dbo.ProductionOrderDetail WHERE GProductionOrderId = @GProductionOrderId)\r\n" + 
											"\t\tAND ISNULL(Kala.GGroupID, '00000000-0000-0000-0000-000000000000') IN (SELECT GKalaGroupId FROM #KGU)\r\n" +
											"\t\tAND\r\n" +
										"\t(ISNULL(KalaNo, '') LIKE '%' + @KalaNo + '%' OR ISNULL(barCode, '') LIKE '%' + @KalaNo + '%') AND\r\n" +
										"                (\r\n" +
										"                 (ISNULL(KalaName, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaName, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 (ISNULL(KalaDesc, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 (ISNULL(KalaDesc2, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc2, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 (ISNULL(KalaDesc3, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc3, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 (ISNULL(KalaDesc4, '') LIKE '%' + @KalaName + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(KalaDesc4, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 (ISNULL(FaniNo, '') LIKE '%' + @KalaName + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName1 + '%' AND ISNULL(FaniNo, '') LIKE '%' + @KalaName2 + '%') OR\r\n" +
										"                 ((ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName  + '%' AND\r\n" +
										"                  (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName1 + '%' AND\r\n" +
										"                  (ISNULL(KalaName, '') + ISNULL(KalaDesc, '') + ISNULL(KalaDesc2, '') + ISNULL(KalaDesc3, '') + ISNULL(KalaDesc4, '') + ISNULL(FaniNo, '')) LIKE '%' + @KalaName2 + '%'))\r\n" +
									"	DROP TABLE #KG\r\n" +
									"	DROP TABLE #KGU\r\n" + 
									"	DROP TABLE #KoP\r\n" + 
									"	DROP TABLE #SndKala\r\n" + 
								"END";
			// The search terms sit in the same WHERE as the group, permission and production-order
			// tests, with no derived table in between, and all of them must hold. An item appears
			// only if it is in the production order's details, its GroupID is nonzero and its own
			// group equals @GGroupID, unless that parameter is NULL. No ORDER BY is applied. The
			// returned columns match usp_ListKalaServiceByProduction, including the tablet and
			// warranty fields.
			base.ExecuteCommand(str);


			// Stub only; the ALTER below gives the real body.
			str = "CREATE PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndBarcode]\r\n" + 
						"AS\r\n" + 
						"SELECT * FROM tblKala";
			// In the procedure altered next, #KBC copies every row of KalaBarcode before the join.
			// The result's Barcode column comes from KalaBarcode, not from the item's own barCode
			// field. @KalaCode is compared only with KalaNo. A row passes when its barcode
			// contains @Barcode or when all three name terms fall in one of the listed columns.
			// The columns are not wrapped in ISNULL, so a NULL column cannot match. An empty
			// @Barcode matches every item that has at least one barcode.
			base.ExecuteCommand(str);

			// Barcodes come from KalaBarcode through an outer join, so an item with 3 barcodes
			// appears 3 times. An item with no barcode gets a NULL Barcode, which never matches,
			// so it has to match by name instead.
			str = "ALTER PROCEDURE [dbo].[usp_ListKalaServiceSelectByNameAndBarcode]\r\n" + 
						"(\r\n" + 
							"\t@GuCode uniqueidentifier,\r\n" +
							"\t@KalaCode nvarchar(100),\r\n" + 
							"\t@KalaName nvarchar(100),\r\n" + 
							"\t@KalaName1 nvarchar(100),\r\n" + 
							"\t@KalaName2 nvarchar(100),\r\n" + 
							"\t@Barcode nvarchar(100)\r\n" + 
						")\r\n" + 
						"AS\r\n" + 
						"BEGIN\r\n" + 
							"\tCREATE TABLE #KGU (GKalaGroupId uniqueidentifier NOT NULL) ON [PRIMARY]\r\n" + 
							"\tINSERT INTO #KGU (GKalaGroupId) VALUES ('00000000-0000-0000-0000-000000000000')\r\n" + 
							"\tINSERT INTO #KGU (GKalaGroupId) SELECT GKalaGroupId FROM KalaGroupUser WHERE GuCode = @GuCode\r\n" + 
							"\t\r\n" + 
							"\tSELECT GKalaId, Barcode INTO #KBC FROM KalaBarcode\r\n" + 
							"\r\n" + 
							"	SELECT Kala.GroupID, Kala.GroupCode, Kala.GroupName, Kala.KalaID, Kala.KalaNo, Kala.KalaName, Kala.vahed1, Kala.FaniNo, Kala.PeygiriNo, Kala.KalaDesc, Kala.KalaDesc2,\r\n" + 
							"		Kala.KalaDesc3, Kala.KalaDesc4, Kala.MojodiCtrl, Kala.Length, Kala.High, Kala.Width, Kala.Weight, Kala.KaLastatus, Kala.HEIGHT, Kala.SCALE, #KBC.Barcode,\r\n" + 
							"		Kala.InvKalaTypeID, Kala.GKalaID, Kala.GGroupID, Kala.IranCode, Kala.GCompanyID, Kala.GParentID, Kala.GKalaUnitID, 0 AS Amount, 0 AS ReserveAmount, '' AS RadyabiNo,\r\n" + 
							"		'' AS SefareshNo, Kala.SerialForce, kala.SaleInternet, Kala.SerialPazir, Kala.KalaBatch, Kala.Active, 0 AS UnitPrice, '' AS PriceDate, CAST(0 AS BIT) AS Effective,\r\n" + 
							"		code1, name1, code2, name2, code3, name3, code4, name4, code5, name5, code6, name6, KalaLabel\r\n" + 
							"	INTO #KalaService\r\n" + 
							"	FROM dbo.View_KalaServiceWithGroup AS Kala INNER JOIN #KGU ON Kala.GGroupID = #KGU.GKalaGroupId LEFT OUTER JOIN\r\n" + 
							"		#KBC ON Kala.GKalaID = #KBC.GKalaId\r\n" + 
							"	SELECT #KalaService.*, '' AS Lable\r\n" + 
							"	FROM #KalaService\r\n" + 
							"	WHERE (KalaNo LIKE '%' + @KalaCode + '%')\r\n" + 
							"		AND (\r\n" + 
							"			 (Barcode LIKE '%' + @Barcode + '%') OR\r\n" + 
							"			 (FaniNo LIKE '%' + @KalaName + '%' AND FaniNo LIKE '%' + @KalaName1 + '%' AND FaniNo LIKE '%' + @KalaName2 + '%') OR\r\n" + 
							"			 (KalaName LIKE '%' + @KalaName + '%' AND KalaName LIKE '%' + @KalaName1 + '%' AND KalaName LIKE '%' + @KalaName2 + '%') OR\r\n" + 
							"			 (KalaDesc LIKE '%' + @KalaName + '%' AND KalaDesc LIKE '%' + @KalaName1 + '%' AND KalaDesc LIKE '%' + @KalaName2 + '%') OR\r\n" + 
							"			 (KalaDesc2 LIKE '%' + @KalaName + '%' AND KalaDesc2 LIKE '%' + @KalaName1 + '%' AND KalaDesc2 LIKE '%' + @KalaName2 + '%') OR\r\n" + 
							"			 (KalaDesc3 LIKE '%' + @KalaName + '%' AND KalaDesc3 LIKE '%' + @KalaName1 + '%' AND KalaDesc3 LIKE '%' + @KalaName2 + '%') OR\r\n" + 
							"			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')OR\r\n" + 
							"			 (KalaDesc4 LIKE '%' + @KalaName + '%' AND KalaDesc4 LIKE '%' + @KalaName1 + '%' AND KalaDesc4 LIKE '%' + @KalaName2 + '%')\r\n" + 
							"			)\r\n" + 
							"	DROP TABLE #KGU\r\n" + 
							"	DROP TABLE #KBC\r\n" + 
							"	DROP TABLE #KalaService\r\n" + 
						"END";
			// This is the last definition, and the method returns once it is sent. Unlike the
			// other listing procedures, this result has no Yekta columns, and it gets an empty
			// Lable column appended. An item whose GGroupID is NULL is left out by the INNER JOIN
			// to #KGU. If it has 3 barcodes and matches by name, it appears 3 times with the same
			// name data. No ORDER BY is applied.
			base.ExecuteCommand(str);
		}
	}
}
