/*
 * Updates a SQL Server database for the customer report by sending DDL commands one at a time
 * through ExecuteCommand, reusing strSql for each script. Cheque amounts per sub-detail are summed
 * into the cheque view, and the customer view left-joins those sums onto each customer. Both
 * report procedures copy that customer view into #tCust. They then join ledger balances, last
 * receipt dates, latest CRM activities and open installment amounts for each customer. Each
 * command relies on the objects that earlier commands altered or added, so reordering the commands
 * can break a later ALTER.
 */
using System.Data.SqlClient;

namespace Dorsanex.Data
{
    public partial class FixTables
    {
        /// <summary>
        /// Brings the customer report objects up to date. The steps run in a fixed order: the
        /// cheque view, then the customer view that joins it, then the tables and column the report
        /// procedures read, then the procedures themselves.
        /// </summary>
        private void Alter_Views_ForCustomerReport()
        {
            // CheckStatus maps to three buckets: '0' goes to KharjPrice; '2', '3' and '4' go to
            // VosolPrice; anything else, including NULL, goes to VosolNashodePrice. Every cheque
            // lands in exactly one bucket, so the three prices add up to ChkdPrice.
            string strSql = @"ALTER VIEW [dbo].[View_ChkdBySubDetailGroup]
AS
SELECT GTafzilID, SUM(ChkdCount) AS ChkdCount, SUM(ChkdPrice) AS ChkdPrice, SUM(KharjPrice) AS KharjPrice,
        SUM(VosolPrice) AS VosolPrice, SUM(VosolNashodePrice) AS VosolNashodePrice
FROM (SELECT COUNT(Chkd.ChkdID) AS ChkdCount, SUM(Chkd.CheckPrice) AS ChkdPrice, Chkd.GSubDetailId_Dar AS GTafzilID, SUM(Chkd.KharjPrice) AS KharjPrice,
           SUM(Chkd.VosolPrice) AS VosolPrice, SUM(Chkd.VosolNashodePrice) AS VosolNashodePrice
    FROM   (SELECT ChkdID, CheckNo, SarDate, CheckPrice, DaryaftDate, OperKind, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate,
                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN 2 WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4') THEN 3 ELSE 1 END AS ChkdStatus,
                    ReturnToCustomerDate, GChkdID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, GOperID,
                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN CheckPrice ELSE 0 END AS KharjPrice, CASE WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4')
                    THEN CheckPrice ELSE 0 END AS VosolPrice, CASE WHEN ISNULL(CheckStatus, '') NOT IN ('0', '2', '3', '4')
                    THEN CheckPrice ELSE 0 END AS VosolNashodePrice
            FROM  dbo.tblChkd) AS Chkd
    WHERE Chkd.OperKind = 100 AND EXISTS (SELECT * FROM dbo.View_DaryaftDetail WHERE GDaryaftID = Chkd.GOperID AND GTafzilID = Chkd.GSubDetailId_Dar AND
         (dbo.View_DaryaftDetail.GAccID NOT IN
               (SELECT GEntezamAccID
                FROM   dbo.tblOrganDesc WHERE GEntezamAccID IS NOT NULL
                UNION
                SELECT GBenefitAccID
                FROM   dbo.tblOrganDesc AS tblOrganDesc_2 WHERE GBenefitAccID IS NOT NULL
                UNION
                SELECT GResponseAccID
                FROM   dbo.tblOrganDesc AS tblOrganDesc_1 WHERE GResponseAccID IS NOT NULL)))
    GROUP BY Chkd.GSubDetailId_Dar
    UNION ALL
    SELECT COUNT(Chkd.ChkdID) AS ChkdCount, SUM(Chkd.CheckPrice) AS ChkdPrice, GSubDetailId_Dar AS GTafzilID, SUM(Chkd.KharjPrice) AS KharjPrice,
           SUM(Chkd.VosolPrice) AS VosolPrice, SUM(Chkd.VosolNashodePrice) AS VosolNashodePrice
    FROM   (SELECT ChkdID, CheckNo, SarDate, CheckPrice, DaryaftDate, OperKind, BackNumber, VosolDate, NaghdDate, VakhastFromBankDate, VakhastFromCustomerDate,
                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN 2 WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4') THEN 3 ELSE 1 END AS ChkdStatus,
                    ReturnToCustomerDate, GChkdID, GCashID, GParID, GDarJarID, GAccountId, GSubDetailId_Par, GSubDetailId_Dar, GOperID,
                    CASE WHEN ISNULL(CheckStatus, '') = '0' THEN CheckPrice ELSE 0 END AS KharjPrice, CASE WHEN ISNULL(CheckStatus, '') IN ('2', '3', '4')
                    THEN CheckPrice ELSE 0 END AS VosolPrice, CASE WHEN ISNULL(CheckStatus, '') NOT IN ('0', '2', '3', '4')
                    THEN CheckPrice ELSE 0 END AS VosolNashodePrice
            FROM  dbo.tblChkd) AS Chkd
    WHERE Chkd.OperKind = 99
    GROUP BY GSubDetailId_Dar) AS MMDS
GROUP BY GTafzilID";
            // Each ALTER/CREATE is sent as its own command, because SQL Server requires
            // CREATE/ALTER VIEW and PROCEDURE to be the only statement in a batch.
            this.ExecuteCommand(strSql);

            // The report procedures read this view with CustInfo.*, so any column added or removed
            // here changes the shape of #tCust and of the report output.
            strSql = @"ALTER VIEW [dbo].[View_UniqueCustomerBySubDetailID]
AS
SELECT Cust.CustID, Cust.Code, Cust.Name, Cust.Address, Cust.Phone, Cust.Mobile, Cust.FaxNo, Cust.SDID, Cust.GSDID, Cust.Status, Cust.SaleStatus,
    Cust.EshterakNo, Cust.Credit, Cust.CompanyName, Cust.EconomNo, Cust.RegistNo, Cust.PostCode, Cust.Email, Cust.WebSite, Cust.CustDesc,
    Cust.CityTelCode, Cust.CreditChkd, Cust.Semat, Cust.UserCount, Cust.CallStatus, Cust.Ranking, Cust.CallWithEmailSend, Cust.CallWithTel, Cust.CallWithFax,
    Cust.CallWithLetter, Cust.CustTypeCode, Cust.CreatedBy, Cust.CreatedDate, Cust.LastUpdatedBy, Cust.LastUpdatedDate, Cust.SubDetailCode,
    Cust.CityNameFarsi, Cust.CityNameLatin, Cust.ProvinceName, Cust.ProvinceNameLatin, Cust.CrmIndustryTitle, Cust.GCustomerID, Cust.GCompanyID,
	Cust.GCampainID, Cust.GKnowModeID, Cust.GCrmIndustryID, Cust.GProvinceID, Cust.GCityID, Cust.GSubDetailID, Cust.uID, Cust.GDetailID, Cust.NationalID,
	ISNULL(VwChkd.ChkdCount, 0) AS ChkdCount, ISNULL(VwChkd.ChkdPrice, 0) AS ChkdPrice, ISNULL(VwChkd.KharjPrice, 0) AS KharjPrice,
    ISNULL(VwChkd.VosolPrice, 0) AS VosolPrice, ISNULL(VwChkd.VosolNashodePrice, 0) AS VosolNashodePrice, dbo.tblDetailGroup.DetailName, Cust.PreName,
	Cust.BirthDate, Cust.KnowModeTitle, Cust.CampainName, Cust.uName, Cust.GEshterakTypeID, Cust.SentStatusCode, Cust.EshterakTypeName, Cust.GRouteID,
	Cust.GAreaGeoghrafiID, Cust.RouteName, Cust.CitiesCode, Cust.AreaGeoghrafiName, Cust.ProvinceCode, Cust.RegisterDate, Cust.VisitPriod, Cust.CardNo,
    Cust.CustomerTypeCode, Cust.CustomerTaxType, Cust.CrmCustomerBudjectID, Cust.LastActivityName, Cust.LastActivityDate, Cust.CRMActivityResultTitle,
	Cust.CRMActivityResultDesc, Cust.LastActivityKindName, Cust.LastActivityUser, Cust.Debit
FROM dbo.View_Customer AS Cust INNER JOIN dbo.tblDetailGroup ON Cust.GDetailID = dbo.tblDetailGroup.GDetailID LEFT OUTER JOIN
    dbo.View_ChkdBySubDetailGroup AS VwChkd ON Cust.GSubDetailID = VwChkd.GTafzilID";
            // The chkd view was altered above, so this view is rebuilt against its current
            // columns.
            this.ExecuteCommand(strSql);

            // tmpAcc has an identity key but no primary key or unique constraint, so the same
            // GAccId can be inserted more than once. CREATE TABLE fails if the table is already
            // there.
            strSql = @"CREATE TABLE [dbo].[tmpAcc](
	[TmpAccId] [bigint] IDENTITY(1,1) NOT NULL,
	[GAccId] [uniqueidentifier] NOT NULL
) ON [PRIMARY]";
            // None of the SQL in this method names tmpAcc, so moving this step does not change the
            // view or procedure definitions. If ExecuteCommand throws on a failed CREATE, the
            // tmpBranch column and both procedure changes that follow are not applied.
            this.ExecuteCommand(strSql);

