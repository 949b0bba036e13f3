/*
 * Installs SQL Server objects and columns by sending literal T-SQL batches one at a time through
 * ExecuteCommand. Each method covers one area: return-line charge breakdowns, per-return
 * commission rows, Config settings, and the detailed sale and stock-movement report views. Views
 * and procedures are first created with a throwaway body and then altered to their real
 * definition, so each later ALTER needs the CREATE before it to have run. New NOT NULL columns
 * carry defaults so that rows already in the tables get a value when the column is added.
 */
using Dorsanex.Core;
using Dorsanex.Data;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Sets up the report view and the procedure for return-line charge elements. Both follow
        /// the same two steps: a stub CREATE, then an ALTER holding the real query.
        /// </summary>
        private void SaleReturnFactorDetailElement()
        {
            // The SELECT * body is only a stub so the name exists. The ALTER that follows replaces
            // it completely.
            var SqlCommand = @"CREATE VIEW [dbo].[View_SaleReturnFactorDetailElementReport]
AS
SELECT *
FROM SaleReturnFactorDetailElement ";
            ExecuteCommand(SqlCommand);

            // Splits each element's ElementPrice into three columns by the element's CalcKindCode.
            // Code 4 goes to the first column. Code 3 goes to the second or third, depending on
            // whether IsVAT or IsTAX is set. Any other code gives zero in all three, but the row
            // is still kept. Joining to SaleReturnFactorMaster adds AccYear and the return date to
            // each detail element row.
            SqlCommand = @"ALTER VIEW [dbo].[View_SaleReturnFactorDetailElementReport]
AS
SELECT GSaleReturnFactorDetailID, SFE.GSaleReturnFactorID, AccYear, SaleReturnFactorDate,
	CASE SE.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END AS Discounnt,
	CASE WHEN SE.CalcKindCode = 3 AND IsVAT = 0 AND IsTAX = 0  THEN ElementPrice ELSE 0 END AS OtherCosst,
	CASE WHEN SE.CalcKindCode = 3 AND (IsVAT = 1 OR IsTAX = 1) THEN ElementPrice ELSE 0 END AS OtherCosst_TaxVat
FROM SaleReturnFactorDetailElement AS SFE INNER JOIN SaleElement AS SE ON SFE.GElementID = SE.GSaleElementsID INNER JOIN
	SaleReturnFactorMaster AS Sfm ON Sfm.GSaleReturnFactorMasterID = SFE.GSaleReturnFactorID";
            ExecuteCommand(SqlCommand);

            // Stub body only; the parameters and the real query are supplied by the ALTER below.
            SqlCommand = @"CREATE PROCEDURE [dbo].[usp_SaleReturnFactorDetailElementSelectAllBySaleReturnFactorMasterIDForMoadian]
AS
SELECT *
FROM SaleReturnFactorDetailElement ";
            ExecuteCommand(SqlCommand);

            // Returns the charge elements of a sale invoice after subtracting what the given
            // return has already taken back, using sale-side ids under return-side column names.
            // The OUTER APPLY sums the return's detail lines linked to each sale detail through
            // UniqueId and SaleFactUniqueId. When no line is linked, the returned quantity and
            // discount count as 0. For CalcKindCode 3 the price is recomputed on the remaining net
            // amount. Example: sold 10, returned 4, unit price 1000, sale discount 500, returned
            // discount 200, percent 9 gives FLOOR((6*1000 - 300) * 9 / 100) = 513. Rows with
            // nothing left after the return are dropped; for example, 5 sold and 5 returned is
            // excluded.
            SqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailElementSelectAllBySaleReturnFactorMasterIDForMoadian]
