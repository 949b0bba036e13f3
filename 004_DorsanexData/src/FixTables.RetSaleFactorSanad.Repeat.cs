/*
 * Installs a sales-return posting procedure and a description helper, using three SQL batches sent
 * in a fixed order. The procedure is first created with a placeholder body, so the later ALTER,
 * which holds the real logic, has an object to replace. The helper function is created between the
 * two. The posting procedure copies the invoice into temp tables and builds the voucher header and
 * rows in further temp tables. Then, in one transaction, it replaces any earlier voucher for the
 * same invoice and links the voucher back to the invoice.
 */
using System.Data.SqlClient;
using System.Data.Common;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Runs the procedure creation, the helper creation and the procedure alteration as
        /// separate commands, in that order. The order cannot change, because the ALTER needs the
        /// procedure to exist. The texts cannot be joined either: in SQL Server, CREATE PROCEDURE,
        /// CREATE FUNCTION and ALTER PROCEDURE must each be the first statement of their own batch.
        /// The method keeps no state between the three calls; pcSQL is reused to hold each script
        /// in turn.
        /// </summary>
        private void RetSaleFactorSanad()
        {
            // Placeholder body. It takes the invoice id and returns one constant row when
            // SaleReturnFactorMaster has any rows, or none when the table is empty. Its parameter
            // list matches the ALTER below, so the signature callers see is the same before and
            // after the body is replaced.
            string pcSQL = @"CREATE PROCEDURE [dbo].[usp_UpdateSaleReturnSanad]
(
	@GSaleReturnFactorMasterID uniqueidentifier
)
AS
BEGIN
	SELECT TOP 1 1 AS [ID] FROM SaleReturnFactorMaster
END";
            // The ALTER further down needs this object in place. CREATE PROCEDURE rejects a name
            // that already exists, so this step expects a database that does not yet have the
            // procedure.
            ExecuteCommand(pcSQL);

            // Builds the description by walking the formula one character at a time and appending
            // a labelled piece for each recognised letter, read for the given invoice; any other
            // letter adds nothing. ISNULL around each piece means a lookup that finds no row adds
            // nothing instead of turning the whole result NULL. A NULL formula skips the loop and
            // returns an empty result, which the ALTER below treats as the cue for its default
            // text. For 'A' and 'N', the value gets a '0' prefix and is cast to INT, so '007'
            // becomes 7. The result is NVARCHAR(150), so a long formula is cut off at that length.
            pcSQL = @"CREATE FUNCTION dbo.GenerateSaleReturnSanadDesc
(
	@SanadDescFormula NVARCHAR(1000),
	@GSaleReturnFactorMasterID UNIQUEIDENTIFIER
)
RETURNS NVARCHAR(150)
AS
BEGIN
	DECLARE @Result NVARCHAR(150) = ''
	DECLARE @Idx int = 1
	WHILE @Idx <= LEN(@SanadDescFormula)
	BEGIN
		SET @Result = @Result + ISNULL((CASE SUBSTRING(@SanadDescFormula, @Idx, 1)
            WHEN 'C' THEN '، مشتری ' + (SELECT TOP 1 CustName FROM View_SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID)
            WHEN 'V' THEN '، بازاریاب ' + ISNULL(dbo.GetVisitorName(@GSaleReturnFactorMasterID), N'')
            WHEN 'B' THEN '، شعبه ' + (SELECT TOP 1 BranchName FROM SaleReturnFactorMaster SF INNER JOIN Branches ON SF.GBranchID = Branches.GBranchId WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID)
            WHEN 'A' THEN '، عطف ' + CAST(CAST('0' + (SELECT TOP 1 AtfNo FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID) AS INT) AS Nvarchar)
            WHEN 'D' THEN '، تاریخ ' + (SELECT TOP 1 SaleReturnFactorDate FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID)
            WHEN 'I' THEN '، انبار ' + (SELECT TOP 1 InvName FROM SaleReturnFactorMaster SF INNER JOIN tblInv ON SF.GInvID = tblInv.GInvID WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID)
            WHEN 'N' THEN '، شماره ' + CAST(CAST('0' + (SELECT TOP 1 SaleReturnFactorNo FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID) AS INT) AS Nvarchar)
            WHEN 'T' THEN '، توضیحات ' + (SELECT TOP 1 SaleReturnFactorDesc FROM SaleReturnFactorMaster WHERE GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID)
            ELSE ''
       	END), N'')
		SET @Idx = @Idx + 1
	END
    RETURN @Result
END";
            // CREATE FUNCTION also rejects an existing name, so running this step a second time on
            // the same database meets this function already in place.
            ExecuteCommand(pcSQL);

            // Reuses the voucher already linked to the invoice and clears its rows. If none is
            // found, it draws a new id plus the next number and serial for the year; the number is
            // padded to six characters, so '42' becomes '000042'. For each item or service group
            // it credits discounts and the receivable and debits surcharges and the gross price.
            // When SaveSanad is 1, the receivable and gross-price rows use fixed setting accounts.
            // Example: 3 × 1000 with discounts 200 and 100 and a surcharge of 50 gives debits 3000
            // and 50 against credits 300 and 2750. Tafzil kind 2 picks the branch, 3 the invoice's
            // own detail, 4 the customer, 5 the first visitor, otherwise the group's fixed id.
            pcSQL = @"ALTER PROCEDURE [dbo].[usp_UpdateSaleReturnSanad]
(
	@GSaleReturnFactorMasterId uniqueidentifier
)
AS
BEGIN TRY
    BEGIN TRANSACTION
		DECLARE @NEWGUID uniqueidentifier
		SET @NEWGUID = '00000000-0000-0000-0000-000000000000'
		--PART 1: SELECT ALL OF SaleReturnFactor Items
		SELECT * INTO #SaleReturnFactorMaster			FROM View_SaleReturnFactorMaster		WHERE GSaleReturnFactorMasterId = @GSaleReturnFactorMasterId
		DECLARE @GCustomerID uniqueidentifier
		DECLARE @GSanadID uniqueidentifier
		DECLARE @GCompanyID uniqueidentifier
		DECLARE @FactDate NVARCHAR(10)
		DECLARE @GCurrencyTypeID uniqueidentifier
		DECLARE @CurrencyRate decimal(18, 4) = 0
		DECLARE @MabnaKind tinyint
		SET @GCustomerID	 = (SELECT GCustomerID		    FROM #SaleReturnFactorMaster)
		SET @GSanadID		 = (SELECT Sn.GSanadID		    FROM #SaleReturnFactorMaster AS Sf LEFT OUTER JOIN tblSanad AS Sn ON Sf.GSanadID = Sn.GSanadID)
		SET @GCompanyID		 = (SELECT GCompanyID		    FROM #SaleReturnFactorMaster)
		SET @FactDate		 = (SELECT SaleReturnFactorDate	FROM #SaleReturnFactorMaster)
		SET @MabnaKind		 = (SELECT MabnaKind		    FROM #SaleReturnFactorMaster)
		SELECT SaleReturnFactorDetail.*, UnitPrice * Quantity AS QFPrice, UnitPrice * Quantity - Discount - Discount_Koli  AS QFPriceWithDis,
			   UnitPrice * Quantity - Discount - Discount_Koli + OtherCost + OtherCost_Koli AS TotalPrice
		INTO #SaleReturnFactorDetail
		FROM SaleReturnFactorDetail
		WHERE SaleReturnFactorDetail.GSaleReturnFactorMasterId = @GSaleReturnFactorMasterId
		SELECT * INTO #SaleReturnFactorTakmil			FROM TakmilDetail				WHERE GOperID = @GSaleReturnFactorMasterId
		SELECT TakmilDetail.*, GKalaID INTO #SaleReturnFactorTakmilDetail	FROM TakmilDetail INNER JOIN #SaleReturnFactorDetail ON GOperID = GSaleReturnFactorDetailID
		SELECT * INTO #Serial					FROM SaleSerial					WHERE GOperID = @GSaleReturnFactorMasterId
		DECLARE @GBranchId uniqueidentifier
		SELECT @GBranchId = GBranchId FROM #SaleReturnFactorMaster
		SELECT * INTO #Branch					FROM Branches					WHERE GBranchId = @GBranchId
		DECLARE @FinancialYear int
		SELECT  @FinancialYear = AccYear			FROM #SaleReturnFactorMaster
		SELECT  * INTO #GlobalValue				FROM tblGlobalValue				WHERE AccYear = @FinancialYear OR FinancialYear = @FinancialYear
		SELECT GSubDetailID, ISNULL(DtlPrice.TotPrice, 0) * Poorsant AS PorsantPrice INTO #SaleReturnFactorToVisitor
		FROM SaleReturnFactorToVisitor INNER JOIN View_AllVisitors ON SaleReturnFactorToVisitor.GVisitorID = View_AllVisitors.GVisitorID LEFT OUTER JOIN
			(SELECT GSaleReturnFactorMasterId, SUM(unitPrice * Quantity + OtherCost + OtherCost_Koli - Discount - Discount_Koli) AS TotPrice FROM SaleReturnFactorDetail GROUP BY GSaleReturnFactorMasterId) AS DtlPrice ON
			DtlPrice.GSaleReturnFactorMasterID = GSaleReturnFactorId
		WHERE GSaleReturnFactorId = @GSaleReturnFactorMasterId
		SELECT SE.ElementKindCode, SE.ShowInHesabDocument, SFE.ElementPrice, SE.GAccID, SE.SubDetail4, SE.GSubDetailID4, SE.SubDetail5, SE.GSubDetailID5, SE.SubDetail6, SE.GSubDetailID6
		INTO   #SaleReturnFactorElement
		FROM   dbo.SaleReturnFactorElement AS SFE INNER JOIN dbo.SaleElement AS SE ON SFE.GSaleElementID = SE.GSaleElementsID
		WHERE  GSaleReturnFactorMasterID = @GSaleReturnFactorMasterID
		SELECT SFDE.GSaleReturnFactorDetailID, SE.ShowInHesabDocument, SFDE.ElementPrice, SE.GAccID, SE.SubDetail4, SE.GSubDetailID4, SE.SubDetail5, SE.GSubDetailID5, SE.SubDetail6, SE.GSubDetailID6
		INTO   #SaleReturnFactorDetailElement3
		FROM   dbo.SaleReturnFactorDetailElement AS SFDE INNER JOIN dbo.SaleElement AS SE ON SFDE.GElementID = SE.GSaleElementsID
		WHERE  SE.CalcKindCode = 3 AND GSaleReturnFactorDetailID IN (SELECT GSaleReturnFactorDetailID FROM #SaleReturnFactorDetail)
		SELECT SFDE.GSaleReturnFactorDetailID, SE.ShowInHesabDocument, SFDE.ElementPrice, SE.GAccID, SE.SubDetail4, SE.GSubDetailID4, SE.SubDetail5, SE.GSubDetailID5, SE.SubDetail6, SE.GSubDetailID6
		INTO   #SaleReturnFactorDetailElement4
		FROM   dbo.SaleReturnFactorDetailElement AS SFDE INNER JOIN dbo.SaleElement AS SE ON SFDE.GElementID = SE.GSaleElementsID
		WHERE  SE.CalcKindCode = 4 AND GSaleReturnFactorDetailID IN (SELECT GSaleReturnFactorDetailID FROM #SaleReturnFactorDetail)
		-- حذف آیتمهای سند حسابداری
		DELETE FROM tblSanadrad WHERE GSanadID = @GSanadID
		SELECT  GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, FinancialYear, OperKind, GOperID, [Status],
				CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkBy, OkDate, GCompanyID
		INTO #Sanad
		FROM  tblSanad
		WHERE 1 = 2
		SELECT  GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind,
				[Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID
		INTO #Sanadrad
		FROM  tblSanadrad
		WHERE 1 = 2
		DECLARE @SanadNo nvarchar(10)
		DECLARE @SanadMosalsal INT
		SELECT @SanadMosalsal = SanadMosalsal   FROM tblSanad WHERE GSanadID = @GSanadID
		SELECT @SanadNo = LTRIM(RTRIM(SanadNo)) FROM tblSanad WHERE GSanadID = @GSanadID
		IF (ISNULL(@GSanadID, @NEWGUID) = @NEWGUID)
		BEGIN
			SET @GSanadID = NEWID()
			SELECT @SanadNo = [dbo].[NextSanadNo](@FinancialYear)
            SELECT @SanadMosalsal = [dbo].[NextSanadMosalsal](@FinancialYear)
		END
        SET @SanadNo = RIGHT('00000' + @SanadNo, 6)
		IF (@SanadMosalsal = 0)
			SELECT @SanadMosalsal = ISNULL(MAX(SanadMosalsal), 0) + 1 FROM tblSanad  WHERE FinancialYear = @FinancialYear
		DECLARE @GBranchSubDetailId uniqueidentifier
		DECLARE @MasterSanadDesc NVARCHAR(150)
		DECLARE @DebitSanadDesc NVARCHAR(500)
		DECLARE @CreditSanadDesc NVARCHAR(500)
		DECLARE @SumQfPrice decimal(18, 0)
        DECLARE @sumDebit decimal(18, 0)
        DECLARE @SumPishDaryaft decimal(18, 0)
        DECLARE @sumCredit decimal(18, 0)
        DECLARE @sumCreditService decimal(18, 0)
		DECLARE @IsPersonal bit
		DECLARE @DebitKindCode bit
		DECLARE @DebitAccID  uniqueidentifier
		DECLARE @CreditAccID uniqueidentifier
		DECLARE @SaleSanadSettingID uniqueidentifier
		DECLARE @GSubDetailID4 uniqueidentifier
		DECLARE @GSubDetailID5 uniqueidentifier
		DECLARE @GSubDetailID6 uniqueidentifier
		DECLARE @SumVisitor decimal(18, 0)
		DECLARE @GVAccId		uniqueidentifier
		DECLARE @GVSubDetailID4 uniqueidentifier
		DECLARE @GVSubDetailID5 uniqueidentifier
		DECLARE @GVSubDetailID6 uniqueidentifier
		DECLARE @GMPorsantAccID	uniqueidentifier
		DECLARE @CreditKindCode TINYINT
		DECLARE @BranchSelected BIT
		DECLARE @TotalPrice decimal(18, 0)
		DECLARE @OtherCost_Koli decimal(18, 0)
		DECLARE @Discount_Koli decimal(18, 0)
		DECLARE @OtherCost_Koli2 decimal(18, 0)
		DECLARE @Discount_Koli2 decimal(18, 0)
		DECLARE @AwardPrice DECIMAL(18, 0)
		DECLARE @AwardSanad	bit
		DECLARE @SaleTafzilTartib INT
		DECLARE @SaveBranchInSanad BIT
		DECLARE @SaveSanad BIT
		DECLARE @GMReSaleAccCodeID uniqueidentifier
		DECLARE @GMDaryaftAccID uniqueidentifier
		DECLARE @CustSubDetailId uniqueidentifier, @VisitorSubDetailId uniqueidentifier
		DECLARE @DebitTafzilID4 uniqueidentifier, @DebitTafzilID5 uniqueidentifier, @DebitTafzilID6 uniqueidentifier
		DECLARE @CreditTafzilID4 uniqueidentifier, @CreditTafzilID5 uniqueidentifier, @CreditTafzilID6 uniqueidentifier
		SELECT @DebitTafzilID4 = DebitTafzilID4, @DebitTafzilID5 = DebitTafzilID5, @DebitTafzilID6 = DebitTafzilID6,
			   @CreditTafzilID4 = CreditTafzilID4, @CreditTafzilID5 = CreditTafzilID5, @CreditTafzilID6 = CreditTafzilID6,
               @CustSubDetailId = GSubDetailID4, @SaveSanad = SaveSanad, @GMReSaleAccCodeID = GMSaleAccCodeID, @GMDaryaftAccID = GMDaryaftAccID
		FROM #SaleReturnFactorMaster
		SET @GBranchSubDetailId = (SELECT GSubDetailID FROM #Branch)
		SET @VisitorSubDetailId = (SELECT TOP 1 GSubDetailID FROM #SaleReturnFactorToVisitor)
		-- ثبت سند حسابداری بر اساس گروه های کالا و گروه های خدمات
		SELECT * INTO #SSSetting FROM SaleSanadSetting WHERE FinancialYear = @FinancialYear
		SET @MasterSanadDesc = dbo.GenerateSaleReturnSanadDesc((SELECT SanadDescript FROM #SSSetting), @GSaleReturnFactorMasterId);
        IF (LEN(@MasterSanadDesc) = 0)
            SET @MasterSanadDesc = N'فاکتور برگشت از فروش شماره ' + (SELECT SaleReturnFactorNo FROM #SaleReturnFactorMaster) + N' عطف ' + (SELECT AtfNo FROM #SaleReturnFactorMaster)
		SET @DebitSanadDesc = dbo.GenerateSaleReturnSanadDesc((SELECT DebitDescript FROM #SSSetting), @GSaleReturnFactorMasterId);
        IF (LEN(@DebitSanadDesc) = 0)
            SET @DebitSanadDesc = N'فاکتور برگشت از فروش ' + (SELECT SaleReturnFactorNo FROM #SaleReturnFactorMaster) + N' عطف ' + (SELECT AtfNo FROM #SaleReturnFactorMaster) + ' / ' + (SELECT SaleReturnFactorDesc FROM #SaleReturnFactorMaster) + ' / ' + ISNULL(dbo.GetVisitorName(@GSaleReturnFactorMasterId), N'')
        SET @CreditSanadDesc = dbo.GenerateSaleReturnSanadDesc((SELECT CreditDescript FROM #SSSetting), @GSaleReturnFactorMasterId);
        IF (LEN(@CreditSanadDesc) = 0)
            SET @CreditSanadDesc = N'فاکتور برگشت از فروش ' + (SELECT SaleReturnFactorNo FROM #SaleReturnFactorMaster) + N' عطف ' + (SELECT AtfNo FROM #SaleReturnFactorMaster) + ' / ' + (SELECT CustName FROM #SaleReturnFactorMaster)
        INSERT INTO #Sanad (GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, FinancialYear, OperKind, GOperID, [Status],
						CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkBy, OkDate, GCompanyID)
		SELECT @GSanadID, @SanadMosalsal, @SanadNo, SaleReturnFactorDate, @MasterSanadDesc, AccYear, 131, GSaleReturnFactorMasterID, 0,
				GCreatedBy, CreatedDate, GLastUpdatedBy, LastUpdatedDate, @NEWGUID, '', GCompanyID
		FROM #SaleReturnFactorMaster
		-- ثبت سند اضافات و کسورات سطری و کلی فاکتور
		INSERT INTO #Sanadrad (GSanadID, Debit, Credit, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6,
								AccKind, [Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
		-- بستانکار سند کسور سطری و کلی برای گروه کالا
		SELECT @GSanadID, 0, SUM(SFDE.Discount + SFDE.Discount_Koli), kg.DiscountAccID,
				CASE Kg.DiscountTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID4 END,
				CASE Kg.DiscountTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID5 END,
				CASE Kg.DiscountTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.Discount + SFDE.Discount_Koli) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN tblKala AS Kl ON SFDE.GKalaID = Kl.GKalaID INNER JOIN KalaGroup AS Kg ON Kl.GGroupID = kg.GGroupID
		GROUP BY kg.DiscountAccID, Kg.DiscountTafzil4Kind, Kg.DiscountTafzil5Kind, Kg.DiscountTafzil6Kind, kg.DiscountTafzilID4, kg.DiscountTafzilID5, kg.DiscountTafzilID6
		HAVING SUM(SFDE.Discount + SFDE.Discount_Koli) > 0
		UNION ALL
		-- بستانکار سند کسور سطری و کلی برای گروه خدمات
		SELECT @GSanadID, 0, SUM(SFDE.Discount + SFDE.Discount_Koli), kg.DiscountAccID,
				CASE Kg.DiscountTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID4 END,
				CASE Kg.DiscountTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID5 END,
				CASE Kg.DiscountTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.DiscountTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.Discount + SFDE.Discount_Koli) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN ServiceInfo AS Kl ON SFDE.GKalaID = Kl.GServiceID INNER JOIN ServiceGroup AS Kg ON Kl.SGroupID = kg.SGroupID
		GROUP BY kg.DiscountAccID, Kg.DiscountTafzil4Kind, Kg.DiscountTafzil5Kind, Kg.DiscountTafzil6Kind, kg.DiscountTafzilID4, kg.DiscountTafzilID5, kg.DiscountTafzilID6
		HAVING SUM(SFDE.Discount + SFDE.Discount_Koli) > 0
		UNION ALL
		-- بدهکار سند - اضافات سطری و کلی - برای گروه کالا
		SELECT @GSanadID, SUM(SFDE.OtherCost + SFDE.OtherCost_Koli), 0, kg.EzafatAccID,
				CASE Kg.EzafatTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID4 END,
				CASE Kg.EzafatTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID5 END,
				CASE Kg.EzafatTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.OtherCost + SFDE.OtherCost_Koli) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN tblKala AS Kl ON SFDE.GKalaID = Kl.GKalaID INNER JOIN KalaGroup AS Kg ON Kl.GGroupID = kg.GGroupID
		GROUP BY kg.EzafatAccID, Kg.EzafatTafzil4Kind, Kg.EzafatTafzil5Kind, Kg.EzafatTafzil6Kind, kg.EzafatTafzilID4, kg.EzafatTafzilID5, kg.EzafatTafzilID6
		HAVING SUM(SFDE.OtherCost + SFDE.OtherCost_Koli) > 0
		UNION ALL
		-- بدهکار سند اضافات سطری و کلی برای گروه خدمات
		SELECT @GSanadID, SUM(SFDE.OtherCost + SFDE.OtherCost_Koli), 0, kg.EzafatAccID,
				CASE Kg.EzafatTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID4 END,
				CASE Kg.EzafatTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID5 END,
				CASE Kg.EzafatTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.EzafatTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.OtherCost + SFDE.OtherCost_Koli) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN ServiceInfo AS Kl ON SFDE.GKalaID = Kl.GServiceID INNER JOIN ServiceGroup AS Kg ON Kl.SGroupID = kg.SGroupID
		GROUP BY kg.EzafatAccID, Kg.EzafatTafzil4Kind, Kg.EzafatTafzil5Kind, Kg.EzafatTafzil6Kind, kg.EzafatTafzilID4, kg.EzafatTafzilID5, kg.EzafatTafzilID6
		HAVING SUM(SFDE.OtherCost + SFDE.OtherCost_Koli) > 0
		UNION ALL
        -- قسمت بستانکار سند- حساب دریافت از مشتری و دریافت از پرسسنل
		-- بستانکار سند مبلغ کالا برای گروه کالا
		SELECT @GSanadID, 0, SUM(SFDE.TotalPrice), CASE @SaveSanad WHEN 1 THEN @GMDaryaftAccID ELSE kg.RecivableAccID END,
				CASE Kg.RecivableTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID4 END,
				CASE Kg.RecivableTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID5 END,
				CASE Kg.RecivableTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.TotalPrice) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN tblKala AS Kl ON SFDE.GKalaID = Kl.GKalaID INNER JOIN KalaGroup AS Kg ON Kl.GGroupID = kg.GGroupID
		GROUP BY kg.RecivableAccID, Kg.RecivableTafzil4Kind, Kg.RecivableTafzil5Kind, Kg.RecivableTafzil6Kind, kg.RecivableTafzilID4, kg.RecivableTafzilID5, kg.RecivableTafzilID6
		HAVING SUM(SFDE.TotalPrice) > 0
		UNION ALL
		-- بستانکار سند مبلغ کالا برای گروه خدمات
		SELECT @GSanadID, 0, SUM(SFDE.TotalPrice), CASE @SaveSanad WHEN 1 THEN @GMDaryaftAccID ELSE kg.RecivableAccID END,
				CASE Kg.RecivableTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID4 END,
				CASE Kg.RecivableTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID5 END,
				CASE Kg.RecivableTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @DebitTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.RecivableTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(SFDE.TotalPrice) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN ServiceInfo AS Kl ON SFDE.GKalaID = Kl.GServiceID INNER JOIN ServiceGroup AS Kg ON Kl.SGroupID = kg.SGroupID
		GROUP BY kg.RecivableAccID, Kg.RecivableTafzil4Kind, Kg.RecivableTafzil5Kind, Kg.RecivableTafzil6Kind, kg.RecivableTafzilID4, kg.RecivableTafzilID5, kg.RecivableTafzilID6
		HAVING SUM(SFDE.TotalPrice) > 0
		SELECT @SumVisitor = ISNULL(SUM(PorsantPrice), 0) FROM #SaleReturnFactorToVisitor
		-- حساب مبلغ پورسانت بازاریاب که بدهکار و بستانکار آن از تنظیمات سند فروش دریافت می شود
		IF (@SumVisitor > 0)
        BEGIN
			SELECT @GMPorsantAccID = GMPorsantAccCodeID   FROM #GlobalValue
			SELECT @GVAccId		   = GVisitorAccID		  FROM #GlobalValue
			SELECT @GVSubDetailID4 = GVisitorSubDetailID4 FROM #GlobalValue
			SELECT @GVSubDetailID5 = GVisitorSubDetailID5 FROM #GlobalValue
			SELECT @GVSubDetailID6 = GVisitorSubDetailID6 FROM #GlobalValue
			INSERT INTO #Sanadrad (GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind,
									[Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
			SELECT @GSanadID, @GVAccId, @GVSubDetailID4, @GVSubDetailID5, @GVSubDetailID6, 0, @SumVisitor, 0, @DebitSanadDesc,
					@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @SumVisitor / @CurrencyRate END, @CurrencyRate, @GCompanyID
			INSERT INTO #Sanadrad (GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind,
									[Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
			SELECT @GSanadID, @GMPorsantAccID, GSubDetailID, @NEWGUID, @NEWGUID, PorsantPrice, 0, 0, @CreditSanadDesc,
					@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE PorsantPrice / @CurrencyRate END, @CurrencyRate, @GCompanyID
			FROM #SaleReturnFactorToVisitor WHERE PorsantPrice > 0
			SET @sumCredit = @sumCredit - @SumVisitor
		END
		-- بدهکار سند، حساب فروش کالا و خدمات
        INSERT INTO #Sanadrad (GSanadID, Debit, Credit, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6,
								AccKind, [Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
		-- بدهکار سند - مبلغ کالا - برای گروه کالا
		SELECT @GSanadID, SUM(QFPrice), 0, CASE @SaveSanad WHEN 1 THEN @GMReSaleAccCodeID ELSE kg.BForoshAccID END,
				CASE Kg.BForoshTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID4 END,
				CASE Kg.BForoshTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID5 END,
				CASE Kg.BForoshTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(QFPrice) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN tblKala AS Kl ON SFDE.GKalaID = Kl.GKalaID INNER JOIN KalaGroup AS Kg ON Kl.GGroupID = kg.GGroupID
		GROUP BY kg.BForoshAccID, Kg.BForoshTafzil4Kind, Kg.BForoshTafzil5Kind, Kg.BForoshTafzil6Kind, kg.BForoshTafzilID4, kg.BForoshTafzilID5, kg.BForoshTafzilID6
		HAVING SUM(QFPrice) > 0
		UNION ALL
		-- بدهکار سند مبلغ کالا برای گروه خدمات
		SELECT @GSanadID, SUM(QFPrice), 0, CASE @SaveSanad WHEN 1 THEN @GMReSaleAccCodeID ELSE kg.BForoshAccID END,
				CASE Kg.BForoshTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID4 END,
				CASE Kg.BForoshTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID5 END,
				CASE Kg.BForoshTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(QFPrice) / @CurrencyRate END, @CurrencyRate, @GCompanyID
		FROM #SaleReturnFactorDetail AS SFDE INNER JOIN ServiceInfo AS Kl ON SFDE.GKalaID = Kl.GServiceID INNER JOIN ServiceGroup AS Kg ON Kl.SGroupID = kg.SGroupID
		GROUP BY kg.BForoshAccID, Kg.BForoshTafzil4Kind, Kg.BForoshTafzil5Kind, Kg.BForoshTafzil6Kind, kg.BForoshTafzilID4, kg.BForoshTafzilID5, kg.BForoshTafzilID6
		HAVING SUM(QFPrice) > 0
		SELECT @AwardSanad	  = AwardSanad				FROM #GlobalValue
		SELECT @DebitAccID	  = GAwardSanadAccID		FROM #GlobalValue
		SELECT @GSubDetailID4 = GAwardSanadSubdetailID4 FROM #GlobalValue
		SELECT @GSubDetailID5 = GAwardSanadSubdetailID5 FROM #GlobalValue
		SELECT @GSubDetailID6 = GAwardSanadSubdetailID6 FROM #GlobalValue
		SELECT @AwardPrice = SUM(AwardAmount * ISNULL(VST.Price, 0)) FROM #SaleReturnFactorDetail OUTER APPLY
			(SELECT  TOP 1 Price From View_StatementPrice
				WHERE  GBranchId = @GBranchId AND GKalaID = #SaleReturnFactorDetail.GAwardKalaID AND GCustomerID = @GCustomerID
					AND FromQuantity <= AwardAmount AND ToQuantity >= AwardAmount AND StartDate <= @FactDate
				ORDER BY StartDate DESC) AS VST
        IF (@AwardSanad = 1 AND @DebitAccID <> @NEWGUID AND @AwardPrice > 0)
        BEGIN
            INSERT INTO #Sanadrad (GSanadID, Debit, Credit, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind,
									[Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
			SELECT @GSanadID, 0, @AwardPrice, @DebitAccID, @GSubDetailID4, @GSubDetailID5, @GSubDetailID6, 0, @DebitSanadDesc,
					@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE @AwardPrice / @CurrencyRate END, @CurrencyRate, @GCompanyID
			UNION ALL
			SELECT @GSanadID, SUM(AwardAmount * ISNULL(VST.Price, 0)), 0, kg.BForoshAccID,
				CASE Kg.BForoshTafzil4Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID4 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID4 END,
				CASE Kg.BForoshTafzil5Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID5 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID5 END,
				CASE Kg.BForoshTafzil6Kind WHEN 2 THEN @GBranchSubDetailId WHEN 3 THEN @CreditTafzilID6 WHEN 4 THEN @CustSubDetailId WHEN 5 THEN @VisitorSubDetailId ELSE kg.BForoshTafzilID6 END, 0, @DebitSanadDesc,
				@GCurrencyTypeID, CASE @CurrencyRate WHEN 0 THEN 0 ELSE SUM(AwardAmount * ISNULL(VST.Price, 0)) / @CurrencyRate END, @CurrencyRate, @GCompanyID
			FROM #SaleReturnFactorDetail AS SFDE INNER JOIN tblKala AS Kl ON SFDE.GKalaID = Kl.GKalaID INNER JOIN KalaGroup AS Kg ON Kl.GGroupID = kg.GGroupID
				OUTER APPLY (SELECT  TOP 1 Price From View_StatementPrice
								WHERE  GBranchId = @GBranchId AND GKalaID = SFDE.GAwardKalaID AND GCustomerID = @GCustomerID
									AND FromQuantity <= AwardAmount AND ToQuantity >= AwardAmount AND StartDate <= @FactDate
								ORDER BY StartDate DESC) AS VST
			GROUP BY kg.BForoshAccID, Kg.BForoshTafzil4Kind, Kg.BForoshTafzil5Kind, Kg.BForoshTafzil6Kind, kg.BForoshTafzilID4, kg.BForoshTafzilID5, kg.BForoshTafzilID6
		END
		DELETE FROM tblSanad WHERE GSanadID = @GSanadID
		INSERT INTO tblSanad (GSanadID, SanadMosalsal, SanadNo, SanadDate, SanadDesc, FinancialYear, OperKind, GOperID, [Status],
								CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkBy, OkDate, GCompanyID)
		SELECT GSanadID, @SanadMosalsal, SanadNo, SanadDate, SanadDesc, FinancialYear, OperKind, GOperID, [Status],
				CreatedBy, CreatedDate, LastUpdatedBy, LastUpdatedDate, OkBy, OkDate, GCompanyID
		FROM #Sanad
		WHERE GSanadID IN (SELECT GSanadID FROM #Sanadrad)
		INSERT INTO tblSanadrad (GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, Debit, Credit, AccKind,
								[Description], GCurrencyTypeID, CurrencyPrice, CurrencyRate, GCompanyID)
		SELECT GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, SUM(Debit), SUM(Credit), AccKind,
				[Description], GCurrencyTypeID, SUM(CurrencyPrice), CurrencyRate, GCompanyID
		FROM #Sanadrad
		GROUP BY GSanadID, GAccID, GSubDetailID, GSubDetailID5, GSubDetailID6, AccKind,
				[Description], GCurrencyTypeID, CurrencyRate, GCompanyID
		ORDER BY SUM(Credit)
		UPDATE SaleReturnFactorMaster SET SaleReturnFactorStatusCode = 1, GSanadID = @GSanadID, SentStatusCode = NULL WHERE GSaleReturnFactorMasterId = @GSaleReturnFactorMasterId
		DROP TABLE #Branch
		DROP TABLE #GlobalValue
		DROP TABLE #SaleReturnFactorDetail
		--DROP TABLE #SaleReturnFactorDetail2
		DROP TABLE #SaleReturnFactorDetailElement3
		DROP TABLE #SaleReturnFactorDetailElement4
		DROP TABLE #SaleReturnFactorElement
		DROP TABLE #SaleReturnFactorMaster
		DROP TABLE #SaleReturnFactorTakmil
		DROP TABLE #SaleReturnFactorTakmilDetail
		DROP TABLE #SaleReturnFactorToVisitor
		--DROP TABLE #SaleSanadSetting
		DROP TABLE #Sanad
		DROP TABLE #Sanadrad
		DROP TABLE #Serial
		SELECT @GSanadID AS ID
	COMMIT
END TRY
BEGIN CATCH
    DECLARE @ErrorMessage NVARCHAR(4000);
    DECLARE @ErrorSeverity INT;
    DECLARE @ErrorState INT;
    ROLLBACK TRANSACTION
    SELECT
        @ErrorMessage  = ERROR_MESSAGE(),
        @ErrorSeverity = ERROR_SEVERITY(),
        @ErrorState	   = ERROR_STATE();
    RAISERROR (@ErrorMessage, -- Message text.
               @ErrorSeverity, -- Severity.
               @ErrorState -- State.
               );
END CATCH";
            // The installed body also posts marketer commission when any is due. Each visitor's
            // rate times the invoice's net total (0.1 × 2750 = 275) is debited per visitor to the
            // commission account and credited in one sum to the global visitor account. When
            // awards are enabled, award items are priced at the newest price entry for the branch,
            // item and customer that starts on or before the invoice date and covers the quantity.
            // That value is credited to the award account and debited to revenue. Rows with the
            // same account, details and text are then merged, and the header is written only if
            // rows exist. On any error the transaction rolls back and the original message is
            // re-raised; on success the voucher id is returned.
            ExecuteCommand(pcSQL);
        }
    }
}