            // The column is nullable, so existing tmpBranch rows stay valid without a default.
            // usp_CustomerReport's branch filter reads tmpBranch.GSubDetailId, so this column must
            // exist before that procedure is altered.
            strSql = @"ALTER TABLE dbo.tmpBranch ADD GSubDetailId uniqueidentifier NULL";
            // Runs before the procedure ALTER below, which references the new column.
            this.ExecuteCommand(strSql);

            // Report dates are nvarchar(10) and are compared as text, both in BETWEEN and with <.
            // This orders correctly only while every date passed in and every stored
            // SanadDate/DaryaftDate uses the same fixed-width, zero-padded form.
            strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerReport]
(
	@FinancialYear int,
	@MaxDaryaftDate nvarchar(10),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@ToDate2 nvarchar(10),
	@TotalDays int,
    @GuCode uniqueidentifier,
    @SelectAllCustomer bit,
    @ERP bit,
    @ByVisitor bit = 0,
    @ByBranches bit = 0
)
AS
BEGIN
	CREATE TABLE #SDtl (
		[GSubDetailID] [uniqueidentifier] NOT NULL,
		[SubDetailCode] [nvarchar](20) NOT NULL,
		[SubDetailName] [nvarchar](500) NOT NULL,
	)
	INSERT INTO #SDtl (GSubDetailID, SubDetailCode, SubDetailName) SELECT GSubDetailID, SubDetailCode, SubDetailName FROM dbo.fun_SubDetailGroup(@GuCode)
    SELECT CustInfo.*
    INTO #tCust
    FROM dbo.View_UniqueCustomerBySubDetailID AS CustInfo
	      INNER JOIN #SDtl AS fsd ON CustInfo.GSubDetailID = fsd.GSubDetailID
	SELECT GCustomerID, SaleFactorDate LastSaleFactorDate, TypeSaleName AS SaleTypeName
    INTO   #FactDate
	FROM (SELECT MAX(SaleFactorMasterID) AS SaleFactorMasterID
			FROM   dbo.SaleFactorMaster
			WHERE  IsPersonal = 0 AND AccYear = @FinancialYear
			GROUP BY GCustomerID) AS Sle INNER JOIN SaleFactorMaster ON Sle.SaleFactorMasterID = SaleFactorMaster.SaleFactorMasterID INNER JOIN
			TypeSale ON TypeSale.TypeSaleCode = SaleFactorMaster.TypeSaleCode
	SELECT SanadDate, FinancialYear, Srd.*
    INTO   #Sanads
    FROM  dbo.tblSanadrad AS Srd INNER JOIN dbo.tblSanad ON dbo.tblSanad.GSanadID = Srd.GSanadID
    WHERE  FinancialYear = @FinancialYear
	SELECT GCustomerID, MAX(SanadDate) AS LastSanadDate
    INTO   #SanadDate
    FROM  #tCust INNER JOIN #Sanads AS Srd ON #tCust.GSubDetailID = Srd.GSubDetailID OR #tCust.GSubDetailID = Srd.GSubDetailID5 OR #tCust.GSubDetailID = Srd.GSubDetailID6
    GROUP BY GCustomerID
    SELECT CustInfo.DetailName, CustInfo.Code, CustInfo.GCustomerID, CustInfo.Name, CustInfo.Phone, CustInfo.Mobile, CustInfo.EshterakNo, CustInfo.BirthDate,
        ISNULL(CustInfo.Credit, 0) AS Credit, ISNULL(CustInfo.CreditChkd, 0) AS CreditChkd, ISNULL(CustInfo.ChkdCount, 0) AS ChkdCount, ISNULL(CustInfo.ChkdPrice, 0) AS ChkdPrice,
        ISNULL(CustInfo.KharjPrice, 0) AS KharjPrice, ISNULL(CustInfo.VosolPrice, 0) AS VosolPrice, ISNULL(CustInfo.VosolNAShodePrice, 0) AS VosolNAShodePrice,
        SPACE(100) AS CustomerStatusName, RemainTable.SubDetailName, RemainTable.Remain AS RemainPrice, RemainTable.BeforeDebit, RemainTable.BeforeCredit, RemainTable.SumDebit,
        RemainTable.SumCredit, RemainTable.SubDetailCode, RemainTable.GSubDetailID, CustInfo.Address, CustInfo.FaxNo, CustInfo.CompanyName, CustInfo.EconomNo,
        CustInfo.RegistNo, CustInfo.PostCode, CustInfo.ProvinceName, CustInfo.CityNameFarsi, CustInfo.Email, CustInfo.WebSite, CustInfo.CustDesc, CustInfo.CityTelCode,
        #FactDate.LastSaleFactorDate, dbo.Branches.BranchCode, dbo.Branches.BranchName, Cgrp.GroupName AS CustGroupName, C2grp.GCustomerGroupID, CustInfo.AreaGeoghrafiName,
        CustInfo.RouteName, CreatedDate, CreatedBy, ET.EshterakTypeName, SaleTypeName, LastSanadDate
    INTO #Tmp1
    FROM  #tCust AS CustInfo LEFT OUTER JOIN
	        dbo.Customer2Group C2grp ON CustInfo.GCustomerID = C2grp.GCustomerID LEFT OUTER JOIN
	        dbo.EshterakType ET ON CustInfo.GEshterakTypeId = ET.GEshterakTypeId LEFT OUTER JOIN
	        dbo.CustomerGroup Cgrp ON Cgrp.GCustomerGroupID = C2grp.GCustomerGroupID LEFT OUTER JOIN
	       (
		    SELECT SUM(BeforeDebit) AS BeforeDebit, SUM(BeforeCredit) AS BeforeCredit, SUM(Debit) AS SumDebit, SUM(Credit) AS SumCredit,
				   SUM(BeforeDebit) + SUM(Debit) - SUM(BeforeCredit) - SUM(Credit) AS Remain, DebCred.GSubDetailID, SubDetailName, SubDetailCode
		    FROM (SELECT SUM(Debit) AS BeforeDebit, SUM(Credit) AS BeforeCredit, 0 AS Debit, 0 AS Credit, GSubDetailID
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate < @FromDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, SUM(Debit) AS Debit, 0 AS Credit, GSubDetailID
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, 0 AS Debit, SUM(Credit) AS Credit, GSubDetailID
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate2 AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID
				  UNION ALL
				  SELECT SUM(Debit) AS BeforeDebit, SUM(Credit) AS BeforeCredit, 0 AS Debit, 0 AS Credit, GSubDetailID5
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate < @FromDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID5
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, SUM(Debit) AS Debit, 0 AS Credit, GSubDetailID5
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				    GROUP BY GSubDetailID5
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, 0 AS Debit, SUM(Credit) AS Credit, GSubDetailID5
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate2 AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID5
				  UNION ALL
				  SELECT SUM(Debit) AS BeforeDebit, SUM(Credit) AS BeforeCredit, 0 AS Debit, 0 AS Credit, GSubDetailID6
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate < @FromDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID6
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, SUM(Debit) AS Debit, 0 AS Credit, GSubDetailID6
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				    GROUP BY GSubDetailID6
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, 0 AS Debit, SUM(Credit) AS Credit, GSubDetailID6
				  FROM #Sanads
				  WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate BETWEEN @FromDate AND @ToDate2 AND
						(@ByBranches = 0 OR GSubDetailID5 IN (SELECT GSubDetailID FROM tmpBranch WHERE GuCode = @GuCode))
				  GROUP BY GSubDetailID6) AS DebCred INNER JOIN #SDtl ON DebCred.GSubDetailID = #SDtl.GSubDetailID
		    GROUP BY DebCred.GSubDetailID, #SDtl.SubDetailName, #SDtl.SubDetailCode
	    ) AS RemainTable ON CustInfo.GSubDetailID = RemainTable.GSubDetailID LEFT OUTER JOIN
	    #FactDate ON CustInfo.GCustomerID = #FactDate.GCustomerID LEFT OUTER JOIN
	    #SanadDate ON CustInfo.GCustomerID = #SanadDate.GCustomerID LEFT OUTER JOIN
	    dbo.Customer2Branch ON CustInfo.GCustomerID = Customer2Branch.GCustomerID LEFT OUTER JOIN
	    dbo.Branches ON dbo.Branches.GBranchId = Customer2Branch.GBranchID
    SELECT  MAX(DaryaftDate) AS MaxDaryaftDate, GTafzilID
    INTO #tmp2
    FROM   (SELECT     dbo.tblDaryaft.DaryaftDate, dbo.DaryaftDetail.GTafzilID
            FROM dbo.tblDaryaft INNER JOIN dbo.DaryaftDetail ON dbo.tblDaryaft.GDaryaftID = dbo.DaryaftDetail.GDaryaftID
            WHERE     dbo.DaryaftDetail.GTafzilID IS NOT NULL AND FinancialYear = @FinancialYear
            UNION ALL
            SELECT     tblDaryaft_2.DaryaftDate, DaryaftDetail_2.GTafzilID5 AS TafzilID
            FROM  dbo.tblDaryaft AS tblDaryaft_2 INNER JOIN dbo.DaryaftDetail AS DaryaftDetail_2 ON tblDaryaft_2.GDaryaftID = DaryaftDetail_2.GDaryaftID
            WHERE DaryaftDetail_2.GTafzilID5 IS NOT NULL AND FinancialYear = @FinancialYear
            UNION ALL
            SELECT  tblDaryaft_1.DaryaftDate, DaryaftDetail_1.GTafzilID6 AS TafzilID
            FROM    dbo.tblDaryaft AS tblDaryaft_1 INNER JOIN dbo.DaryaftDetail AS DaryaftDetail_1 ON tblDaryaft_1.GDaryaftID = DaryaftDetail_1.GDaryaftID
            WHERE DaryaftDetail_1.GTafzilID6 IS NOT NULL AND FinancialYear = @FinancialYear) AS DaryaftList
    GROUP BY GTafzilID
	SELECT CA.GCustomerID, LastActivityDate, CK.CRMActivityKindName AS LastActivityName, CA.CRMActivityResultDesc, CA.uId, UU.uName, CR.CRMActivityResultTitle
	INTO #Activity
	FROM dbo.CRMActivity AS CA INNER JOIN
	(SELECT GCustomerID, MAX(DueDate) AS LastActivityDate FROM CRMActivity GROUP BY GCustomerID) AS LstCA ON CA.GCustomerID = LstCA.GCustomerID AND CA.DueDate = LstCA.LastActivityDate INNER JOIN
		dbo.CRMActivityKind AS CK ON CA.CRMActivityKindID = CK.CRMActivityKindID INNER JOIN
        dbo.TUA_User AS UU ON CA.[uId] = UU.[uID] LEFT OUTER JOIN CRMActivityResult AS CR ON CA.GCRMActivityResultID = CR.GCRMActivityResultID
	WHERE CA.GCustomerID IN (SELECT GCustomerID FROM #Tmp1)
	SELECT GCustomerID, SUM(dbo.SaleFactorGhest.GhestPrice) - SUM(dbo.SaleFactorGhest.PayPrice) AS DebitCheckPrice
	INTO #Debited
	FROM  dbo.SaleFactorGhest INNER JOIN dbo.SaleFactorMaster ON dbo.SaleFactorGhest.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID
	WHERE  DaryaftTypeCode = 2 AND GCustomerID IN (SELECT GCustomerID FROM #Tmp1)
	GROUP BY GCustomerID
    SELECT #Tmp1.*, #tmp2.MaxDaryaftDate, Act.LastActivityDate, Act.LastActivityName, Act.CRMActivityResultDesc, uName AS LastActivityuName,
	    ISNULL(#Debited.DebitCheckPrice, 0) AS DebitCheckPrice, #Tmp1.RemainPrice - ISNULL(#Debited.DebitCheckPrice, 0) AS DebitedNaghdPrice, Visitor.VizitorName
    FROM #Tmp1 LEFT OUTER JOIN #tmp2 ON #Tmp1.GSubDetailID = #tmp2.GTafzilID LEFT OUTER JOIN
	     #Debited ON #Debited.GCustomerID = #Tmp1.GCustomerID LEFT OUTER JOIN
         dbo.VisitorToCustomer ON #Tmp1.GCustomerID = dbo.VisitorToCustomer.GCustomerID LEFT OUTER JOIN
         dbo.View_AllVisitors AS Visitor ON dbo.VisitorToCustomer.GVisitorID = Visitor.GVisitorID OUTER APPLY
	     (SELECT TOP 1 * FROM #Activity WHERE #Activity.GCustomerID = #Tmp1.GCustomerID) AS Act
    WHERE  (ISNULL(#tmp2.MaxDaryaftDate, '') < @MaxDaryaftDate OR @TotalDays = 0) AND
		   (RemainPrice IS NOT NULL OR @SelectAllCustomer = 1) AND
		   (@ByVisitor = 0 OR #Tmp1.GCustomerID IN (SELECT vtc.GCustomerID FROM dbo.VisitorToCustomer AS vtc INNER JOIN
										dbo.UserToVisitor AS utv ON vtc.GVisitorID = utv.GVisitorID
										WHERE utv.GuCode = @GuCode))
    DROP TABLE #Tmp1
    DROP TABLE #tmp2
    DROP TABLE #tCust
	DROP TABLE #SDtl
	DROP TABLE #FactDate
	DROP TABLE #Activity
	DROP TABLE #Debited
	DROP TABLE #SanadDate
	DROP TABLE #Sanads
END";
            // The years procedure is created and altered after this one. It reads the same views
            // and tables, so its input shape matches.
            this.ExecuteCommand(strSql);

			// ALTER PROCEDURE only works on a procedure that already exists. This minimal body
			// creates usp_CustomerReportYears so the ALTER below has something to replace. If the
			// procedure already exists, this CREATE fails before the ALTER runs.
			strSql = @"CREATE PROCEDURE [dbo].[usp_CustomerReportYears]
AS
SELECT * FROM tblSanad";
			// Only the placeholder exists at this point. The real parameters and body come from
			// the next command.
			this.ExecuteCommand(strSql);

			// The years variant builds the same customer rows as usp_CustomerReport into #RptCust.
			// It then adds one carried-forward balance column per earlier year. It has no branch,
			// visitor, receivable-date or select-all filters, so every customer in the user's
			// sub-detail set is returned.
			strSql = @"ALTER PROCEDURE [dbo].[usp_CustomerReportYears]
(
	@FinancialYear int,
	@MaxDaryaftDate nvarchar(10),
	@FromDate nvarchar(10),
	@ToDate nvarchar(10),
	@ToDate2 nvarchar(10),
    @GuCode uniqueidentifier
)
AS
BEGIN
	SELECT GSubDetailID, SubDetailCode, SubDetailName INTO #SDtl FROM dbo.fun_SubDetailGroup(@GuCode)
    SELECT CustInfo.*
    INTO #tCust
    FROM dbo.View_UniqueCustomerBySubDetailID AS CustInfo
	      INNER JOIN #SDtl AS fsd ON CustInfo.GSubDetailID = fsd.GSubDetailID
	SELECT GCustomerID, MAX(SaleFactorDate) AS LastSaleFactorDate
    INTO   #FactDate
    FROM   dbo.SaleFactorMaster
    WHERE  IsPersonal = 0 AND AccYear = @FinancialYear
    GROUP BY GCustomerID
    SELECT CustInfo.DetailName, CustInfo.Code, CustInfo.GCustomerID, CustInfo.Name, CustInfo.Phone, CustInfo.Mobile, CustInfo.EshterakNo, CustInfo.BirthDate,
        ISNULL(CustInfo.Credit, 0) AS Credit, ISNULL(CustInfo.CreditChkd, 0) AS CreditChkd, ISNULL(CustInfo.ChkdCount, 0) AS ChkdCount, ISNULL(CustInfo.ChkdPrice, 0) AS ChkdPrice,
        ISNULL(CustInfo.KharjPrice, 0) AS KharjPrice, ISNULL(CustInfo.VosolPrice, 0) AS VosolPrice, ISNULL(CustInfo.VosolNAShodePrice, 0) AS VosolNAShodePrice,
        SPACE(100) AS CustomerStatusName, RemainTable.SubDetailName, RemainTable.Remain AS RemainPrice, RemainTable.BeforeDebit, RemainTable.BeforeCredit, RemainTable.SumDebit,
        RemainTable.SumCredit, RemainTable.SubDetailCode, RemainTable.GSubDetailID, CustInfo.Address, CustInfo.FaxNo, CustInfo.CompanyName, CustInfo.EconomNo,
        CustInfo.RegistNo, CustInfo.PostCode, CustInfo.ProvinceName, CustInfo.CityNameFarsi, CustInfo.Email, CustInfo.WebSite, CustInfo.CustDesc, CustInfo.CityTelCode,
        #FactDate.LastSaleFactorDate, dbo.Branches.BranchCode, dbo.Branches.BranchName, Cgrp.GroupName AS CustGroupName, C2grp.GCustomerGroupID, CustInfo.AreaGeoghrafiName,
        CustInfo.RouteName, CreatedDate, CreatedBy
    INTO #Tmp1
    FROM  #tCust AS CustInfo LEFT OUTER JOIN
	        dbo.Customer2Group C2grp ON CustInfo.GCustomerID = C2grp.GCustomerID LEFT OUTER JOIN
	        dbo.CustomerGroup Cgrp ON Cgrp.GCustomerGroupID = C2grp.GCustomerGroupID LEFT OUTER JOIN
	       (
		    SELECT SUM(BeforeDebit) AS BeforeDebit, SUM(BeforeCredit) AS BeforeCredit, SUM(Debit) AS SumDebit, SUM(Credit) AS SumCredit,
				   SUM(BeforeDebit) + SUM(Debit) - SUM(BeforeCredit) - SUM(Credit) AS Remain, DebCred.GSubDetailID, SubDetailName, SubDetailCode
		    FROM (SELECT SUM(Debit) AS BeforeDebit, SUM(Credit) AS BeforeCredit, 0 AS Debit, 0 AS Credit, GSubDetailID--, SubDetailName, SubDetailCode
				  FROM dbo.tblSanadrad INNER JOIN tblSanad ON tblSanadrad.GSanadID = tblSanad.GSanadID
				  WHERE dbo.tblSanadrad.GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						SanadDate < @FromDate
				  GROUP BY GSubDetailID
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, SUM(Debit) AS Debit, 0 AS Credit, GSubDetailID--, SubDetailName, SubDetailCode
				  FROM dbo.tblSanadrad INNER JOIN tblSanad ON tblSanadrad.GSanadID = tblSanad.GSanadID
				  WHERE dbo.tblSanadrad.GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						(GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
						GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
						FinancialYear = @FinancialYear AND
						dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate
				    GROUP BY GSubDetailID
			      UNION ALL
			      SELECT 0 AS BeforeDebit, 0 AS BeforeCredit, 0 AS Debit, SUM(Credit) AS Credit, GSubDetailID--, SubDetailName, SubDetailCode
				    FROM dbo.tblSanadrad INNER JOIN tblSanad ON tblSanadrad.GSanadID = tblSanad.GSanadID
				    WHERE dbo.tblSanadrad.GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND
						   (GSubDetailID IN (SELECT GSubDetailID FROM #SDtl) OR
							GSubDetailID5 IN (SELECT GSubDetailID FROM #SDtl) OR
							GSubDetailID6 IN (SELECT GSubDetailID FROM #SDtl)) AND
							FinancialYear = @FinancialYear AND
							dbo.tblSanad.SanadDate BETWEEN @FromDate AND @ToDate2
				    GROUP BY GSubDetailID) AS DebCred INNER JOIN #SDtl ON DebCred.GSubDetailID = #SDtl.GSubDetailID
		    GROUP BY DebCred.GSubDetailID, #SDtl.SubDetailName, #SDtl.SubDetailCode
	    ) AS RemainTable ON CustInfo.GSubDetailID = RemainTable.GSubDetailID LEFT OUTER JOIN
	    #FactDate ON CustInfo.GCustomerID = #FactDate.GCustomerID LEFT OUTER JOIN
	    dbo.Customer2Branch ON CustInfo.GCustomerID = Customer2Branch.GCustomerID LEFT OUTER JOIN
	    dbo.Branches ON dbo.Branches.GBranchId = Customer2Branch.GBranchID
    SELECT  MAX(DaryaftDate) AS MaxDaryaftDate, GTafzilID
    INTO #tmp2
    FROM   (SELECT     dbo.tblDaryaft.DaryaftDate, dbo.DaryaftDetail.GTafzilID
            FROM dbo.tblDaryaft INNER JOIN dbo.DaryaftDetail ON dbo.tblDaryaft.GDaryaftID = dbo.DaryaftDetail.GDaryaftID
            WHERE     dbo.DaryaftDetail.GTafzilID IS NOT NULL AND FinancialYear = @FinancialYear
            UNION ALL
            SELECT     tblDaryaft_2.DaryaftDate, DaryaftDetail_2.GTafzilID5 AS TafzilID
            FROM  dbo.tblDaryaft AS tblDaryaft_2 INNER JOIN dbo.DaryaftDetail AS DaryaftDetail_2 ON tblDaryaft_2.GDaryaftID = DaryaftDetail_2.GDaryaftID
            WHERE DaryaftDetail_2.GTafzilID5 IS NOT NULL AND FinancialYear = @FinancialYear
            UNION ALL
            SELECT  tblDaryaft_1.DaryaftDate, DaryaftDetail_1.GTafzilID6 AS TafzilID
            FROM    dbo.tblDaryaft AS tblDaryaft_1 INNER JOIN dbo.DaryaftDetail AS DaryaftDetail_1 ON tblDaryaft_1.GDaryaftID = DaryaftDetail_1.GDaryaftID
            WHERE DaryaftDetail_1.GTafzilID6 IS NOT NULL AND FinancialYear = @FinancialYear) AS DaryaftList
    GROUP BY GTafzilID
	SELECT CA.GCustomerID, LastActivityDate, CK.CRMActivityKindName AS LastActivityName, CA.CRMActivityResultDesc, CA.uId, UU.uName, CR.CRMActivityResultTitle
	INTO #Activity
	FROM dbo.CRMActivity AS CA INNER JOIN
	(SELECT GCustomerID, MAX(DueDate) AS LastActivityDate FROM CRMActivity GROUP BY GCustomerID) AS LstCA ON CA.GCustomerID = LstCA.GCustomerID AND CA.DueDate = LstCA.LastActivityDate INNER JOIN
		dbo.CRMActivityKind AS CK ON CA.CRMActivityKindID = CK.CRMActivityKindID INNER JOIN
        dbo.TUA_User AS UU ON CA.[uId] = UU.[uID] LEFT OUTER JOIN CRMActivityResult AS CR ON CA.GCRMActivityResultID = CR.GCRMActivityResultID
	WHERE CA.GCustomerID IN (SELECT GCustomerID FROM #Tmp1)
	SELECT GCustomerID, SUM(dbo.SaleFactorGhest.GhestPrice) - SUM(dbo.SaleFactorGhest.PayPrice) AS DebitCheckPrice
	INTO #Debited
	FROM  dbo.SaleFactorGhest INNER JOIN dbo.SaleFactorMaster ON dbo.SaleFactorGhest.GSaleFactorMasterID = dbo.SaleFactorMaster.GSaleFactorMasterID
	WHERE  DaryaftTypeCode = 2 AND GCustomerID IN (SELECT GCustomerID FROM #Tmp1)
	GROUP BY GCustomerID
    SELECT #Tmp1.*, #tmp2.MaxDaryaftDate, Act.LastActivityDate, Act.LastActivityName, Act.CRMActivityResultDesc, uName AS LastActivityuName,
	    ISNULL(#Debited.DebitCheckPrice, 0) AS DebitCheckPrice, #Tmp1.RemainPrice - ISNULL(#Debited.DebitCheckPrice, 0) AS DebitedNaghdPrice, Visitor.VizitorName
	INTO #RptCust
    FROM #Tmp1 LEFT OUTER JOIN #tmp2 ON #Tmp1.GSubDetailID = #tmp2.GTafzilID LEFT OUTER JOIN
	     #Debited ON #Debited.GCustomerID = #Tmp1.GCustomerID LEFT OUTER JOIN
         dbo.VisitorToCustomer ON #Tmp1.GCustomerID = dbo.VisitorToCustomer.GCustomerID LEFT OUTER JOIN
         dbo.View_AllVisitors AS Visitor ON dbo.VisitorToCustomer.GVisitorID = Visitor.GVisitorID OUTER APPLY
	     (SELECT TOP 1 * FROM #Activity WHERE #Activity.GCustomerID = #Tmp1.GCustomerID) AS Act
	SELECT GSubDetailID, yYear, SUM(RmnYer) AS Remain INTO #Seni
	FROM (
		SELECT #RptCust.GSubDetailID, 'RemainYear' + CAST(@FinancialYear - tblGlobalValue.FinancialYear AS nvarchar(15)) AS yYear, tblSanadrad.Debit - tblSanadrad.Credit AS RmnYer
		FROM tblGlobalValue INNER JOIN tblSanadrad ON tblGlobalValue.GCloseYearSanadID = tblSanadrad.GSanadID INNER JOIN
			#RptCust ON tblSanadrad.GSubDetailID = #RptCust.GSubDetailID
		WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND tblGlobalValue.FinancialYear < @FinancialYear
		UNION ALL
		SELECT #RptCust.GSubDetailID, 'RemainYear' + CAST(@FinancialYear - tblGlobalValue.FinancialYear AS nvarchar(15)) AS yYear, tblSanadrad.Debit - tblSanadrad.Credit AS RmnYer
		FROM tblGlobalValue INNER JOIN tblSanadrad ON tblGlobalValue.GCloseYearSanadID = tblSanadrad.GSanadID INNER JOIN
			#RptCust ON tblSanadrad.GSubDetailID5 = #RptCust.GSubDetailID
		WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode) AND tblGlobalValue.FinancialYear < @FinancialYear
		UNION ALL
		SELECT #RptCust.GSubDetailID, 'RemainYear' + CAST(@FinancialYear - tblGlobalValue.FinancialYear AS nvarchar(15)) AS yYear, tblSanadrad.Debit - tblSanadrad.Credit AS RmnYer
		FROM tblGlobalValue INNER JOIN tblSanadrad ON tblGlobalValue.GCloseYearSanadID = tblSanadrad.GSanadID INNER JOIN
			#RptCust ON tblSanadrad.GSubDetailID6 = #RptCust.GSubDetailID
		WHERE GAccID IN (SELECT GAccID FROM UserAcc WHERE GuCode = @GuCode AND tblGlobalValue.FinancialYear < @FinancialYear)) AS MT
	GROUP BY GSubDetailID, yYear
	SELECT * FROM
	(
	  SELECT #RptCust.*, yYear, Remain
	  FROM #RptCust LEFT OUTER JOIN #Seni ON #RptCust.GSubDetailID = #Seni.GSubDetailID
	) src
	PIVOT
	(
	  SUM(Remain)
	  FOR yYear IN ([RemainYear1], [RemainYear2], [RemainYear3], [RemainYear4], [RemainYear5], [RemainYear6], [RemainYear7], [RemainYear8], [RemainYear9], [RemainYear10])
	) PIV;
    DROP TABLE #Tmp1
    DROP TABLE #tmp2
    DROP TABLE #tCust
	DROP TABLE #SDtl
	DROP TABLE #FactDate
	DROP TABLE #Activity
	DROP TABLE #Debited
	DROP TABLE #RptCust
	DROP TABLE #Seni
END";
			// Once this command succeeds, both report procedures have the signatures the report
			// code calls with. usp_CustomerReport also takes the optional @ByVisitor and
			// @ByBranches, which default to 0.
			this.ExecuteCommand(strSql);
        }
    }
}