(
	@GSaleFactorID uniqueidentifier,
	@GSaleReturnFactorMasterID uniqueidentifier
)
AS
SET NOCOUNT ON
SELECT SFDE.SaleFactorDetailElementID AS SaleReturnFactorDetailElementID, SFDE.GSaleFactorDetailElementID AS GSaleReturnFactorDetailElementID, dbo.SaleElement.ElementName,
    SFDE.GSaleFactorDetailID AS GSaleReturnFactorDetailID, SFDE.GSaleFactorID AS GSaleReturnFactorID, SFDE.GElementID, dbo.SaleElement.CalcKindCode,
	SFDE.ElementPercent, --SFDE.ElementPrice - CASE dbo.SaleElement.CalcKindCode WHEN 3 THEN ISNULL(SFM.OtherCost, 0) WHEN 4 THEN ISNULL(SFM.Discount, 0) ELSE 0 END AS ElementPrice,
	CASE dbo.SaleElement.CalcKindCode WHEN 3 THEN FLOOR(((SFD.Quantity - ISNULL(SFM.Quantity, 0)) * SFD.UnitPrice - (SFD.Discount - ISNULL(SFM.Discount, 0))) * ElementPercent / 100) WHEN 4 THEN SFDE.ElementPrice - ISNULL(SFM.Discount, 0) ELSE 0 END AS ElementPrice
FROM dbo.SaleFactorDetailElement AS SFDE INNER JOIN dbo.SaleElement ON SFDE.GElementID = dbo.SaleElement.GSaleElementsID INNER JOIN
	dbo.SaleFactorDetail AS SFD ON SFDE.GSaleFactorDetailID = SFD.GSaleFactorDetailID OUTER APPLY
	(SELECT SUM(SF.Quantity) AS Quantity, MAX(SF.UnitPrice) AS UnitPrice, SUM(SF.OtherCost) AS OtherCost, SUM(SF.Discount) AS Discount
	 FROM SaleReturnFactorDetail AS SF INNER JOIN SaleReturnFactorMaster AS SFMM ON SF.GSaleReturnFactorMasterID = SFMM.GSaleReturnFactorMasterID
	 WHERE SF.GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID
		AND ISNULL(SF.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.UniqueId, '00000000-0000-0000-0000-000000000000') = SF.SaleFactUniqueId) AS SFM
