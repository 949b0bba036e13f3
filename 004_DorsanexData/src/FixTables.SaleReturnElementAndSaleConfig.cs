/*
 * Applies a set of SQL Server schema changes for sale returns, visitor commissions, sale settings,
 * and the sale and stock-card reports, handing each T-SQL statement to ExecuteCommand in turn.
 * Each view or procedure is first sent as a minimal CREATE so the object exists, then as an ALTER
 * with the real body, because SQL Server rejects ALTER on an object that does not exist. Table
 * changes add columns, with defaults where they are NOT NULL, before any statement that depends on
 * them, such as the check on MaxDiscountPercent or the insert procedure that writes PorsantPrice.
 * No statement checks whether its object or column already exists, so sending a CREATE or ADD a
 * second time to the same database is rejected by SQL Server.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        #region October1 - 95/7/9

        /// <summary>
        /// Gives the return-factor element report view its real definition and adds the procedure
        /// that lists a sale invoice's elements net of what a return invoice has already taken
        /// back.
        /// </summary>
        private void SaleReturnFactorDetailElement()
        { 
            //View
            string sql1 =
                "CREATE VIEW [dbo].[View_SaleReturnFactorDetailElementReport]" +
                "\r\nAS" +
                "\r\nSELECT *" + 
                "\r\nFROM SaleReturnFactorDetailElement ";
            // This is a placeholder body: the view must exist before the ALTER below can replace
            // its definition. On a database where the view already exists, this CREATE is
            // rejected.
            ExecuteCommand(sql1);
			// Splits each return element's ElementPrice into one of three columns. Kind 4 goes to
			// discount. Kind 3 goes to other cost, split by whether IsVAT or IsTAX is set. Any
			// other kind gets 0 in all three columns, so summing the columns never counts a price
			// twice.
			sql1 = 
				"ALTER VIEW [dbo].[View_SaleReturnFactorDetailElementReport]\r\n" +
				"AS\r\n" +
				"SELECT GSaleReturnFactorDetailID, SFE.GSaleReturnFactorID, AccYear, SaleReturnFactorDate,\r\n" +
				"	CASE SE.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END AS Discounnt,\r\n" +
				"	CASE WHEN SE.CalcKindCode = 3 AND IsVAT = 0 AND IsTAX = 0  THEN ElementPrice ELSE 0 END AS OtherCosst,\r\n" +
				"	CASE WHEN SE.CalcKindCode = 3 AND (IsVAT = 1 OR IsTAX = 1) THEN ElementPrice ELSE 0 END AS OtherCosst_TaxVat\r\n" +
				"FROM SaleReturnFactorDetailElement AS SFE INNER JOIN SaleElement AS SE ON SFE.GElementID = SE.GSaleElementsID INNER JOIN\r\n" +
				"	SaleReturnFactorMaster AS Sfm ON Sfm.GSaleReturnFactorMasterID = SFE.GSaleReturnFactorID";
			// Both joins are INNER, so an element row is left out if its GElementID has no
			// SaleElement or its GSaleReturnFactorID has no SaleReturnFactorMaster. Example: a
			// kind 3 element of 900 with IsVAT = 1 yields Discounnt 0, OtherCosst 0 and
			// OtherCosst_TaxVat 900.
			ExecuteCommand(sql1);
 
            //SP
            sql1 =
                "CREATE PROCEDURE [dbo].[usp_SaleReturnFactorDetailElementSelectAllBySaleReturnFactorMasterIDForMoadian]" +
                "\r\nAS" +
                "\r\nSELECT *" + 
                "\r\nFROM SaleReturnFactorDetailElement ";
            // This is the same placeholder step as for the view: the procedure must exist before
            // the ALTER that gives it its parameters and body.
            ExecuteCommand(sql1);
            // Returns the elements of sale invoice @GSaleFactorID net of return invoice
            // @GSaleReturnFactorMasterID. The columns are aliased to return-factor names so
            // callers get the same shape as a return-factor element row.
            sql1 =
                "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorDetailElementSelectAllBySaleReturnFactorMasterIDForMoadian]" +
                "\r\n(" +
                "\r\n\t@GSaleFactorID uniqueidentifier," +
                "\r\n\t@GSaleReturnFactorMasterID uniqueidentifier" +
                "\r\n)" +
                "\r\nAS" +
                "\r\nSET NOCOUNT ON" +
                "\r\n" +
                "SELECT SFDE.SaleFactorDetailElementID AS SaleReturnFactorDetailElementID, SFDE.GSaleFactorDetailElementID AS GSaleReturnFactorDetailElementID, dbo.SaleElement.ElementName," + 
                "\r\n    SFDE.GSaleFactorDetailID AS GSaleReturnFactorDetailID, SFDE.GSaleFactorID AS GSaleReturnFactorID, SFDE.GElementID, dbo.SaleElement.CalcKindCode," +
	            "\r\n	SFDE.ElementPercent, --SFDE.ElementPrice - CASE dbo.SaleElement.CalcKindCode WHEN 3 THEN ISNULL(SFM.OtherCost, 0) WHEN 4 THEN ISNULL(SFM.Discount, 0) ELSE 0 END AS ElementPrice," +
                "\r\n	CASE dbo.SaleElement.CalcKindCode WHEN 3 THEN FLOOR(((SFD.Quantity - ISNULL(SFM.Quantity, 0)) * SFD.UnitPrice - (SFD.Discount - ISNULL(SFM.Discount, 0))) * ElementPercent / 100) WHEN 4 THEN SFDE.ElementPrice - ISNULL(SFM.Discount, 0) ELSE 0 END AS ElementPrice" +
                "\r\nFROM dbo.SaleFactorDetailElement AS SFDE INNER JOIN dbo.SaleElement ON SFDE.GElementID = dbo.SaleElement.GSaleElementsID INNER JOIN" +
                "\r\n	dbo.SaleFactorDetail AS SFD ON SFDE.GSaleFactorDetailID = SFD.GSaleFactorDetailID OUTER APPLY" +
                "\r\n	(SELECT SUM(SF.Quantity) AS Quantity, MAX(SF.UnitPrice) AS UnitPrice, SUM(SF.OtherCost) AS OtherCost, SUM(SF.Discount) AS Discount" +
                "\r\n	 FROM SaleReturnFactorDetail AS SF INNER JOIN SaleReturnFactorMaster AS SFMM ON SF.GSaleReturnFactorMasterID = SFMM.GSaleReturnFactorMasterID" +
                "\r\n	 WHERE SF.GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID" +
                "\r\n		AND ISNULL(SF.SaleFactUniqueId, '00000000-0000-0000-0000-000000000000') != '00000000-0000-0000-0000-000000000000' AND ISNULL(SFD.UniqueId, '00000000-0000-0000-0000-000000000000') = SF.SaleFactUniqueId) AS SFM" +
                "\r\nWHERE SFDE.GSaleFactorID = @GSaleFactorID AND SFD.Quantity - ISNULL(SFM.Quantity, 0) > 0";
            // An OUTER APPLY over an aggregate always yields one row, with NULL sums when no line
            // of @GSaleReturnFactorMasterID links to this sale line through SaleFactUniqueId =
            // UniqueId, and ISNULL then treats nothing as returned. Kind 3 is recomputed from the
            // remaining quantity and discount, kind 4 subtracts the returned discount, and every
            // other kind gives 0. Example: Quantity 10, UnitPrice 1000, Discount 450, returned 4
            // units and 200 discount, ElementPercent 9 gives ((10-4)*1000 - (450-200)) * 9 / 100 =
            // 517.5, which FLOOR makes 517. A kind 4 element of 450 gives 250. A fully returned
            // line drops out through the final WHERE.
            ExecuteCommand(sql1);
        }

        /// <summary>
        /// Replaces the old key columns of the visitor commission table with a stored commission
        /// amount.
        /// </summary>
        private void SaleReturnFactorToVisitor()
        {
            //Tbl
                    string sql1 = "ALTER TABLE dbo.SaleReturnFactorToVisitor" +
                        "\r\n\tDROP COLUMN VisitorID, SaleReturnFactorId, SaleReturnReturn";
                          // The three columns and any values they held are removed in one
                          // statement. SQL Server refuses the whole drop while an index, key or
                          // constraint still depends on any of them.
                          ExecuteCommand(sql1);

                          // The DEFAULT 0 is required. Adding a NOT NULL column to a table that
                          // already has rows fails without a default, and with it every existing
                          // row gets 0.
                          sql1 = "ALTER TABLE dbo.SaleReturnFactorToVisitor ADD" +
                        "\r\n\tPorsantPrice decimal(18, 0) NOT NULL CONSTRAINT DF_SaleReturnFactorToVisitor_PorsantPrice DEFAULT 0";
                    // With decimal(18, 0) the amount is stored as a whole number, so a value such
                    // as 1250.6 is rounded to 1251.
                    ExecuteCommand(sql1);
            //SP
                    sql1 =
                       "ALTER PROCEDURE [dbo].[usp_SaleReturnFactorToVisitorInsert]" +
                            "\r\n(" +
                            "\r\n	@GVisitorID uniqueidentifier," +
                            "\r\n	@GSaleReturnFactorId uniqueidentifier," +
                            "\r\n	@IsTafzil5 bit," +
                            "\r\n	@Porsant decimal(18, 2)," +
                            "\r\n	@PorsantPrice decimal(18, 0)," +
                            "\r\n	@GCompanyID uniqueidentifier" +
                            "\r\n)" +
                            "\r\nAS" +
                            "\r\nSET NOCOUNT ON" +
                            "\r\nDECLARE @SaleReturnFactorToVisitorId uniqueidentifier" +
                            "\r\nSET @SaleReturnFactorToVisitorId = NEWID()" +
                            "\r\nINSERT INTO [SaleReturnFactorToVisitor]" +
                            "\r\n(" +
                            "\r\n	[GSaleReturnFactorToVisitorId]," +
                            "\r\n	[GVisitorID]," +
                            "\r\n	[GSaleReturnFactorId]," +
                            "\r\n	[IsTafzil5]," +
                            "\r\n	[Porsant]," +
                            "\r\n	[PorsantPrice]," +
                            "\r\n	[GCompanyID]" +
                            "\r\n) VALUES (" +
                            "\r\n	@SaleReturnFactorToVisitorId," +
                            "\r\n	@GVisitorID," +
                            "\r\n	@GSaleReturnFactorId," +
                            "\r\n	@IsTafzil5," +
                            "\r\n	@Porsant," +
                            "\r\n	@PorsantPrice," +
                            "\r\n	@GCompanyID" +
                            "\r\n)" +
                            "\r\nSELECT @SaleReturnFactorToVisitorId AS SaleReturnFactorToVisitorId";
                    // The procedure creates the row key itself with NEWID and returns it as a
                    // one-row result named SaleReturnFactorToVisitorId, so callers read the new id
                    // from that result and do not pass one in. It must be sent after the column
                    // changes above, because SQL Server reports an invalid column when a procedure
                    // names a missing column of an existing table. @Porsant keeps two decimal
                    // places, while @PorsantPrice keeps none.
                    ExecuteCommand(sql1);
        }

        /// <summary>
        /// Adds settings columns to Config, ConfigBank and ConfigCash. Every NOT NULL column has a
        /// DEFAULT so that existing rows receive a value. Nullable columns stay NULL on existing
        /// rows until they are set.
        /// </summary>
        private void SaleConfig() 
        {
            // Existing Config rows get ShowMojodi = 1, while ShowPrice and ExitMojodi below start
            // at 0.
            string sql1 = "ALTER TABLE dbo.Config ADD ShowMojodi bit NOT NULL CONSTRAINT DF_Config_ShowMojodi DEFAULT CAST(1 AS bit)";
            ExecuteCommand(sql1);
            // The int code columns take their defaults on existing rows: VahedOrder becomes 1 and
            // MojodiType becomes 0.
            sql1 = "ALTER TABLE dbo.Config ADD VahedOrder int NOT NULL CONSTRAINT DF_Config_VahedOrder DEFAULT 1";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD ShowPrice bit NOT NULL CONSTRAINT DF_Config_ShowPrice DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD ExitMojodi bit NOT NULL CONSTRAINT DF_Config_ExitMojodi DEFAULT CAST(0 AS BIT)";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD MojodiType int NOT NULL CONSTRAINT DF_Config_MojodiType DEFAULT 0";
            ExecuteCommand(sql1);
            // GInvID2, Babat and OfferLastPrice are nullable with no default, so existing rows
            // hold NULL, and code reading them must handle NULL alongside true and false.
            sql1 = "ALTER TABLE dbo.Config ADD GInvID2 uniqueidentifier NULL";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD Babat bit NULL";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD OfferLastPrice bit NULL"; 
            ExecuteCommand(sql1);
	        // Two columns are added in one statement. Existing rows receive the fixed GUID literal
	        // in MainGCurrencyTypeId, and GCurrencyTypeId stays NULL. The default constraint is
	        // not a foreign key, so nothing here ties that GUID to any row.
	        sql1 = "ALTER TABLE dbo.Config ADD" +
		        "\r\n	MainGCurrencyTypeId uniqueidentifier NOT NULL CONSTRAINT DF_Config_MainGCurrencyTypeId DEFAULT '8C48881B-6040-4BD1-A2CE-7D3FBE92F06F'," +
		        "\r\n	GCurrencyTypeId uniqueidentifier NULL";
	        ExecuteCommand(sql1);
            // Because the column is new and NOT NULL, the default already gives 2 to every row
            // present when it is added.
            sql1 = "ALTER TABLE dbo.Config ADD SanadKind int NOT NULL CONSTRAINT DF_Config_SanadKind DEFAULT 2";
            ExecuteCommand(sql1);
		    // Sets SanadKind to 2 on every Config row, including rows that held another value
		    // before this step.
		    sql1 = "UPDATE dbo.Config SET SanadKind = 2";
            ExecuteCommand(sql1);
		    // GCustomerGroupId and UserCanChangeSalePrice are nullable, so existing rows get NULL.
		    sql1 = "ALTER TABLE dbo.Config ADD GCustomerGroupId uniqueidentifier NULL";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD UserCanChangeSalePrice bit NULL ";
            ExecuteCommand(sql1);
		    // ConfigBank and ConfigCash each get a nullable IsDefualt column, which is NULL on
		    // their existing rows.
		    sql1 = "ALTER TABLE dbo.ConfigBank ADD IsDefualt bit NULL";
            ExecuteCommand(sql1);
		    sql1 = "ALTER TABLE dbo.ConfigCash ADD IsDefualt bit NULL";
            ExecuteCommand(sql1);
            // On existing rows, ShowBaha and ShowBuyPrice start at 1, and LocalPrintFile,
            // ChangeInv and Changekey start at 0.
            sql1 = "ALTER TABLE dbo.Config ADD ShowBaha bit NOT NULL CONSTRAINT DF_Config_ShowBaha DEFAULT 1";
            ExecuteCommand(sql1);
            // These are two nullable text columns of up to 500 characters each, NULL on existing
            // rows.
            sql1 = "ALTER TABLE dbo.Config ADD" +
		        "\r\n	Descript1 nvarchar(500) NULL," +
		        "\r\n	Descript2 nvarchar(500) NULL";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD LocalPrintFile bit NOT NULL CONSTRAINT DF_Config_LocalPrintFile DEFAULT 0";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD ShowBuyPrice bit NOT NULL CONSTRAINT DF_Config_ShowBuyPrice DEFAULT 1";
            ExecuteCommand(sql1);
            // Existing rows get DaryaftTypeShow = 2.
            sql1 = "ALTER TABLE dbo.Config ADD DaryaftTypeShow int NOT NULL CONSTRAINT DF_Config_DaryaftTypeShow DEFAULT 2";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD ChangeInv bit NOT NULL CONSTRAINT DF_Config_ChangeInv DEFAULT 0";
            ExecuteCommand(sql1);
            sql1 = "ALTER TABLE dbo.Config ADD Changekey bit NOT NULL CONSTRAINT DF_Config_Changekey DEFAULT 0";
            ExecuteCommand(sql1);
            // A decimal(5,2) value keeps two places after the point, so 12.345 is stored as 12.35.
            // The default of 100 is the top of the range that the check below allows.
            sql1 = "ALTER TABLE dbo.Config ADD MaxDiscountPercent decimal(5,2) NOT NULL CONSTRAINT DF_Config_MaxDiscountPercent DEFAULT 100";
            ExecuteCommand(sql1);

            // Must run after the column exists. The default of 100 keeps existing rows inside 0 to
            // 100, so the check can be added without failing. Any later write outside that range
            // is rejected.
            sql1 = "ALTER TABLE dbo.Config ADD CONSTRAINT CK_Config_MaxDiscountPercent CHECK (MaxDiscountPercent >= 0 AND MaxDiscountPercent <= 100)";
            ExecuteCommand(sql1);
        }

        /// <summary>
        /// Creates the sale report detail view and the stock-card (kardex) detail view, each with a
        /// placeholder CREATE followed by the real ALTER.
        /// </summary>
        private void Create_View_For_SaleFullReport()
        {
            // The placeholder selects a constant so that the view exists for the ALTER that
            // follows. It needs TblKala to exist, because CREATE VIEW fails on a missing table.
            string sql1 = "CREATE VIEW dbo.View_SaleReportDetail" +
                "\r\nAS" + 
                "\r\nSELECT TOP 1 1 AS Kkk FROM TblKala";
		    // Example for the view defined next: a sale line of 5 units at 200 with AwardAmount 2
		    // yields one row with SaleAmount 5 and QFPrice 1000. It also yields a second row for
		    // GAwardKalaID with SaleAwardAmount 2, IsAward 1 and every price column 0.
		    ExecuteCommand(sql1);

		    // Combines four row sources with UNION ALL: sales, returns, award items on sales, and
		    // award items on returns. Each branch fills only its own amount columns and puts 0 in
		    // the rest, so summing any column over the view gives that total without mixing
		    // sources.
		    sql1 = "ALTER VIEW [dbo].[View_SaleReportDetail]\r\n" +
		    "AS\r\n" +
		    "SELECT khf.*, GGroupId FROM (" +
                    "\r\n	SELECT AccYear, SaleFactorDate, SaleDtl.GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, TypeSaleCode, GReceiptTypeID, SaleFact.GSaleFactorMasterID," +
			        "\r\n		Osi.GOrderStockID AS GOperId, Quantity AS SaleAmount, Quantity * SaleDtl.UnitPrice AS QFPrice, ISNULL(DtlElement.Discount, 0) AS Discount, Discount_Koli," +
			        "\r\n		ISNULL(DtlElement.Othercost, 0) AS Othercost, Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice, 0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost," +
			        "\r\n		0 AS RetOthercost_Koli, 0 AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(0 AS bit) AS IsAward" +
		            "\r\n	FROM  SaleFactorMaster SaleFact INNER JOIN SaleFactorDetail AS SaleDtl ON SaleFact.GSaleFactorMasterID = SaleDtl.GSaleFactorMasterID INNER JOIN" +
			        "\r\n		SaleFactorOrderStock AS Sfo ON SaleFact.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN" +
			        "\r\n		tblOrderStockItems Osi ON Sfo.OrderStockId = Osi.GOrderStockID AND SaleDtl.GKalaID = Osi.GKalaID AND SaleDtl.GInvId = Osi.GInvId AND SaleDtl.Quantity = Osi.Quantityv1" +
			        "\r\n			AND ISNULL(SaleDtl.RadyabiNo, N'') = ISNULL(Osi.RadyabiNo, N'') AND ISNULL(SaleDtl.SefareshNo, N'') = ISNULL(Osi.SefareshNo, N'') AND ISNULL(SaleDtl.Descript, N'') = ISNULL(Osi.KalaDescript, N'') OUTER APPLY" +
			        "\r\n		(SELECT SUM(CASE se.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END) AS Discount, SUM(CASE se.CalcKindCode WHEN 3 THEN ElementPrice ELSE 0 END) AS Othercost" +
			        "\r\n		  FROM SaleFactorDetailElement sfe INNER JOIN SaleElement se ON GSaleElementsID = GElementID" +
			        "\r\n		  WHERE sfe.GSaleFactorDetailID = SaleDtl.GSaleFactorDetailID) AS DtlElement" +
		            "\r\n	WHERE SaleFactorStatusCode < 3" +
                    "\r\n	UNION ALL" +
		            "\r\n	SELECT AccYear, SaleReturnFactorDate, GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, 1 AS TypeSaleCode, NULL AS GReceiptTypeID, SaleFact.GSaleReturnFactorMasterID," +
			        "\r\n		GRecieptStockId AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, Quantity AS RetSaleAmount," +
			        "\r\n		Quantity * UnitPrice AS RetQFPrice, ISNULL(DtlElement.Discount, 0) AS RetDiscount, Discount_Koli AS RetDiscount_Koli, ISNULL(DtlElement.Othercost, 0) AS RetOthercost," +
			        "\r\n		Othercost_Koli AS RetOthercost_Koli, 0 AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(0 AS bit) AS IsAward" +
		            "\r\n	FROM  SaleReturnFactorMaster SaleFact INNER JOIN SaleReturnFactorDetail SaleDtl ON SaleFact.GSaleReturnFactorMasterID = SaleDtl.GSaleReturnFactorMasterID OUTER APPLY" +
			        "\r\n		(SELECT SUM(CASE se.CalcKindCode WHEN 4 THEN ElementPrice ELSE 0 END) AS Discount, SUM(CASE se.CalcKindCode WHEN 3 THEN ElementPrice ELSE 0 END) AS Othercost" +
			        "\r\n		  FROM SaleReturnFactorDetailElement sfe INNER JOIN SaleElement se ON GSaleElementsID = GElementID" +
			        "\r\n		  WHERE sfe.GSaleReturnFactorDetailID = SaleDtl.GSaleReturnFactorDetailID) AS DtlElement" +
		            "\r\n	UNION ALL" +
		            "\r\n	SELECT AccYear, SaleFactorDate, GAwardKalaID AS GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, TypeSaleCode, GReceiptTypeID, SaleFact.GSaleFactorMasterID," +
			        "\r\n		Osi.GOrderStockID AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice," +
			        "\r\n		0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost, 0 AS RetOthercost_Koli, AwardAmount AS SaleAwardAmount, 0 AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(1 AS bit) AS IsAward" +
		            "\r\n	FROM  SaleFactorMaster SaleFact INNER JOIN SaleFactorDetail SaleDtl ON SaleFact.GSaleFactorMasterID = SaleDtl.GSaleFactorMasterID INNER JOIN" +
			        "\r\n		SaleFactorOrderStock AS Sfo ON SaleFact.GSaleFactorMasterID = Sfo.SalefactorId INNER JOIN" +
			        "\r\n		tblOrderStockItems Osi ON Sfo.OrderStockId = Osi.GOrderStockID AND SaleDtl.GKalaID = Osi.GKalaID AND SaleDtl.GInvId = Osi.GInvId AND SaleDtl.Quantity = Osi.Quantityv1" +
			        "\r\n			AND ISNULL(SaleDtl.RadyabiNo, N'') = ISNULL(Osi.RadyabiNo, N'') AND ISNULL(SaleDtl.SefareshNo, N'') = ISNULL(Osi.SefareshNo, N'') AND ISNULL(SaleDtl.Descript, N'') = ISNULL(Osi.KalaDescript, N'')" +
		            "\r\n	WHERE AwardAmount > 0 AND SaleFactorStatusCode < 3" +
                    "\r\n	UNION ALL" +
		            "\r\n	SELECT AccYear, SaleReturnFactorDate, GAwardKalaID AS GKalaID, GCustomerID, GBranchID, IsPersonal, SaleDtl.GInvID, 1 AS TypeSaleCode, NULL AS GReceiptTypeID, SaleFact.GSaleReturnFactorMasterID," +
			        "\r\n		GRecieptStockId AS GOperId, 0 AS SaleAmount, 0 AS QFPrice, 0 AS Discount, 0 AS Discount_Koli, 0 AS Othercost, 0 AS Othercost_Koli, 0 AS RetSaleAmount, 0 AS RetQFPrice," +
			        "\r\n		0 AS RetDiscount, 0 AS RetDiscount_Koli, 0 AS RetOthercost, 0 AS RetOthercost_Koli, 0 AS SaleAwardAmount, AwardAmount AS RetSaleAwardAmount, Descript, SaleDtl.SefareshNo, SaleDtl.RadyabiNo, CAST(1 AS bit) AS IsAward" +
		            "\r\n	FROM  SaleReturnFactorMaster SaleFact INNER JOIN SaleReturnFactorDetail SaleDtl ON SaleFact.GSaleReturnFactorMasterID = SaleDtl.GSaleReturnFactorMasterID" +
		            "\r\n	WHERE AwardAmount > 0) AS khf INNER JOIN View_KalaService ON khf.GKalaID = View_KalaService.GKalaID";

		    // The sale branches match each SaleFactorDetail line to a tblOrderStockItems row by
		    // kala, inventory, quantity and three text fields. ISNULL turns NULL into N'' there,
		    // so NULL and empty text compare equal. A line with no such row is dropped, and a line
		    // matching two rows appears twice. Only sale invoices with SaleFactorStatusCode below
		    // 3 count. Return rows take TypeSaleCode 1 and a NULL GReceiptTypeID. The final INNER
		    // JOIN to View_KalaService supplies GGroupId and drops any row whose GKalaID is
		    // missing there.
		    ExecuteCommand(sql1);

            // The stock-card view uses the same placeholder pattern, and this CREATE must come
            // before its ALTER below.
            sql1 = "CREATE VIEW dbo.View_KardexDetail" +
                "\r\nAS" + 
                "\r\nSELECT TOP 1 1 AS Kkk FROM TblKala";
            ExecuteCommand(sql1);

            // Pivots each View_SanadKala row into one column per operation kind, chosen by
            // OperKind and OperKindCode. Incoming columns require Varede > 0 and outgoing columns
            // require Sadere > 0.
            sql1 = "ALTER VIEW [dbo].[View_KardexDetail]" + 
                "\r\nAS" + 
                "\r\nSELECT * FROM (" +
                    "\r\n	SELECT FinancialYear, GOperID, OperDate, GGroupID, GKalaID, GInvID, RadyabiNo, SefareshNo, Descript, IsAward, CASE WHEN OperKind = 132 AND Varede > 0 THEN Varede ELSE 0 END AS FirstAmount," +
                    "\r\n		CASE WHEN OperKind = 133 AND OperKindCode <> 6 AND Varede > 0 THEN Varede ELSE 0 END AS BuyAmount, CASE WHEN OperKind = 135 AND Varede > 0 THEN Varede ELSE 0 END AS TransferAmountIn," +
                    "\r\n		CASE WHEN OperKind = 136 AND Varede > 0 THEN Varede ELSE 0 END AS BalanceAmountIn, CASE WHEN OperKind = 140 AND Varede > 0 THEN Varede ELSE 0 END AS AssembleAmountIn," +
                    "\r\n		CASE WHEN OperKind = 150 AND Varede > 0 THEN Varede ELSE 0 END AS ProduceAmountIn, CASE WHEN OperKind = 139 AND Varede > 0 THEN Varede ELSE 0 END AS StoreWieldAmountIn," +
                    "\r\n		CASE WHEN OperKind = 134 AND OperKindCode = 1 AND Sadere > 0 THEN Sadere ELSE 0 END AS SaleAmount, CASE WHEN OperKind = 134 AND OperKindCode = 1 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS CostSalePrice," +
                    "\r\n		CASE WHEN OperKind = 133 AND OperKindCode = 6 AND Varede > 0 THEN Varede ELSE 0 END AS RetSaleAmount, CASE WHEN OperKind = 133 AND OperKindCode = 6 AND Varede > 0 THEN VaredePrice ELSE 0 END AS CostRetSalePrice," +
                    "\r\n		CASE WHEN OperKind = 134 AND OperKindCode = 2 THEN Sadere ELSE 0 END AS RetBuyAmount, CASE WHEN OperKind = 134 AND OperKindCode = 2 THEN TotalPrice ELSE 0 END AS RetBuyPrice," +
                    "\r\n		CASE WHEN OperKind = 134 AND OperKindCode > 2 THEN Sadere ELSE 0 END AS OrderAmount, CASE WHEN OperKind = 135 AND Sadere > 0 THEN Sadere ELSE 0 END AS TransferAmountOut," +
                    "\r\n		CASE WHEN OperKind = 136 AND Sadere > 0 THEN Sadere ELSE 0 END AS BalanceAmountOut, CASE WHEN OperKind = 140 AND Sadere > 0 THEN Sadere ELSE 0 END AS AssembleAmountOut," +
                    "\r\n		CASE WHEN OperKind = 150 AND Sadere > 0 THEN Sadere ELSE 0 END AS ProduceAmountOut, CASE WHEN OperKind = 139 AND Sadere > 0 THEN Sadere ELSE 0 END AS StoreWieldAmountOut," +
                    "\r\n		CASE WHEN OperKind = 132 AND Varede > 0 THEN VaredePrice ELSE 0 END AS FirstPrice, CASE WHEN OperKind = 133 AND OperKindCode <> 6 AND Varede > 0 THEN VaredePrice ELSE 0 END AS BuyPrice," +
                    "\r\n		CASE WHEN OperKind = 135 AND Varede > 0 THEN VaredePrice ELSE 0 END AS TransferPriceIn, CASE WHEN OperKind = 136 AND Varede > 0 THEN VaredePrice ELSE 0 END AS BalancePriceIn," +
                    "\r\n		CASE WHEN OperKind = 140 AND Varede > 0 THEN VaredePrice ELSE 0 END AS AssemblePriceIn, CASE WHEN OperKind = 150 AND Varede > 0 THEN VaredePrice ELSE 0 END AS ProducePriceIn," +
                    "\r\n		CASE WHEN OperKind = 139 AND Varede > 0 THEN VaredePrice ELSE 0 END AS StoreWieldPriceIn, CASE WHEN OperKind = 134 AND OperKindCode > 2 THEN SaderePrice ELSE 0 END AS OrderPrice," +
                    "\r\n		CASE WHEN OperKind = 135 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS TransferPriceOut, CASE WHEN OperKind = 136 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS BalancePriceOut," +
                    "\r\n		CASE WHEN OperKind = 140 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS AssemblePriceOut, CASE WHEN OperKind = 150 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS ProducePriceOut," +
                    "\r\n		CASE WHEN OperKind = 139 AND Sadere > 0 THEN SaderePrice ELSE 0 END AS StoreWieldPriceOut" +
                    "\r\n	FROM  dbo.View_SanadKala) AS MNB";
            // One row can feed several columns, such as an amount and its price. Example: OperKind
            // 134, OperKindCode 1 and Sadere 3 give SaleAmount 3 and CostSalePrice = SaderePrice.
            // OperKind 133 feeds the Buy columns unless OperKindCode is 6, which feeds
            // RetSaleAmount and CostRetSalePrice instead. The RetBuy and Order columns skip the
            // Sadere > 0 test, and RetBuyPrice takes TotalPrice where the other outgoing prices
            // take SaderePrice. A row whose OperKind matches none of these gets 0 in every column.
            ExecuteCommand(sql1);
        }
        #endregion
    }
}