WHERE SFDE.GSaleFactorID = @GSaleFactorID AND SFD.Quantity - ISNULL(SFM.Quantity, 0) > 0";
            ExecuteCommand(SqlCommand);
        }

        /// <summary>
        /// Reshapes the SaleReturnFactorToVisitor table and redefines its insert procedure so it
        /// also takes PorsantPrice.
        /// </summary>
        private void SaleReturnFactorToVisitor()
        {
            // All three columns are dropped in a single statement, so they either all go together
            // or none of them do.
            var SqlCommand = @"ALTER TABLE dbo.SaleReturnFactorToVisitor
	DROP COLUMN VisitorID, SaleReturnFactorId, SaleReturnReturn";
            ExecuteCommand(SqlCommand);

            // The NOT NULL column with a default of 0 gives every existing row PorsantPrice = 0.
            SqlCommand = @"ALTER TABLE dbo.SaleReturnFactorToVisitor ADD
	PorsantPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleReturnFactorToVisitor_PorsantPrice DEFAULT 0";
            ExecuteCommand(SqlCommand);

            // The new key is generated on the server with NEWID. It is returned as a one-row
            // result set, so callers read the id from the result rather than from an output
            // parameter. SET NOCOUNT ON stops the insert's row-count message from coming back
            // ahead of that result.
            SqlCommand = @"ALTER PROCEDURE [dbo].[usp_SaleReturnFactorToVisitorInsert]
(
	@GVisitorID uniqueidentifier,
	@GSaleReturnFactorId uniqueidentifier,
	@IsTafzil5 bit,
	@Porsant decimal(18, 2),
	@PorsantPrice decimal(18, 0),
	@GCompanyID uniqueidentifier
)
AS
SET NOCOUNT ON
DECLARE @SaleReturnFactorToVisitorId uniqueidentifier
SET @SaleReturnFactorToVisitorId = NEWID()
INSERT INTO [SaleReturnFactorToVisitor]
(
	[GSaleReturnFactorToVisitorId],
	[GVisitorID],
	[GSaleReturnFactorId],
	[IsTafzil5],
	[Porsant],
	[PorsantPrice],
	[GCompanyID]
) VALUES (
	@SaleReturnFactorToVisitorId,
	@GVisitorID,
	@GSaleReturnFactorId,
	@IsTafzil5,
	@Porsant,
	@PorsantPrice,
	@GCompanyID
)
SELECT @SaleReturnFactorToVisitorId AS SaleReturnFactorToVisitorId";
            ExecuteCommand(SqlCommand);
        }

        /// <summary>
        /// Adds the sales settings columns to Config, ConfigBank and ConfigCash, one ALTER per
        /// column or group. Each NOT NULL column has a named default, which fills existing rows.
        /// Nullable columns without a default are left NULL in existing rows until they are set.
        /// </summary>
        private void SaleConfig()
        {
            // ShowMojodi starts as 1 (on) for existing rows, whereas ShowPrice and ExitMojodi
            // below start as 0.
            var SqlCommand = @"ALTER TABLE dbo.Config ADD ShowMojodi bit NOT NULL CONSTRAINT DF_Config_ShowMojodi DEFAULT CAST(1 AS bit)";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD VahedOrder int NOT NULL CONSTRAINT DF_Config_VahedOrder DEFAULT 1";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD ShowPrice bit NOT NULL CONSTRAINT DF_Config_ShowPrice DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD ExitMojodi bit NOT NULL CONSTRAINT DF_Config_ExitMojodi DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD MojodiType int NOT NULL CONSTRAINT DF_Config_MojodiType DEFAULT 0";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD GInvID2 uniqueidentifier NULL";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD Babat bit NULL";
            ExecuteCommand(SqlCommand);
            SqlCommand = @"ALTER TABLE dbo.Config ADD OfferLastPrice bit NULL";
            ExecuteCommand(SqlCommand);
            // Both currency columns are added in one statement. Existing rows get the fixed
            // default id in MainGCurrencyTypeId, while GCurrencyTypeId stays NULL.
            SqlCommand = @"ALTER TABLE dbo.Config ADD
	MainGCurrencyTypeId uniqueidentifier NOT NULL CONSTRAINT DF_Config_MainGCurrencyTypeId DEFAULT '8C48881B-6040-4BD1-A2CE-7D3FBE92F06F',
	GCurrencyTypeId uniqueidentifier NULL";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD SanadKind int NOT NULL CONSTRAINT DF_Config_SanadKind DEFAULT 2";
            ExecuteCommand(SqlCommand);
            // Writes 2 into every existing Config row, matching the value new rows receive from
            // the column default.
            SqlCommand = @"UPDATE dbo.Config SET SanadKind = 2";
            ExecuteCommand(SqlCommand);


            SqlCommand = @"ALTER TABLE dbo.Config ADD GCustomerGroupId uniqueidentifier NULL";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD UserCanChangeSalePrice bit NULL ";
            ExecuteCommand(SqlCommand);

            // ConfigBank and ConfigCash each gain a nullable flag, so existing bank and cash rows
            // start as NULL, not 0.
            SqlCommand = @"ALTER TABLE dbo.ConfigBank ADD IsDefualt bit NULL";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.ConfigCash ADD IsDefualt bit NULL";
            ExecuteCommand(SqlCommand);


            SqlCommand = @"ALTER TABLE dbo.Config ADD ShowBaha bit NOT NULL CONSTRAINT DF_Config_ShowBaha DEFAULT 1";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD
	Descript1 nvarchar(500) NULL,
	Descript2 nvarchar(500) NULL";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD LocalPrintFile bit NOT NULL CONSTRAINT DF_Config_LocalPrintFile DEFAULT 0";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD ShowBuyPrice bit NOT NULL CONSTRAINT DF_Config_ShowBuyPrice DEFAULT 1";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD DaryaftTypeShow int NOT NULL CONSTRAINT DF_Config_DaryaftTypeShow DEFAULT 2";
            ExecuteCommand(SqlCommand);
            
            SqlCommand = @"ALTER TABLE dbo.Config ADD ChangeInv bit NOT NULL CONSTRAINT DF_Config_ChangeInv DEFAULT 0";
            ExecuteCommand(SqlCommand);

            SqlCommand = @"ALTER TABLE dbo.Config ADD Changekey bit NOT NULL CONSTRAINT DF_Config_Changekey DEFAULT 0";
            ExecuteCommand(SqlCommand);

            // decimal(5,2) stores values such as 12.50. The default of 100 fills existing rows
            // before the check constraint below is added.
            SqlCommand = @"ALTER TABLE dbo.Config ADD MaxDiscountPercent decimal(5,2) NOT NULL CONSTRAINT DF_Config_MaxDiscountPercent DEFAULT 100";
            ExecuteCommand(SqlCommand);

            // Added only after the column has been filled, so existing rows already hold 100 and
            // pass the check. After this, any value outside 0 to 100 inclusive is rejected, for
            // example 100.01 or -1.
            SqlCommand = @"ALTER TABLE dbo.Config ADD CONSTRAINT CK_Config_MaxDiscountPercent CHECK (MaxDiscountPercent >= 0 AND MaxDiscountPercent <= 100)";
            ExecuteCommand(SqlCommand);
        }



        /// <summary>
        /// Builds the two report views: sale and return lines, and stock-card movements. Each uses
        /// the same stub CREATE followed by the real ALTER.
        /// </summary>
        private void Create_View_For_SaleFullReport()
        {
            // Placeholder view over TblKala, replaced by the ALTER below.
            string SqlScript = @"CREATE VIEW dbo.View_SaleReportDetail
AS
SELECT TOP 1 1 AS Kkk FROM TblKala";
            ExecuteCommand(SqlScript);

            // Unions four row kinds, each filling only its own columns and zeroing the rest, so a
            // SUM over the view gives separate totals. The four kinds are sale lines, return
            // lines, award lines on sales, and award lines on returns. Example: a sale line of 3
            // at 2000 with a 500 discount element gives SaleAmount 3, QFPrice 6000, Discount 500,
            // and zero in every Ret column. Sale lines join to order stock items on kala,
            // inventory, quantity and the null-coalesced text fields, so a sale line without a
            // matching stock item is left out. The final join adds GGroupId and drops rows whose
            // kala is missing from View_KalaService.
            SqlScript = @"ALTER VIEW [dbo].[View_SaleReportDetail]
AS
SELECT khf.*, GGroupId FROM (
	SELECT AccYear, SaleFactorDate, SaleDtl.GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, TypeSaleCode, GReceiptTypeID, SaleFact.GSaleFactorMasterID,
		Osi.GOrderStockID AS GOperId, Quantity AS SaleAmount, Quantity * SaleDtl.UnitPrice AS QFPrice, ISNULL(DtlElement.Discount, 0) AS Discount, Discount_Koli,
		ISNULL(DtlElement.Othercost, 0) AS Othercost, Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice, 0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost,
		0 AS RetOthercost_Koli, 0 AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(0 AS bit) AS IsAward
	FROM  SaleFactorMaster SaleFact INNER JOIN SaleFactorDetail AS SaleDtl ON SaleFact.GSaleFactorMasterID = SaleDtl.GSaleFactorMasterID INNER JOIN
		SaleFactorOrderStock AS Sfo ON SaleFact.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN
		tblOrderStockItems Osi ON Sfo.OrderStockId = Osi.GOrderStockID AND SaleDtl.GKalaID = Osi.GKalaID AND SaleDtl.GInvId = Osi.GInvId AND SaleDtl.Quantity = Osi.Quantityv1
			AND ISNULL(SaleDtl.RadyabiNo, N'') = ISNULL(Osi.RadyabiNo, N'') AND ISNULL(SaleDtl.SefareshNo, N'') = ISNULL(Osi.SefareshNo, N'') AND ISNULL(SaleDtl.Descript, N'') = ISNULL(Osi.KalaDescript, N'') OUTER APPLY
		(SELECT SUM(CASE se.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END) AS Discount, SUM(CASE se.CalcKindCode WHEN 3 THEN ElementPrice ELSE 0 END) AS Othercost
		  FROM SaleFactorDetailElement sfe INNER JOIN SaleElement se ON GSaleElementsID = GElementID
		  WHERE sfe.GSaleFactorDetailID = SaleDtl.GSaleFactorDetailID) AS DtlElement
	WHERE SaleFactorStatusCode < 3
	UNION ALL
	SELECT AccYear, SaleReturnFactorDate, GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, 1 AS TypeSaleCode, NULL AS GReceiptTypeID, SaleFact.GSaleReturnFactorMasterID,
		GRecieptStockId AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, Quantity AS RetSaleAmount,
		Quantity * UnitPrice AS RetQFPrice, ISNULL(DtlElement.Discount, 0) AS RetDiscount, Discount_Koli AS RetDiscount_Koli, ISNULL(DtlElement.Othercost, 0) AS RetOthercost,
		Othercost_Koli AS RetOthercost_Koli, 0 AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(0 AS bit) AS IsAward
	FROM  SaleReturnFactorMaster SaleFact INNER JOIN SaleReturnFactorDetail SaleDtl ON SaleFact.GSaleReturnFactorMasterID = SaleDtl.GSaleReturnFactorMasterID OUTER APPLY
		(SELECT SUM(CASE se.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END) AS Discount, SUM(CASE se.CalcKindCode WHEN 3 THEN ElementPrice ELSE 0 END) AS Othercost
		  FROM SaleReturnFactorDetailElement sfe INNER JOIN SaleElement se ON GSaleElementsID = GElementID
		  WHERE sfe.GSaleReturnFactorDetailID = SaleDtl.GSaleReturnFactorDetailID) AS DtlElement
	UNION ALL
	SELECT AccYear, SaleFactorDate, GAwardKalaID AS GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, TypeSaleCode, GReceiptTypeID, SaleFact.GSaleFactorMasterID,
		Osi.GOrderStockID AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice,
		0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost, 0 AS RetOthercost_Koli, AwardAmount AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(1 AS bit) AS IsAward
	FROM  SaleFactorMaster SaleFact INNER JOIN SaleFactorDetail SaleDtl ON SaleFact.GSaleFactorMasterID = SaleDtl.GSaleFactorMasterID INNER JOIN
		SaleFactorOrderStock AS Sfo ON SaleFact.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN
		tblOrderStockItems Osi ON Sfo.OrderStockId = Osi.GOrderStockID AND SaleDtl.GKalaID = Osi.GKalaID AND SaleDtl.GInvId = Osi.GInvId AND SaleDtl.Quantity = Osi.Quantityv1
			AND ISNULL(SaleDtl.RadyabiNo, N'') = ISNULL(Osi.RadyabiNo, N'') AND ISNULL(SaleDtl.SefareshNo, N'') = ISNULL(Osi.SefareshNo, N'') AND ISNULL(SaleDtl.Descript, N'') = ISNULL(Osi.KalaDescript, N'')
	WHERE AwardAmount > 0 AND SaleFactorStatusCode < 3
	UNION ALL
	SELECT AccYear, SaleReturnFactorDate, GAwardKalaID AS GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, 1 AS TypeSaleCode, NULL AS GReceiptTypeID, SaleFact.GSaleReturnFactorMasterID,
		GRecieptStockId AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice,
		0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost, 0 AS RetOthercost_Koli, 0 AS SaleAwardAmount, AwardAmount AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(1 AS bit) AS IsAward
	FROM  SaleReturnFactorMaster SaleFact INNER JOIN SaleReturnFactorDetail SaleDtl ON SaleFact.GSaleReturnFactorMasterID = SaleDtl.GSaleReturnFactorMasterID
	WHERE AwardAmount > 0) AS khf INNER JOIN View_KalaService ON khf.GKalaID = View_KalaService.GKalaID";
            // The DtlElement subqueries sum CalcKindCode 4 into Discount and code 3 into
            // Othercost. A line with no elements gets NULL sums, which ISNULL turns into 0. Return
            // rows fix TypeSaleCode at 1, leave GReceiptTypeID as NULL, and take GOperId from
            // GRecieptStockId. Award rows report GAwardKalaID as the kala, with IsAward set to 1.
            ExecuteCommand(SqlScript);

            // Placeholder view over TblKala, replaced by the ALTER below.
            SqlScript = @"CREATE VIEW dbo.View_KardexDetail
AS
SELECT TOP 1 1 AS Kkk FROM TblKala";
            ExecuteCommand(SqlScript);

            // Pivots each View_SanadKala row into separate quantity and price columns chosen by
            // OperKind and OperKindCode. For the same OperKind, a row counts as incoming when
            // Varede is positive and as outgoing when Sadere is positive. For OperKind 133, code 6
            // goes to the return-of-sale columns and every other code goes to the buy columns.
            // OperKind 134 splits by code: 1 goes to sale, 2 to buy return (priced from
            // TotalPrice), and above 2 to order. For codes 2 and above, Sadere is taken as is. A
            // row matching none of the cases still appears, with zeros in every column.
            SqlScript = @"ALTER VIEW [dbo].[View_KardexDetail]
AS
SELECT * FROM (
	SELECT FinancialYear, GOperID, OperDate, GGroupID, GKalaID, GInvID, RadyabiNo, SefareshNo, Descript, IsAward, CASE WHEN OperKind = 132 AND Varede > 0 THEN Varede ELSE 0 END AS FirstAmount,
		CASE WHEN OperKind = 133 AND OperKindCode <> 6 AND Varede > 0 THEN Varede ELSE 0 END AS BuyAmount, CASE WHEN OperKind = 135 AND Varede > 0 THEN Varede ELSE 0 END AS TransferAmountIn,
		CASE WHEN OperKind = 136 AND Varede > 0 THEN Varede ELSE 0 END AS BalanceAmountIn, CASE WHEN OperKind = 140 AND Varede > 0 THEN Varede ELSE 0 END AS AssembleAmountIn,
		CASE WHEN OperKind = 150 AND Varede > 0 THEN Varede ELSE 0 END AS ProduceAmountIn, CASE WHEN OperKind = 139 AND Varede > 0 THEN Varede ELSE 0 END AS StoreWieldAmountIn,
		CASE WHEN OperKind = 134 AND OperKindCode = 1 AND Sadere > 0 THEN Sadere ELSE 0 END AS SaleAmount, CASE WHEN OperKind = 134 AND OperKindCode = 1 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS CostSalePrice,
		CASE WHEN OperKind = 133 AND OperKindCode = 6 AND Varede > 0 THEN Varede ELSE 0 END AS RetSaleAmount, CASE WHEN OperKind = 133 AND OperKindCode = 6 AND Varede > 0 THEN VaredePrice ELSE 0 END AS CostRetSalePrice,
		CASE WHEN OperKind = 134 AND OperKindCode = 2 THEN Sadere ELSE 0 END AS RetBuyAmount, CASE WHEN OperKind = 134 AND OperKindCode = 2 THEN TotalPrice ELSE 0 END AS RetBuyPrice,
		CASE WHEN OperKind = 134 AND OperKindCode > 2 THEN Sadere ELSE 0 END AS OrderAmount, CASE WHEN OperKind = 135 AND Sadere > 0 THEN Sadere ELSE 0 END AS TransferAmountOut,
		CASE WHEN OperKind = 136 AND Sadere > 0 THEN Sadere ELSE 0 END AS BalanceAmountOut, CASE WHEN OperKind = 140 AND Sadere > 0 THEN Sadere ELSE 0 END AS AssembleAmountOut,
		CASE WHEN OperKind = 150 AND Sadere > 0 THEN Sadere ELSE 0 END AS ProduceAmountOut, CASE WHEN OperKind = 139 AND Sadere > 0 THEN Sadere ELSE 0 END AS StoreWieldAmountOut,
		CASE WHEN OperKind = 132 AND Varede > 0 THEN VaredePrice ELSE 0 END AS FirstPrice, CASE WHEN OperKind = 133 AND OperKindCode <> 6 AND Varede > 0 THEN VaredePrice ELSE 0 END AS BuyPrice,
		CASE WHEN OperKind = 135 AND Varede > 0 THEN VaredePrice ELSE 0 END AS TransferPriceIn, CASE WHEN OperKind = 136 AND Varede > 0 THEN VaredePrice ELSE 0 END AS BalancePriceIn,
		CASE WHEN OperKind = 140 AND Varede > 0 THEN VaredePrice ELSE 0 END AS AssemblePriceIn, CASE WHEN OperKind = 150 AND Varede > 0 THEN VaredePrice ELSE 0 END AS ProducePriceIn,
		CASE WHEN OperKind = 139 AND Varede > 0 THEN VaredePrice ELSE 0 END AS StoreWieldPriceIn, CASE WHEN OperKind = 134 AND OperKindCode > 2 THEN SaderePrice ELSE 0 END AS OrderPrice,
		CASE WHEN OperKind = 135 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS TransferPriceOut, CASE WHEN OperKind = 136 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS BalancePriceOut,
		CASE WHEN OperKind = 140 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS AssemblePriceOut, CASE WHEN OperKind = 150 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS ProducePriceOut,
		CASE WHEN OperKind = 139 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS StoreWieldPriceOut
	FROM  dbo.View_SanadKala) AS MNB";
            ExecuteCommand(SqlScript);

        }
    }
}
